/*
 * Builds variants of the server's sample JSON, logs in through SpecialOrderJobTests.LogIn, and
 * walks the sent-order, draft and exhibition-order screens. It checks the printed screens,
 * Utilities.gCartItem and the server's Orders rows. DataWithOrders and Copy clone the sample's
 * sent and draft orders under new GUIDs and order numbers, so paging, search and row positions
 * have distinct orders to work with. The reorder tests read gCartItem, a process-wide static,
 * right after the tap that fills it.
 */
namespace AndroidTestApp.Tests
{
    using System.Linq;
    using AndroidTestApp.Utils;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>
    /// The sent orders, the drafts and the exhibition order, through the device with the server
    /// replacement.
    /// </summary>
    [Collection("GlobalVariable")]
    public class OrderListJobTests
    {
        /// <summary>
        /// The sample data with its sent order copied count times and its draft copied once more.
        /// </summary>
        static string DataWithOrders(int count)
        {
            // The sample's Orders array must hold a sent order at index 0 and a draft at index 1;
            // copies are appended after them.
            JObject data = JObject.Parse(DeviceSession.SampleData);
            JArray orders = (JArray)data["Orders"];
            JObject sent = (JObject)orders[0];
            JObject draft = (JObject)orders[1];
            for (int i = 0; i < count; i++)
                orders.Add(Copy(sent, "1b000000-0000-4000-8000-0000000000" + i.ToString("00"), (2000 + i).ToString()));
            // One more draft, numbered 1900, so the data holds two drafts.
            orders.Add(Copy(draft, "2c000000-0000-4000-8000-000000000001", "1900"));
            return data.ToString();
        }

        /// <summary>
        /// DeepClone leaves the source order untouched; the GUID is rewritten on the order, on each
        /// line and on the detail, so all three agree.
        /// </summary>
        static JObject Copy(JObject order, string guid, string orderNo)
        {
            JObject copy = (JObject)order.DeepClone();
            copy["OrderGuid"] = guid;
            copy["OrderNo"] = orderNo;
            foreach (JObject item in copy["list"])
                item["OrderGuid"] = guid;
            copy["orderDetail"]["OrderGuid"] = guid;
            return copy;
        }

        [Fact]
        public void A_sent_order_shows_its_items_summary_and_PDF_and_is_reordered_into_the_cart()
        {
            using (var device = new DeviceSession(DeviceSession.SampleData))
            {
                SpecialOrderJobTests.LogIn(device);
                string list = device.Run("menu action_sent");
                Assert.StartsWith("BaseFragmentActivity  fragment OnlineOrderFragment", list);
                // Order 1000 is the sample's sent order: quantity 3, weight 11.500.
                Assert.Contains("0. orderNo  \"1000\"  date  \"11:20 AM\"  tvqty  \"Q: 3\"  tvWeight  \"Wt: 11.500\"  summary  fillGrid  close", list);
                Assert.Contains("1. designNo  \"HG-R-101\"  orderImg  image HGR101", device.Run("item listView 0"));

                string popup = device.Run("tap summary 0");
                Assert.Contains("dialog \"Order Detail: 1000 \"", popup);
                Assert.Contains("tv_PartyName_data  EditText  \"Shree Gems\"", popup);
                string summary = device.Run("tap bt_summary");
                // Row 1 of the summary is 2 pieces of Heritage Gold at 8.400 out of the order's 3
                // and 11.500.
                Assert.Contains("1. srNo  \"2\"  unitName  \"Heritage Gold\"  qty  \"2\"  totalWeight  \"8.400\"", summary);
                Assert.Contains("2. \"Total\"  ttlQty  \"3\"  ttlWeight  \"11.500\"", summary);
                device.Run("tap okbtn");

                // The PDF opens in the Google Docs viewer, with the order's PDF address
                // URL-encoded as its url parameter.
                Assert.Contains("wv_pdf  WebView  url https://docs.google.com/gview?embedded=true&url=http%3A%2F%2Forders.example%2FRepo%2Ftemp%2FOrder_1000.pdf", device.Run("tap fillGrid 0"));
                device.Run("back");

                // Close on a sent order is the reorder: both lines go into the cart with the
                // order's quantities, 2 for 1001 and 1 for 1005.
                string home = device.Run("tap close 0");
                Assert.StartsWith("MainActivity  fragment HomeFragment", home);
                Assert.Contains("action_categories \"Cart\" (counter  \"2\")", home);
                Assert.Equal(2, Utilities.gCartItem[1001].Qty1);
                Assert.Equal(1, Utilities.gCartItem[1005].Qty1);
            }
        }


