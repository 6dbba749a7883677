/*
 * Does order, favourite and cart work while offline, then goes back online and delivers "alarm" to
 * run the background sync. It checks the server's Orders, Favourites, user cart and files, and the
 * app's screens. The second test seeds an AdminCommands row for user 1 to check that one sync
 * carries out each command and then clears its flags.
 */
namespace AndroidTestApp.Tests
{
    using System;
    using System.Linq;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>
    /// Offline orders and the background sync AlarmReceiver (delivered by the device's "alarm"),
    /// through the device with the server replacement.
    /// </summary>
    [Collection("GlobalVariable")]
    public class SyncJobTests
    {
        [Fact]
        public void An_order_made_offline_is_listed_until_the_next_alarm_sends_it()
        {
            using (var device = DeviceSession.LoggedIn())
            {
                device.Run("offline");
                device.Run("item my_recycler_view 0");
                device.Run("menu action_categories");
                device.Run("tap buttonNext");
                device.Run("tap buttonSubmit");
                device.Run("type actvPartyCode P002");
                string placed = device.Run("tap buttonPlaceOrder");
                // Placed offline, the order is kept on the device and counted in the Offline Order
                // menu item.
                Assert.Contains("toast: No internet connection. Order saved offline, it will be sent automatically.", placed);
                Assert.Contains("action_offline \"Offline Order(1)\"", placed);
                Assert.Contains("0. date", device.Run("menu action_offline"));
                // Before the alarm, the server has no order for P002.
                Assert.DoesNotContain(device.Server.State.Rows("Orders"), x => (string)x["orderDetail"]["PartyCode"] == "P002");

                device.Run("online");
                // The alarm, back online, reports its deliveries and leaves exactly one P002
                // order, with design 1001, on the server.
                Assert.Contains("alarm: 2 delivered", device.Run("alarm"));
                JObject order = device.Server.State.Rows("Orders").Single(x => (string)x["orderDetail"]["PartyCode"] == "P002");
                Assert.Equal(1001, (int)order["list"].Single()["FSID"]);
                device.Run("back");
                Assert.Contains("\"No offline orders\"", device.Run("menu action_offline"));
            }
        }

        [Fact]
        public void The_alarm_moves_drafts_sends_favourites_and_cart_and_carries_out_the_servers_commands()
        {
            // Today's date in ddMMyy, the same form as the log file name checked below.
            string today = DateTime.UtcNow.ToString("ddMMyy");
            JObject data = JObject.Parse(DeviceSession.SampleData);
            // Every reset and send command is switched on; CloseAppAuto is false so the app keeps
            // running after the sync.
            data["AdminCommands"] = JArray.FromObject(new[]
            {
                new { UserID = 1, IsAppDataReset = true, IsProductReset = true, IsStockOrderDataReset = true, SendProductData = true, CloseAppAuto = false, SendAppLogFile = today, DeletedOfflineOrder = "9d3c1f0a-6b2e-4a71-8f45-c2e8d0b7a193" }
            });
            using (var device = DeviceSession.LoggedIn(data.ToString()))
            {
                // Marks item 0 as a favourite, so 1001 is among the Favourites rows after the
                // sync.
                device.Run("tap tvFavorite 0");
                Assert.Contains("orderNo  \"1000\"", device.Run("menu action_sent"));
                device.Run("menu action_draft");
                device.Run("offline");
                // Moving the draft offline puts design 1003 in the cart, and item 3 adds 1008, the
                // two FSIDs expected in the user's server cart.
                Assert.Contains("(counter  \"1\")", device.Run("tap close 0"));
                device.Run("item my_recycler_view 3");

                device.Run("online");
                string synced = device.Run("alarm");
                Assert.Contains("toast: Application data has been reset!", synced);

                var state = device.Server.State;
                JObject asha = state.FindUser(1);
                // The draft moved while offline is removed from the server by the sync.
                Assert.DoesNotContain(state.Rows("Orders"), x => (string)x["OrderNo"] == "1001");
                Assert.Equal(new[] { 1001, 1002 }, state.Rows("Favourites").Where(x => (int)x["UserID"] == 1).Select(x => (int)x["ProductID"]).OrderBy(x => x));
                Assert.Equal(new[] { 1003, 1008 }, asha["Cart"].Select(x => (int)x["FSID"]).OrderBy(x => x));
                // SendProductData puts the app's design numbers into the user's row.
                Assert.Contains("HG-R-101", (string)asha["ProductDesignNos"]);
                Assert.Contains(state.Files.Keys, x => x.EndsWith("_PD_" + today + ".txt"));
                JObject command = state.Rows("AdminCommands").Single();
                // Every field but UserID ends "False" or empty, so each command was carried out
                // and reset.
                Assert.Equal(0, command.Properties().Count(x => x.Name != "UserID" && (string)x.Value != "False" && (string)x.Value != ""));

                // The order reset brought order 1000 back, then the server's delete dropped it.
                string sent = device.Run("menu action_sent");
                Assert.DoesNotContain("orderNo  \"1000\"", sent);
                Assert.Contains("\"No online orders\"", sent);
            }
        }
    }
}
