/*
 * Drives the app through a DeviceSession with text commands such as tap, type, hold, menu, press,
 * offline and online. Each command returns a text dump of the screen, and the tests check
 * fragments of it along with the rows and files the in-process server records. Each test opens its
 * own session from DeviceSession.SampleData, or from an edited copy of it, and disposes the
 * session when its using block ends. LogIn runs first in every test, before any screen command.
 * Server checks read device.Server.State after the command that should have written to it.
 */
namespace AndroidTestApp.Tests
{
    using System;
    using System.Linq;
    using AndroidTestApp.SharedData.Models;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>
    /// The special single-piece ("Parchuran") orders: placing one from a card or the product
    /// detail, their list with search, update and delete, and the PC order list, through the
    /// device with the server replacement.
    /// </summary>
    [Collection("GlobalVariable")]
    public class SpecialOrderJobTests
    {
        /// <summary>
        /// Answers the permission prompt with "allow" before logging in and returns the dump of the
        /// screen reached. Callers may assert on that dump: the home card test expects MainActivity
        /// with HomeFragment.
        /// </summary>
        internal static string LogIn(DeviceSession device)
        {
            device.Run("allow");
            return device.LogIn();
        }

        [Fact]
        public void A_special_order_from_a_home_card_is_placed_with_its_reference_image_and_its_sub_party_is_offered_again()
        {
            using (var device = new DeviceSession(DeviceSession.SampleData))
            {
                Assert.StartsWith("MainActivity  fragment HomeFragment", LogIn(device));
                // Tapping the card at index 0 opens a dialog filled from that product. The weight
                // in the dialog is shown with three decimals.
                string dialog = device.Run("tap tvParchuran 0");
                Assert.Contains("tvDialogDesignCode  TextView  \"HG-R-\"", dialog);
                Assert.Contains("tvParWeight  TextView  \"Wt: 4.200\"", dialog);

                device.Run("type actvPartyCode P001");
                device.Run("type actvKT 22");
                device.Run("type actvSubPartyCode Ravi Traders");
                // Tapping the reference image attaches a file, shown as a file URI. The later
                // check that the server holds a file under the order's Filename depends on this
                // step.
                Assert.Contains("ivReferenceImage  ImageView  image file://", device.Run("tap ivReferenceImage"));
                string placed = device.Run("tap btnOrderUpload");
                Assert.Contains("toast: Order has been placed successfully.", placed);
                Assert.Contains("closed: dialog", placed);

                // The new order is read as the last SpecialOrders row, so this check relies on
                // rows being appended in the order they are placed. Kt is checked as the typed
                // string, while ProductID and OrderStatusId are checked as integers.
                JObject order = device.Server.State.Rows("SpecialOrders").Last();
                Assert.Equal(1001, (int)order["ProductID"]);
                Assert.Equal("P001", (string)order["CustomerCode"]);
                Assert.Equal("Ravi Traders", (string)order["SubPartyCode"]);
                Assert.Equal("22", (string)order["Kt"]);
                Assert.Equal(18, (int)order["OrderStatusId"]);
                Assert.True(device.Server.State.Files.ContainsKey((string)order["Filename"]));

                // Reopening the dialog and typing the prefix "Ra" shows the sub party just sent as
                // the first suggestion. This shows that a sub party sent with an order is offered
                // again in later orders.
                device.Run("tap tvParchuran 0");
                Assert.Contains("0. customerDetails  \"Ravi Traders\"", device.Run("type actvSubPartyCode Ra"));
            }
        }


        [Fact]
        public void A_special_order_from_the_catalogue_list_sends_the_sub_party_typed()
        {
            using (var device = new DeviceSession(DeviceSession.SampleData))
            {
                LogIn(device);
                // Taps btnMore at index 1 to reach the catalogue list. The same order dialog is
                // then submitted with btnParOrderSubmit rather than btnOrderUpload.
                device.Run("tap btnMore 1");
                device.Run("tap tvParchuran 0");
                device.Run("type actvPartyCode P001");
                device.Run("type actvKT 22");
                device.Run("type actvSubPartyCode Ravi Traders");
                Assert.Contains("toast: Order has been placed successfully.", device.Run("tap btnParOrderSubmit"));
                Assert.Equal("Ravi Traders", (string)device.Server.State.Rows("SpecialOrders").Last()["SubPartyCode"]);
            }
        }