        [Fact]
        public void A_reorder_tapped_below_an_open_order_copies_the_order_it_was_tapped_on()
        {
            JObject data = JObject.Parse(DeviceSession.SampleData);
            // Order 2000 keeps only the first line, with quantity 7, so its reorder can be told
            // apart from order 1000's quantity of 2.
            JObject other = Copy((JObject)data["Orders"][0], "1b000000-0000-4000-8000-000000000001", "2000");
            ((JArray)other["list"])[1].Remove();
            other["list"][0]["Qty"] = 7;
            ((JArray)data["Orders"]).Add(other);
            using (var device = new DeviceSession(data.ToString()))
            {
                SpecialOrderJobTests.LogIn(device);
                device.Run("menu action_sent");
                // With order 1000 expanded, its two lines print as rows 1 and 2, so order 2000
                // prints as row 3.
                Assert.Contains("3. orderNo  \"2000\"", device.Run("item listView 0"));
                Assert.Contains("(counter  \"1\")", device.Run("tap close 3"));
                // A quantity of 7 proves the tap on row 3 reordered order 2000, not the expanded
                // order above it.
                Assert.Equal(7, Utilities.gCartItem[1001].Qty1);
            }
        }

        [Fact]
        public void Sent_orders_come_30_a_page_and_a_reorder_or_a_draft_move_asks_first_when_the_cart_has_items()
        {
            // The 34 copies plus order 1000 make 35 sent orders: 30 on page one and 5 on page two.
            using (var device = new DeviceSession(DataWithOrders(34)))
            {
                SpecialOrderJobTests.LogIn(device);

                // A draft moved while offline goes into the cart at once and to the server later.
                device.Run("menu action_draft");
                // Offline, the draft goes into the cart at once, but the server still holds both
                // drafts.
                device.Run("offline");
                Assert.Contains("(counter  \"1\")", device.Run("tap close 0"));
                Assert.Equal(2, device.Server.State.Rows("Orders").Count(x => (bool)x["IsDraft"]));
                device.Run("online");

                // Opening the sent list online sends the pending draft removal, leaving one draft
                // on the server.
                string list = device.Run("menu action_sent");
                Assert.Equal(1, device.Server.State.Rows("Orders").Count(x => (bool)x["IsDraft"]));
                // Removing \r lets the two page buttons match on consecutive lines whatever the
                // line ending.
                Assert.Contains("Button  \"1\"\n        Button  \"2\"\n", list.Replace("\r", ""));
                Assert.Contains("listView  ExpandableListView  30 items", list);
                Assert.Contains("listView  ExpandableListView  5 items", device.Run("tap scrolllinear 1"));
                // Searching 2033 leaves only the last copy, and the page buttons disappear with
                // one page of results.
                Assert.Contains("listView  ExpandableListView  1 item", device.Run("type action_search 2033"));
                Assert.DoesNotContain("Button  \"2\"", device.Run("screen"));

                // The cart already holds the moved draft's item, so the reorder asks before doing
                // anything.
                Assert.Contains("dialog \"Existing cart\"", device.Run("tap close 0"));
                Assert.Contains("closed: dialog \"Existing cart\"", device.Run("press Cancel"));
                Assert.Single(Utilities.gCartItem);
                device.Run("tap close 0");
                // After Ok the reorder opens the party form, not home, and the cart still holds a
                // single entry.
                Assert.StartsWith("BaseFragmentActivity  fragment AddCustomerPrefsFragment", device.Run("press Ok"));
                Assert.Single(Utilities.gCartItem);
            }
        }

        [Fact]
        public void A_draft_moves_to_the_cart_and_leaves_the_server()
        {
            using (var device = new DeviceSession(DeviceSession.SampleData))
            {
                SpecialOrderJobTests.LogIn(device);
                string drafts = device.Run("menu action_draft");
                Assert.StartsWith("BaseFragmentActivity  fragment DraftOrderFragment", drafts);
                // The sample draft is order 1001: quantity 1, weight 24.600.
                Assert.Contains("0. orderNo  \"1001\"  date  \"11:20 AM\"  tvqty  \"Q: 1\"  tvWeight  \"Wt: 24.600\"", drafts);

                string home = device.Run("tap close 0");
                Assert.StartsWith("MainActivity  fragment HomeFragment", home);
                Assert.Contains("(counter  \"1\")", home);
                // Moving the draft puts design 1003 in the cart and deletes every draft row on the
                // server, so the drafts list then shows its empty message.
                Assert.Equal(1, Utilities.gCartItem[1003].Qty1);
                Assert.DoesNotContain(device.Server.State.Rows("Orders"), x => (bool)x["IsDraft"]);
                Assert.Contains("TextView  \"No drafted orders\"", device.Run("menu action_draft"));
            }
        }

