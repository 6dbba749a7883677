/*
 * Drives the app through DeviceSession's text commands against the server replacement, then checks
 * the screens the device prints and the rows the server keeps. Each test logs in on a fresh data
 * folder and fills the cart by tapping items in the home list. It then checks the cart counter and
 * fields, the order summary and party form, or the order and image the server holds after placing.
 * Every command acts on the screen the previous one left open, so the order of the steps matters.
 * Utilities statics, the host and the proxy are process-wide, which is why the class sits in the
 * serial "GlobalVariable" collection.
 */
namespace AndroidTestApp.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Device;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>
    /// The cart filled from a list and the cart made an order, through the device with the server
    /// replacement.
    /// </summary>
    [Collection("GlobalVariable")]
    public class CartJobTests
    {
        [Fact]
        public void Cards_go_in_and_out_of_the_cart_with_quantity_and_remark_and_the_cart_survives_a_restart()
        {
            // LoggedIn loads the sample data, allows the permissions and asserts the main screen,
            // so each test here starts on the home list.
            using (var device = DeviceSession.LoggedIn())
            {
                Assert.Contains("action_categories \"Cart\" (counter  \"1\")", device.Run("item my_recycler_view 0"));
                // A tap on an item not yet in the cart adds it (counter 1 to 2); the same tap on
                // the next line takes it out again (back to 1).
                Assert.Contains("(counter  \"2\")", device.Run("item my_recycler_view 2"));
                Assert.Contains("(counter  \"1\")", device.Run("item my_recycler_view 2"));

                // Tapping the first cart row opens the quantity picker; choosing its entry 3 shows
                // "Q-3" on that row.
                Assert.Contains("\"Select Qty\"", device.Run("tap firstRow 0"));
                Assert.Contains("tvQty1  \"Q-3\"", device.Run("tap android:Text1 3"));
                device.Run("tap tvRemark 0");
                device.Run("type etComment polish well");
                // OK stores the remark, so it must come before the quit for the restart check to
                // find it.
                device.Run("press OK");

                // A new process starts with an empty cart in memory; home reads it back.
                device.Run("quit");
                // The new Shell opens the same DataPath, so only what the app wrote to disk
                // carries over; Start returns straight to home, without a new login, with the
                // saved counter.
                using (var again = new Shell(typeof(AndroidTestApp.MainApplication).Assembly, device.DataPath))
                {
                    Assert.Contains("(counter  \"1\")", again.Start());
                    string cart = again.Run("menu action_categories");
                    // HG-R-101 is the design of item 0, the one item left in the cart.
                    Assert.Contains("orderDesignCode  \"HG-R-101\"", cart);
                    Assert.Contains("cdTypeQuantity  \"3\"", cart);
                    Assert.Contains("orderComment  \"polish well\"", cart);
                    again.Run("quit");
                }
            }
        }

        [Fact]
        public void The_cart_becomes_an_order_that_the_server_holds_with_its_party_and_image()
        {
            using (var device = DeviceSession.LoggedIn())
            {
                device.Run("item my_recycler_view 0");
                device.Run("item my_recycler_view 3");
                device.Run("menu action_categories");
                // The cart's Next leads to the order summary; with two lines of quantity 1, the
                // total reads 2 and the weights add to 8.200.
                string summary = device.Run("tap buttonNext");
                Assert.StartsWith("BaseFragmentActivity  fragment OrderSummaryFragment", summary);
                Assert.Contains("\"Total\"  ttlQty  \"2\"  ttlWeight  \"8.200\"", summary);

                Assert.Contains("fragment AddCustomerPrefsFragment", device.Run("tap buttonSubmit"));
                device.Run("type actvPartyCode P0");
                // Typing P0 and picking the first suggestion fills the party name from the party
                // data, so the lookup works from a partial code.
                Assert.Contains("etPartyName  EditText  \"Shree Gems\"", device.Run("item actvPartyCode 0"));
                device.Run("type etComment urgent");
                // The reference image picked here is what order["imageDetail"] and State.Files are
                // checked for below.
                device.Run("tap ivReferenceImage");
                string placed = device.Run("tap buttonPlaceOrder");
                Assert.Contains("toast: Order saved, it is being sent now.", placed);
                Assert.Contains("MainActivity  fragment HomeFragment", placed);
                // The cart menu item is missing from home after placing, which shows the cart was
                // emptied.
                Assert.DoesNotContain("action_categories", placed);

                // The comment typed on the form finds the row; FSIDs 1001 and 1008 belong to items
                // 0 and 3.
                JObject order = device.Server.State.Rows("Orders").Single(x => (string)x["Comment"] == "urgent");
                Assert.Equal(new[] { 1001, 1008 }, order["list"].Select(x => (int)x["FSID"]).OrderBy(x => x));
                Assert.Equal("P001", (string)order["orderDetail"]["PartyCode"]);
                string image = (string)order["imageDetail"].Single();
                // The image name must also be a key in the server's Files, so the upload happened
                // as well as the order row.
                Assert.True(device.Server.State.Files.ContainsKey(image));
                Assert.Contains("orderNo  \"" + order["OrderNo"] + "\"", device.Run("menu action_sent"));
            }
        }

        [Fact]
        public void Cart_rules_empty_quantity_empty_party_code_remove_and_clear_cart_and_a_new_party_kept_for_reuse()
        {
            using (var device = DeviceSession.LoggedIn())
            {
                device.Run("item my_recycler_view 0");
                device.Run("item my_recycler_view 2");
                device.Run("item my_recycler_view 3");
                device.Run("menu action_categories");
                // A quantity of 0 blocks Next with a toast that names the design; setting 2 lets
                // the flow go on.
                device.Run("type cdTypeQuantity 0");
                Assert.Contains("toast: Qty cannot be empty for DL-R-402, please change/remove design from cart", device.Run("tap buttonNext"));
                device.Run("type cdTypeQuantity 2");

                Assert.Contains("\"Are you sure want to remove HG-N-201?\"", device.Run("tap removeFromOrder 1"));
                // The app reports a handled error on standard error (Crashes.TrackError).
                var log = new StringWriter();
                TextWriter error = Console.Error;
                Console.SetError(log);
                // Removing HG-N-201 takes the cart list from three lines down to two.
                Assert.Contains("listAllOrder  RecyclerView  2 items", device.Run("press Remove"));
                Console.SetError(error);
                Assert.DoesNotContain("Crashes.TrackError", log.ToString());

                device.Run("tap buttonNext");
                device.Run("tap buttonSubmit");
                // Without a party code, the form shows the field error and nothing is placed.
                Assert.Contains("error \"Party code cannot be empty.\"", device.Run("tap buttonPlaceOrder"));
                // P777 is not in the sample data, so its name and sub-party are typed by hand.
                device.Run("type actvPartyCode P777");
                device.Run("type etPartyName Ganesh Gold");
                device.Run("type actvSubPartyCode Counter 2");
                // Sent as an order from the cart is, but flagged a draft, with the quantities typed in the cart.
                Assert.Contains("toast: Draft saved, it is being sent now.", device.Run("tap buttonDraft"));
                JObject draft = device.Server.State.Rows("Orders").Single(x => (string)x["orderDetail"]["PartyCode"] == "P777");
                Assert.True((bool)draft["IsDraft"]);
                // Sorted by FSID the quantities are 1 and 2, so the line with the higher FSID
                // carries the 2 typed into the cart.
                Assert.Equal(new[] { 1, 2 }, draft["list"].OrderBy(x => (int)x["FSID"]).Select(x => (int)x["Qty"]));

                // The new party and sub-party are offered on the next form.
                device.Run("item my_recycler_view 1");
                device.Run("menu action_categories");
                device.Run("tap buttonNext");
                device.Run("tap buttonSubmit");
                device.Run("type actvPartyCode P7");
                // Typing P7 now suggests P777 first, with the name typed earlier, so the new party
                // was kept on the device.
                Assert.Contains("etPartyName  EditText  \"Ganesh Gold\"", device.Run("item actvPartyCode 0"));
                Assert.Contains("\"Counter 2\"", device.Run("type actvSubPartyCode Cou"));

                // Two ups go back from the party form and the summary to the cart, where
                // action_delete offers Clear Cart.
                device.Run("up");
                device.Run("up");
                Assert.Contains("\"Clear Cart\"", device.Run("menu action_delete"));
                Assert.Contains("\"Your cart is empty\"", device.Run("press Clear"));
                // After Clear, back reaches a home screen without the cart menu item.
                Assert.DoesNotContain("action_categories", device.Run("back"));
            }
        }
    }
}
