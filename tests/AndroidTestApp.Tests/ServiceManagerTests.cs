namespace AndroidTestApp.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading.Tasks;
    using AndroidTestApp.SharedData;
    using AndroidTestApp.SharedData.Models;
    using AndroidTestApp.SharedData.Models.Request;
    using AndroidTestApp.SharedData.Models.Response;
    using AndroidTestApp.SharedData.Service;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>
    /// The wire form of the service calls: requests written by DataContractJsonSerializer must read
    /// back with Newtonsoft, and the calls must go through HttpClient.DefaultProxy.
    /// </summary>
    [Collection("GlobalVariable")]
    public class ServiceManagerTests
    {
        [Fact]
        public void Requests_read_back_as_they_were_written()
        {
            GlobalVariable.commanRequest = new CommanRequest { UserID = 7, SessionID = "s1" };
            var order = new SaveLiveOrderRequest { OrderGuid = Guid.NewGuid(), cartlist = new List<CartItem> { new CartItem { CartItemID = 4, FSID = 100, Qty1 = 2, Weight = 1.5, Weight3 = 2.25, Comment = "a \"b\"" } } };
            var orderBack = (SaveLiveOrderRequest)DataSerializer.DeSerialize(DataSerializer.Serialize(order), typeof(SaveLiveOrderRequest));
            Assert.Equal(order.OrderGuid, orderBack.OrderGuid);
            Assert.Equal("s1", orderBack.SessionID);
            var item = Assert.Single(orderBack.cartlist);
            Assert.Equal(new object[] { 4, 100, 2, 1.5, null, 2.25, "a \"b\"" }, new object[] { item.CartItemID, item.FSID, item.Qty1, item.Weight, item.Weight2, item.Weight3, item.Comment });

            var date = new DateTime(2024, 3, 5, 10, 30, 0, DateTimeKind.Local);
            var request = new OrderRequest { OrderGuid = "o1", list = new List<OrderItemRequest> { new OrderItemRequest { FSID = 100, Qty = 3 } }, imageDetail = new List<string> { "a.jpg" }, orderDetail = new OrderDetailRequest { PartyCode = "P1", DeliveryDate = date } };
            var requestBack = (OrderRequest)DataSerializer.DeSerialize(DataSerializer.Serialize(request), typeof(OrderRequest));
            Assert.Equal(3, requestBack.list[0].Qty);
            Assert.Equal("a.jpg", requestBack.imageDetail[0]);
            Assert.Equal("P1", requestBack.orderDetail.PartyCode);
            Assert.Equal(date, requestBack.orderDetail.DeliveryDate.Value.ToLocalTime());
        }

        [Fact]
        public async Task Service_calls_post_json_through_the_default_proxy()
        {
            GlobalVariable.commanRequest = new CommanRequest { UserID = 7 };
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var previous = HttpClient.DefaultProxy;
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            try
            {
                var served = Serve(listener, "\"{\\\"IsSuccess\\\":true,\\\"Message\\\":\\\"ok\\\"}\"");
                var response = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.AppLoginUserLog, new AppLoginUserLogRequest { ImageCount = 3 });
                var request = await served;

                Assert.StartsWith("POST http://catalog.example/Services/AppService.svc/AppLoginUserLog HTTP/1.1", request[0]);
                Assert.Contains("Content-Type: application/json; charset=utf-8", request);
                var input = JObject.Parse(JObject.Parse(request[request.Length - 1])["InputData"].ToString());
                Assert.Equal(3, (int)input["ImageCount"]);
                Assert.Equal(7, (int)input["UserID"]);
                Assert.True(response.IsSuccess);
                Assert.Equal("ok", response.Message);

                served = Serve(listener, "{\"Filename\":\"x1.jpg\",\"error\":\"\"}");
                var upload = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + "x.jpg", new MemoryStream(Encoding.UTF8.GetBytes("image")));
                request = await served;
                Assert.StartsWith("POST http://catalog.example/Services/FileUpload.ashx?filename=x.jpg HTTP/1.1", request[0]);
                Assert.Equal("image", request[request.Length - 1]);
                Assert.Equal("x1.jpg", upload.Filename);

                served = Serve(listener, "{\"IsSuccess\":true,\"Result\":\"o1.pdf\"}");
                var pdf = await GlobalVariable.ServiceGetCall<PDFResponse>(AppMethods.DownloadPDF, "?type=10&ID=o1", false);
                request = await served;
                Assert.StartsWith("GET http://catalog.example/Services/R.ashx?type=10&ID=o1 HTTP/1.1", request[0]);
                Assert.Equal("o1.pdf", pdf.Result);
            }
            finally
            {
                HttpClient.DefaultProxy = previous;
                listener.Stop();
            }
        }

        /// <summary>
        /// Answers one request with the reply and returns the request's lines, the body last.
        /// </summary>
        static async Task<string[]> Serve(TcpListener listener, string reply)
        {
            using (var client = await listener.AcceptTcpClientAsync())
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var lines = new List<string>();
                int length = 0;
                string line;
                while (!string.IsNullOrEmpty(line = await reader.ReadLineAsync()))
                {
                    lines.Add(line);
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        length = int.Parse(line.Substring(15).Trim());
                }
                var body = new char[length];
                if (length > 0)
                    await reader.ReadBlockAsync(body, 0, length);
                lines.Add(new string(body));

                var bytes = Encoding.UTF8.GetBytes(reply);
                var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
                await stream.WriteAsync(head, 0, head.Length);
                await stream.WriteAsync(bytes, 0, bytes.Length);
                return lines.ToArray();
            }
        }
    }
}