        [Fact]
        public void An_exhibition_order_is_saved_on_the_device_then_placed_as_an_exhibition_order_with_its_photo()
        {
            using (var device = new DeviceSession(DeviceSession.SampleData))
            {
                SpecialOrderJobTests.LogIn(device);
                // Up opens the list that ExListOrderView belongs to; its entry 6 leads to
                // ExOdFragment.
                device.Run("up");
                Assert.StartsWith("BaseFragmentActivity  fragment ExOdFragment", device.Run("item ExListOrderView 6"));
                device.Run("tap fabAdd");
                // Design code and number are typed apart; together they make HG-R-101, which the
                // server row below shows as FSID 1001 with quantity 2.
                device.Run("type actvDesignCode HG-R-");
                device.Run("type etDesignNo 101");
                device.Run("type etQty1 2");
                device.Run("type etPartyName Shree Gems");
                Assert.Contains("0. imgExhDetails  image file://", device.Run("tap fabAddImage"));
                Assert.Contains("toast: Exhibition order saved.", device.Run("menu action_saves"));

                Assert.Contains("dialog \"Unsaved Data\"", device.Run("back"));
                // No leaves without saving again, and reopening still shows the values, so
                // action_saves alone kept them on the device.
                Assert.StartsWith("MainActivity", device.Run("press No"));
                device.Run("up");
                string again = device.Run("item ExListOrderView 6");
                Assert.Contains("etPartyName  EditText  \"Shree Gems\"", again);
                Assert.Contains("0. etDesignNo  \"101\"  hint \"Design no\"  etQty1  \"2\"", again);
                Assert.Contains("recyclerViewImages  RecyclerView  1 item", again);

                Assert.Contains("dialog \"Party Form Confirmation?\"", device.Run("menu action_placeorder"));
                // Yes on the confirmation still needs a party code; without one, the field error
                // shows and nothing is sent.
                Assert.Contains("tilPartyCode  TextInputLayout  error \"Party code cannot be empty.\"", device.Run("press Yes"));
                device.Run("type actvPartyCode P001");
                device.Run("menu action_placeorder");
                string placed = device.Run("press Yes");
                Assert.Contains("toast: Order saved, it is being sent now.", placed);
                Assert.Contains("MainActivity  fragment HomeFragment", placed);

                // The last Orders row is the one just placed.
                JObject order = device.Server.State.Rows("Orders").Last();
                Assert.True((bool)order["IsExhibition"]);
                Assert.False((bool)order["IsDraft"]);
                Assert.Equal(1001, (int)order["list"][0]["FSID"]);
                Assert.Equal(2, (int)order["list"][0]["Qty"]);
                Assert.Equal("P001", (string)order["orderDetail"]["PartyCode"]);
                // The photo's name must be among the server's Files, so it was uploaded with the
                // order.
                Assert.True(device.Server.State.Files.ContainsKey((string)order["imageDetail"][0]));
            }
        }

        [Fact]
        public void An_exhibition_order_names_unknown_designs_clears_its_lines_and_a_draft_made_offline_comes_back_from_the_drafts()
        {
            using (var device = new DeviceSession(DeviceSession.SampleData))
            {
                SpecialOrderJobTests.LogIn(device);
                device.Run("up");
                device.Run("item ExListOrderView 6");
                device.Run("tap fabAdd");
                device.Run("type actvDesignCode DL-E-");
                device.Run("type etDesignNo 399");
                device.Run("type actvPartyCode P002");
                device.Run("menu action_drafts");
                // DL-E-399 is not a known design, so saving the draft stops with a toast naming
                // it.
                Assert.Contains("toast: Invalid design: DL-E-399", device.Run("press Yes"));

                device.Run("menu action_delete");
                // Products clears only the lines and keeps the party code; All, below, clears
                // both, leaving the party field with its hint.
                Assert.Contains("recyclerViewItem  RecyclerView  0 items", device.Run("press Products"));
                Assert.Contains("actvPartyCode  InstantAutoComplete  \"P002\"", device.Run("screen"));
                device.Run("tap fabAdd");
                device.Run("menu action_delete");
                string cleared = device.Run("press All");
                Assert.Contains("recyclerViewItem  RecyclerView  0 items", cleared);
                Assert.Contains("actvPartyCode  InstantAutoComplete  hint \"Party code\"", cleared);

                device.Run("type actvPartyCode P002");
                device.Run("tap fabAdd");
                device.Run("type actvDesignCode DL-E-");
                device.Run("type etDesignNo 302");
                device.Run("offline");
                device.Run("menu action_drafts");
                // The offline draft is only stored on the device; the row is read from the server
                // after going back online and opening the drafts.
                Assert.Contains("toast: No internet connection. Order saved offline, it will be sent automatically.", device.Run("press Yes"));
                device.Run("online");

                string drafts = device.Run("menu action_draft");
                JObject draft = device.Server.State.Rows("Orders").Last();
                Assert.True((bool)draft["IsExhibition"]);
                Assert.True((bool)draft["IsDraft"]);
                Assert.Contains("0. orderNo  \"" + (string)draft["OrderNo"] + "\"", drafts);
                // Close on an exhibition draft reopens the exhibition form with its party and
                // design, not the cart.
                string exhibition = device.Run("tap close 0");
                Assert.StartsWith("BaseFragmentActivity  fragment ExOdFragment", exhibition);
                Assert.Contains("actvPartyCode  InstantAutoComplete  \"P002\"", exhibition);
                Assert.Contains("0. etDesignNo  \"302\"", exhibition);
            }
        }
    }
}
