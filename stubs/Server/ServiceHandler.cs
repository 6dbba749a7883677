// Stand-in for the app's web service: routes each HTTP request by its path to the service method
// (…/AppService.svc/NAME, …/Service1.svc/NAME) or handler (FileUpload.ashx, R.ashx,
// AndrdDocumentDownload.ashx, AndrdGetFile.ashx) and writes the reply in the service's wire form.
namespace Server
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using AndroidTestApp.SharedData.Models;
    using AndroidTestApp.SharedData.Models.Response;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Turns HTTP requests into service calls and their results into HTTP replies.
    /// </summary>
    public class ServiceHandler
    {
        private readonly ServiceState state;

        /// <summary>
        /// Gets the service methods.
        /// </summary>
        public AppService Service { get; private set; }

        public ServiceHandler(ServiceState state)
        {
            this.state = state;
            Service = new AppService(state);
        }

        public HttpReply Handle(HttpRequest request)
        {
            string name = request.Path.Substring(request.Path.LastIndexOf('/') + 1);
            lock (state)
            {
                switch (name.ToLowerInvariant())
                {
                    case "fileupload.ashx":
                        return Json(Upload(request));
                    case "r.ashx":
                        return Json(Document(Query(request, "ID")));
                    case "andrddocumentdownload.ashx":
                    case "andrdgetfile.ashx":
                        return StoredFile(Query(request, "id"));
                }
                if (request.Path.StartsWith("/Repo/temp/", StringComparison.OrdinalIgnoreCase))
                {
                    return StoredFile(name);
                }
                object reply = Service.Invoke(name, ReadInput(request.Body));
                if (reply == null)
                {
                    return HttpReply.Text(404, "text/plain", "No such method: " + name);
                }
                if (reply is string)
                {
                    return HttpReply.Text(200, "text/html; charset=utf-8", (string)reply);
                }
                // The reply is a JSON string holding the JSON. The app drops every backslash and
                // the outer quotes, so the inner JSON must hold no backslash.
                return HttpReply.Text(200, "application/json; charset=utf-8", JsonConvert.ToString(InnerJson(reply)));
            }
        }

        private static string Query(HttpRequest request, string key)
        {
            string value;
            return request.Query.TryGetValue(key, out value) ? value : string.Empty;
        }

        /// <summary>
        /// Reads the request object: the JSON held in the body's InputData (a body without
        /// InputData is taken as the request itself).
        /// </summary>
        public static JObject ReadInput(byte[] body)
        {
            string text = Encoding.UTF8.GetString(body).Trim();
            if (text.Length == 0)
            {
                return new JObject();
            }
            JObject outer = Parse(text);
            JToken input = outer["InputData"];
            return input != null && input.Type == JTokenType.String ? Parse((string)input) : outer;
        }

        private static JObject Parse(string json)
        {
            var reader = new JsonTextReader(new StringReader(json)) { DateTimeZoneHandling = DateTimeZoneHandling.Local };
            return JObject.Load(reader);
        }

        /// <summary>
        /// Serializes a reply, with quotes in texts turned to apostrophes and backslashes to
        /// slashes so that the app's unquoting leaves valid JSON.
        /// </summary>
        public static string InnerJson(object reply)
        {
            JToken json = reply as JToken ?? JToken.FromObject(reply);
            foreach (JValue value in ((JContainer)json).Descendants().OfType<JValue>().Where(x => x.Type == JTokenType.String))
            {
                var text = new StringBuilder();
                foreach (char c in (string)value.Value)
                {
                    text.Append(c == '"' ? '\'' : c == '\\' ? '/' : c < ' ' && c != '\n' ? ' ' : c);
                }
                value.Value = text.ToString();
            }
            return json.ToString(Formatting.None);
        }

        private static HttpReply Json(object reply)
        {
            return HttpReply.Text(200, "application/json; charset=utf-8", JsonConvert.SerializeObject(reply));
        }

        /// <summary>
        /// FileUpload.ashx?filename=NAME: stores the posted bytes under a new name and returns it.
        /// </summary>
        private UploadFile Upload(HttpRequest request)
        {
            string name = Path.GetFileName(Query(request, "filename"));
            if (name.Length == 0)
            {
                return new UploadFile { error = "File name is missing." };
            }
            string stored = DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N").Substring(0, 6) + "_" + name;
            state.Files[stored] = request.Body;
            return new UploadFile { Filename = stored, error = string.Empty };
        }

        /// <summary>
        /// R.ashx?type=10&amp;ID=GUID: writes the order's PDF document and returns its name.
        /// </summary>
        private PDFResponse Document(string orderGuid)
        {
            JObject order = state.Rows("Orders").Concat(state.Rows("PCOrders")).FirstOrDefault(x => (string)x["OrderGuid"] == orderGuid);
            if (order == null)
            {
                return new PDFResponse { IsSuccess = false, Message = "Order not found." };
            }
            string name = "Order_" + (string)order["OrderNo"] + ".pdf";
            var lines = new System.Collections.Generic.List<string>();
            lines.Add("Order " + (string)order["OrderNo"] + "   " + ServiceState.Date(order["OrderDate"]));
            foreach (JObject item in (order["list"] ?? new JArray()).OfType<JObject>())
            {
                JObject product = state.Rows("Products").FirstOrDefault(x => (int?)x["ID"] == (int?)item["FSID"]);
                lines.Add((product == null ? "#" + (string)item["FSID"] : (string)product["DesignNo"]) + "   Qty " + (string)item["Qty"] + "   " + (string)item["Comment"]);
            }
            state.Files[name] = PdfDocument.Write(lines);
            return new PDFResponse { IsSuccess = true, Message = "Success", Result = name };
        }

        private HttpReply StoredFile(string name)
        {
            byte[] bytes;
            if (!state.Files.TryGetValue(name, out bytes))
            {
                return HttpReply.Text(404, "text/plain", "No such file: " + name);
            }
            string type = name.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ? "application/pdf"
                        : bytes.Length > 4 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G' ? "image/png" : "application/octet-stream";
            return new HttpReply { ContentType = type, Body = bytes };
        }
    }
}