        [Fact]
        public void The_detail_special_order_checks_customer_code_KT_and_connection_before_it_is_placed()
        {
            using (var device = new DeviceSession(DeviceSession.SampleData))
            {
                LogIn(device);
                // Holding the first product image opens its detail screen. The row count is taken
                // here so the test can later prove that the rejected attempts added nothing.
                Assert.StartsWith("BaseFragmentActivity  fragment JewelleryDetailFragment", device.Run("hold imgProduct 0"));
                int before = device.Server.State.Rows("SpecialOrders").Count;

                // Each step fixes only the previous failure, so the messages appear in a fixed
                // order: empty customer code, unknown code, empty KT, KT not accepted, then no
                // connection. The code "p002" is accepted in lower case and stored as typed, as
                // the CustomerCode check below shows.
                Assert.Contains("toast: Customer code cannot be empty.", device.Run("tap btnOrderParchuran"));
                device.Run("type actvPartyCode C999");
                Assert.Contains("toast: Please select valid Customer code.", device.Run("tap btnOrderParchuran"));
                device.Run("type actvPartyCode p002");
                Assert.Contains("toast: KT cannot be empty.", device.Run("tap btnOrderParchuran"));
                device.Run("type actvKT 24");
                Assert.Contains("toast: Please select valid KT.", device.Run("tap btnOrderParchuran"));
                device.Run("type actvKT 18");
                // Going offline makes the last check fail. The unchanged row count shows that none
                // of the rejected taps reached the server.
                device.Run("offline");
                Assert.Contains("toast: No internet connection.", device.Run("tap btnOrderParchuran"));
                Assert.Equal(before, device.Server.State.Rows("SpecialOrders").Count);

                device.Run("online");
                device.Run("type etTypeQuantity 3");
                string placed = device.Run("tap btnOrderParchuran");
                Assert.Contains("toast: Order has been placed successfully.", placed);
                // After success the button reads Done and is disabled.
                Assert.Contains("btnOrderParchuran  Button  \"Done\"  disabled", placed);
                Assert.Equal("p002", (string)device.Server.State.Rows("SpecialOrders").Last()["CustomerCode"]);
                // The special order leaves the cart quantity typed before it unsaved.
                Assert.Contains("dialog \"Unsaved Data\"", device.Run("tap detailNextBtn"));
            }
        }

        [Fact]
        public void The_special_order_list_of_other_data_searches_updates_and_deletes_its_orders()
        {
            // Edits the sample data by exact text replacement, including spacing. The sub party
            // name changes, and the sample row's Qty goes from 1 to 3, so the list shows Q: 3 and
            // Wt: 15.000, which is 3 times the Weight of 5.0.
            string data = DeviceSession.SampleData.Replace("Shree Gems", "Lakshmi Gold").Replace("\"Qty\": 1, \"Qty2\": 0, \"Qty3\": 0, \"Weight\": 5.0", "\"Qty\": 3, \"Qty2\": 0, \"Qty3\": 0, \"Weight\": 5.0");
            using (var device = new DeviceSession(data))
            {
                LogIn(device);
                string list = device.Run("menu action_single");
                Assert.StartsWith("BaseFragmentActivity  fragment ParchuranOrderFragment", list);
                Assert.Contains("0. srNo  \"1\"  orderImg  image HGR102  tvDesignCode  \"HG-R-102\"", list);
                Assert.Contains("tvSubTitle  \"Sub party: Lakshmi Gold\"  tvKT  \"KT: 22\"", list);
                Assert.Contains("tvQty  \"Q: 3\"  tvWeight  \"Wt: 15.000\"  statusView  \"Pending\"", list);

                // The query "HG-N" matches no row. The lower-case "lakshmi" finds the order
                // through its sub party, so matching ignores case and covers that field. The empty
                // query that follows restores the full list before the update.
                Assert.Contains("listAllOrder  RecyclerView  0 items", device.Run("type action_search HG-N"));
                Assert.Contains("listAllOrder  RecyclerView  1 item", device.Run("type action_search lakshmi"));
                device.Run("type action_search ");

                // The row's action icon reopens the order dialog in update mode. Filling is then
                // set through a separate input dialog confirmed with OK.
                Assert.Contains("btnParOrderSubmit  Button  \"Update Order\"", device.Run("tap ivAction 0"));
                device.Run("type etParQuantity 2");
                device.Run("tap tvParFilling");
                device.Run("type editTextDialogUserInput Wax");
                device.Run("press OK");
                string updated = device.Run("tap btnParOrderSubmit");
                Assert.Contains("toast: Order has been updated successfully.", updated);
                Assert.Contains("tvFilling  \"Filling: Wax\"", updated);
                // Single requires exactly one row, which shows that the update changed the
                // existing order instead of adding a new one.
                JObject order = device.Server.State.Rows("SpecialOrders").Single();
                Assert.Equal(2, (int)order["Qty"]);
                Assert.Equal("Wax", (string)order["Filling"]);

                Assert.Contains("dialog \"Confirm delete\"", device.Run("tap ivDelete 0"));
                string deleted = device.Run("press Delete");
                Assert.Contains("toast: Order has been deleted successfully.", deleted);
                Assert.Contains("TextView  \"No single piece orders\"", deleted);
                Assert.Contains("listAllOrder  RecyclerView  0 items", device.Run("screen"));
                // Reads IsDeleted from the row object fetched before the delete. The check passes
                // only if the server marks that same object rather than removing it.
                Assert.True((bool)order["IsDeleted"]);
            }
        }

