namespace AndroidTestApp.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;
    using AndroidTestApp.SharedData;
    using AndroidTestApp.SharedData.Models;
    using AndroidTestApp.SharedData.Models.Request;
    using AndroidTestApp.SharedData.Models.Response;
    using Xunit;

    /// <summary>
    /// The server replacement, reached through the app's own GlobalVariable service calls and
    /// ServiceManager over the proxy. Each test gets a fresh server from Data.
    /// </summary>
    [Collection("GlobalVariable")]
    public class ServerTests : IDisposable
    {
        const string Data = @"{
  'MinimumAppVersion': '2.0',
  'Users': [
    { 'UserID': 1, 'AppUsername': 'asha', 'Password': 'secret1', 'CustomerID': 101, 'CustomerName': 'Asha', 'IsActive': true, 'IsBlock': false, 'Extra3': '1,2' },
    { 'UserID': 3, 'AppUsername': 'kiran', 'Password': 'secret3', 'CustomerID': 103, 'IsActive': true, 'IsBlock': true }
  ],
  'Catalogue': {
    'oBrandCollectionTypeList': [
      { 'ID': 1, 'Name': 'Old brand', 'IsActive': true, 'UpdatedDate': '2024-01-01T00:00:00' },
      { 'ID': 2, 'Name': 'New brand', 'IsActive': true, 'UpdatedDate': '2025-06-01T00:00:00' }
    ]
  },
  'Products': [
    { 'ID': 11, 'DesignNo': 'R-11', 'DesignCode': 'R11', 'ImageName': 'R11', 'Kt': 22, 'Weight': 4.5, 'IsActive': true, 'UpdatedDate': '2024-01-01T00:00:00' },
    { 'ID': 12, 'DesignNo': 'R-12', 'DesignCode': 'R12', 'ImageName': 'R12', 'Kt': 18, 'Weight': 3.25, 'IsActive': true, 'UpdatedDate': '2025-06-01T00:00:00' }
  ],
  'DeletedRefs': [
    { 'TableName': 'MasterData', 'DeletedID': '7', 'DeletedDate': '2024-01-01T00:00:00' },
    { 'TableName': 'BrandCollectionType', 'DeletedID': '9', 'DeletedDate': '2025-06-01T00:00:00' }
  ]
}";

        readonly TestServer server = new TestServer(Data);

        public void Dispose()
        {
            server.Dispose();
        }

        static Task<AppLoginResponse> LogIn(string username, string password, string version)
        {
            GlobalVariable.commanRequest = new CommanRequest { AppUsername = username };
            return GlobalVariable.ServiceCalls<AppLoginResponse>(AppMethods.AppLogin, new AppLoginRequest { Password = password, IsMobileDevice = true, Version = version });
        }

        #region Log-in

        [Fact]
        public async Task Log_in_is_accepted_with_the_right_password()
        {
            var response = await LogIn("asha", "secret1", "2.0");
            Assert.True(response.IsSuccess);
            Assert.Equal(1, response.result.UserID);
            Assert.Equal("Asha", response.result.CustomerName);
            Assert.False(string.IsNullOrEmpty(response.result.SessionID));
        }

        [Fact]
        public async Task Log_in_fails_with_a_wrong_password_or_user_name()
        {
            var response = await LogIn("asha", "wrong", "2.0");
            Assert.False(response.IsSuccess);
            Assert.Null(response.result);
            Assert.Equal("Invalid Password.", response.Message);
            Assert.Equal("Invalid Username.", (await LogIn("nobody", "secret1", "2.0")).Message);
        }

        [Fact]
        public async Task Log_in_of_a_blocked_user_gives_the_user_flagged_blocked()
        {
            var response = await LogIn("kiran", "secret3", "2.0");
            Assert.True(response.result.IsBlock);
        }

        [Fact]
        public async Task Log_in_with_an_old_app_version_asks_for_an_update()
        {
            var response = await LogIn("asha", "secret1", "1.9");
            Assert.False(response.IsSuccess);
            Assert.NotNull(response.result);
            Assert.Contains("Your Android App version is", response.Message);
        }

        [Fact]
        public async Task Change_password_then_log_in_with_the_new_one()
        {
            TestServer.ActAs(1, "asha");
            var wrong = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.AppChangePassword, new ChangePasswordRequest { OldPassword = "nope", NewPassword = "secret2" });
            Assert.False(wrong.IsSuccess);
            var changed = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.AppChangePassword, new ChangePasswordRequest { OldPassword = "secret1", NewPassword = "secret2" });
            Assert.True(changed.IsSuccess);
            Assert.Equal("Invalid Password.", (await LogIn("asha", "secret1", "2.0")).Message);
            Assert.True((await LogIn("asha", "secret2", "2.0")).IsSuccess);
        }

        #endregion

        [Fact]
        public async Task Database_update_gives_the_rows_changed_since_the_date()
        {
            TestServer.ActAs(1, "asha");
            var since = new DatabaseUpdateRequest { SyncDate = new DateTime(2025, 1, 1) };
            var response = await GlobalVariable.ServiceCalls<DatabaseUpdateResponse>(AppMethods.DatabaseUpdate, since);
            Assert.True(response.IsSuccess);
            Assert.Equal("New brand", Assert.Single(response.result.oBrandCollectionTypeList).Name);
            Assert.Equal("9", Assert.Single(response.result.oDeletedRefList).DeletedID);
            Assert.Equal(1, response.result.TotalGPCount);
            Assert.Equal(new List<string> { "R12" }, response.result.DesignNoList);

            var all = await GlobalVariable.ServiceCalls<DatabaseUpdateResponse>(AppMethods.DatabaseUpdate, new DatabaseUpdateRequest { SyncDate = DateTime.Now.AddYears(-100) });
            Assert.Equal(2, all.result.oBrandCollectionTypeList.Count);
            var page = await GlobalVariable.ServiceCalls<AllProductGPListV2Response>(AppMethods.AllProductGPListV2, new AllProductGPListV2Request { SyncDate = DateTime.Now.AddYears(-100), PageNumber = 2, PageSize = 1 });
            Assert.Equal(3.25, Assert.Single(page.Result.OProductFSList).Weight);
        }

        [Fact]
        public async Task Saved_order_is_listed_and_gets_its_document()
        {
            TestServer.ActAs(1, "asha");
            var order = new OrderRequest
            {
                OrderGuid = Guid.NewGuid().ToString(),
                CustomerID = 101,
                OrderStatusId = 18,
                Comment = "rush",
                list = new List<OrderItemRequest> { new OrderItemRequest { FSID = 11, Qty = 2, Weight = 4.5, Comment = "size 12" } },
                imageDetail = new List<string> { "ref.jpg" },
                orderDetail = new OrderDetailRequest { PartyCode = "P1", DeliveryDate = new DateTime(2030, 5, 1) }
            };
            var saved = await GlobalVariable.ServiceCallOrder(AppMethods.SaveOrder, order);
            Assert.True(saved.IsSuccess);
            string orderNo = Assert.Single(saved.Result).OrderNo;
            Assert.False(string.IsNullOrEmpty(orderNo));
            Assert.Contains("orderguid can not be duplicate", (await GlobalVariable.ServiceCallOrder(AppMethods.SaveOrder, order)).Message.ToLower());

            var listed = await GlobalVariable.ServiceCalls<OrderListResponse>(AppMethods.OrderList, new OrderListRequest { LastSyncDate = DateTime.Now.AddDays(-1) });
            var row = Assert.Single(listed.Result.aaData);
            Assert.Equal(new object[] { order.OrderGuid, orderNo, "rush", "P1", new DateTime(2030, 5, 1) }, new object[] { row.OrderGuid, row.OrderNo, row.Comment, row.PartyCode, row.FormDeliveryDate.Value.ToLocalTime() });
            var item = Assert.Single(row.list);
            Assert.Equal(new object[] { 11, 2, 4.5, "size 12", order.OrderGuid }, new object[] { item.FSID, item.Qty, item.Weight1, item.Comment, item.OrderGuid });
            Assert.Equal(new List<string> { "ref.jpg" }, row.imageDetail);

            var pdf = await GlobalVariable.ServiceGetCall<PDFResponse>(AppMethods.DownloadPDF, "?type=10&ID=" + order.OrderGuid, false);
            Assert.True(pdf.IsSuccess);
            Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(server.State.Files[pdf.Result], 0, 4));
        }

        [Fact]
        public async Task Special_order_is_saved_listed_and_deleted()
        {
            TestServer.ActAs(1, "asha");
            var order = new ParchuranOrderRequest { UniqueGUID = Guid.NewGuid().ToString(), ProductID = 12, CustomerCode = "C1", Kt = "22", Qty = 1, OrderStatusId = 18, OrderDate = DateTime.Now, IsActive = true };
            var saved = await GlobalVariable.ServiceCalls<ParchuranOrderResponse>(AppMethods.SaveParchuranOrder, order);
            Assert.True(saved.IsSuccess);
            Assert.Equal(order.UniqueGUID, saved.Result.UniqueGUID);

            var since = new OrderListRequest { LastSyncDate = DateTime.Now.AddYears(-100) };
            var listed = await GlobalVariable.ServiceCalls<ParchuranOrderListResponse>(AppMethods.GetPOrderList, since);
            Assert.False(Assert.Single(listed.Result.aaData).IsDeleted);

            var deleted = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.DeleteParchuranOrder, new DeleteParchuranOrderRequest { UniqueGUID = order.UniqueGUID });
            Assert.True(deleted.IsSuccess);
            listed = await GlobalVariable.ServiceCalls<ParchuranOrderListResponse>(AppMethods.GetPOrderList, since);
            Assert.True(Assert.Single(listed.Result.aaData).IsDeleted);
            var gone = await GlobalVariable.ServiceCalls<POrderDeletedItemsAppResponse>(AppMethods.POrderDeletedItemsApp, new OrderListRequest { LastSyncDate = DateTime.Now.AddDays(-2) });
            Assert.Equal("R-12", Assert.Single(gone.Result).DesignNo);
        }

        [Fact]
        public async Task Feedback_is_stored()
        {
            TestServer.ActAs(1, "asha");
            var response = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.SendFeedback, new FeedbackRequest { Name = "Asha", Email = "asha@mehta.example", Comment = "More bangles please" });
            Assert.True(response.IsSuccess);
            Assert.Equal("More bangles please", (string)Assert.Single(server.State.Rows("Feedback"))["Comment"]);
        }

        [Fact]
        public async Task Uploaded_file_is_downloaded_again()
        {
            TestServer.ActAs(1, "asha");
            var bytes = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
            var uploaded = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + "reference.png", new MemoryStream(bytes));
            Assert.True(string.IsNullOrEmpty(uploaded.error));
            using (var client = new HttpClient())
            {
                Assert.Equal(bytes, await client.GetByteArrayAsync(string.Format(GlobalVariable.ReferenceImageUrl, uploaded.Filename)));
                Assert.Equal(Server.ServiceState.PlaceholderImage, await client.GetByteArrayAsync(string.Format(GlobalVariable.GPImageUrl, "R11")));
            }
        }
    }
}