        [Fact]
        public void The_PC_order_list_sends_pending_orders_first_then_shows_its_orders_pieces_and_PDF()
        {
            using (var device = new DeviceSession(DeviceSession.SampleData))
            {
                LogIn(device);
                // An order made offline: stored as pending (status 0) until a list screen sends it.
                string guid = Guid.NewGuid().ToString();
                // Writes straight to MainApplication.dataService, so this order exists only on the
                // device when the list screen opens.
                MainApplication.dataService.SaveOrderList(new Order { OrderGuid = guid, OrderNo = "", UserID = 1, CustomerID = 101, OrderStatusId = 0, OrderDate = DateTime.Now });
                MainApplication.dataService.SaveOrderItemList(new System.Collections.Generic.List<OrderItem> { new OrderItem { OrderGuid = guid, FSID = 1006, Qty1 = 4, SrNo = 1, Weight = 2.8 } });
                // Its attachment has since gone from the device.
                MainApplication.dataService.SaveOrderDetailList(new OrderDetail { OrderGuid = guid, PartyCode = "P001", AttachedFile = "/sdcard/Pictures/gone.jpg" });

                // Opening this list first sends the device's pending order and then shows the
                // server's orders. The sent order is found by its Guid: its item keeps quantity 4,
                // and the path of the missing attachment arrives as an empty string.
                string list = device.Run("menu action_participant");
                Assert.StartsWith("BaseFragmentActivity  fragment ParOrderListFragment", list);
                Assert.Contains("0. orderNo  \"PC-501\"  orderDate  \"12/02/2024 10:00 AM\"  viewPrint  workorderno  \"WO-501\"  ordercategory  \"Special\"  tvQty  \"Q: 1\"  tvWeight  \"Wt: 24.600\"", list);
                JObject sent = device.Server.State.Rows("Orders").Single(x => (string)x["OrderGuid"] == guid);
                Assert.Equal(4, (int)sent["list"][0]["Qty"]);
                Assert.Equal("", (string)sent["orderDetail"]["AttachedFile"]);

                // Expanding the first order lists its pieces. Searching "zz" then leaves no items,
                // and back returns to the order list.
                string pieces = device.Run("item listView 0");
                Assert.Contains("1. srNo  \"1\"  orderImg  image HGN201  tvDesignCode  \"HG-N-201\"  tvCustomerCode  \"Customer: C001\"  tvKT  \"KT: 22\"", pieces);
                Assert.Contains("statusView  \"Approved\"", pieces);
                Assert.Contains("listView  ExpandableListView  0 items", device.Run("type action_search zz"));
                device.Run("back");

                // The print icon of the first order opens a web view whose viewer address wraps
                // the server's path to the order's PDF. The server must hold a file named after
                // the order number, and back closes the web view.
                Assert.Contains("webView  WebView  url http://docs.google.com/gview?embedded=true&url=http://orders.example/Repo/temp/Order_PC-501.pdf", device.Run("tap viewPrint 0"));
                Assert.True(device.Server.State.Files.ContainsKey("Order_PC-501.pdf"));
                device.Run("back");
                Assert.DoesNotContain("webView", device.Run("screen"));
            }
        }
    }
}
