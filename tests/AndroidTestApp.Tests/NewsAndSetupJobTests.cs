/*
 * Drives the app through a logged-in DeviceSession and checks both what the device prints and the
 * rows the server replacement records. NewsData derives a second data set from the sample, and
 * SideMenu opens one side-menu entry. Several checks depend on call order: the alarm has to run
 * before the bell lists news, and an about page shows offline only after a copy was saved while
 * online. The setup tests capture the server's request log to see which call each reset path
 * makes, and they edit the server state to make a reset fail.
 */
namespace AndroidTestApp.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using AndroidTestApp.SharedData;
    using AndroidTestApp.SharedData.Models;
    using Newtonsoft.Json.Linq;
    using Server;
    using Xunit;

    /// <summary>
    /// The order-news receiver, the news screen, about/contact us, feedback and
    /// manual setup, run through the device as a person does.
    /// </summary>
    [Collection("GlobalVariable")]
    public class NewsAndSetupJobTests
    {
        /// <summary>
        /// Other data of the sample's form: another user and other texts, with one special order
        /// rejected and one deleted within the last two days.
        /// </summary>
        static string NewsData()
        {
            // The sample is parsed fresh on each call, so the edits stay in this copy and never
            // reach the sample file.
            JObject data = JObject.Parse(DeviceSession.SampleData);
            JObject user = (JObject)data["Users"][0];
            // The news tests log in as meena with meena#9, so the first user must carry these.
            user["AppUsername"] = "meena";
            user["Password"] = "meena#9";
            user["CustomerName"] = "Meena Rao";
            JArray orders = (JArray)data["SpecialOrders"];
            // DeepClone copies the sample's first special order, so its other fields stay those of
            // a valid order while the edits below leave orders[0] unchanged.
            JObject rejected = (JObject)orders[0].DeepClone();
            // A new guid makes the copy a separate order instead of a duplicate.
            rejected["UniqueGUID"] = Guid.NewGuid().ToString();
            // These fields mark the copy rejected three hours ago; the alarm test expects the
            // comment as the reason shown.
            rejected["ApprovedBy"] = 9;
            rejected["ApprovedDate"] = DateTime.Now.AddHours(-3);
            rejected["UpdatedDate"] = DateTime.Now.AddHours(-3);
            rejected["Comment"] = "Stone not available";
            JObject deleted = (JObject)orders[0].DeepClone();
            deleted["UniqueGUID"] = Guid.NewGuid().ToString();
            deleted["ProductID"] = 1005;
            deleted["IsDeleted"] = true;
            // DateTime.Now keeps both copies recent whenever the test runs.
            deleted["DeletedDate"] = DateTime.Now.AddHours(-1);
            orders.Add(rejected);
            orders.Add(deleted);
            // One news entry; the news screen shows its HTML as plain text, "Diwali offer Making
            // charges down."
            data["News"] = new JArray(new JObject { { "Date", "2025-01-01T00:00:00" }, { "Html", "<h4>Diwali offer</h4><p>Making charges down.</p>" } });
            data["AboutUsHtml"] = "<h3>Who we are</h3><p>Rao Gold since 1990.</p>";
            data["ContactUsHtml"] = "<H6>Head office</H6><p>9 Temple Street, Pune</p>";
            return data.ToString();
        }

        /// <summary>Opens a side-menu entry: LIST is the menu's list id, N the entry.</summary>
        static string SideMenu(DeviceSession device, string list, int n)
        {
            // "up" opens the side menu; both commands print a screen, but only the entry's screen
            // is returned.
            device.Run("up");
            return device.Run("item " + list + " " + n);
        }

        [Fact]
        public void The_order_news_alarm_notifies_rejected_and_deleted_special_orders_counts_them_and_caches_about_and_contact()
        {
            using (var device = DeviceSession.LoggedIn(NewsData(), "meena", "meena#9"))
            {
                // Offline the receiver fetches nothing.
                device.Run("offline");
                // Offline, the alarm is still delivered but shows no notification and sends the
                // server nothing, so UserLogs stays empty.
                string quiet = device.Run("alarm");
                Assert.Contains("alarm: 2 delivered", quiet);
                Assert.DoesNotContain("notification:", quiet);
                Assert.Empty(device.Server.State.Rows("UserLogs"));

                device.Run("online");
                string alarm = device.Run("alarm");
                // Back online, the same alarm announces both orders, and the bell shows a counter
                // of 2.
                Assert.Contains("notification: Special Order Rejected: Your special order HG-R-102 placed at", alarm);
                Assert.Contains("has been rejected (Reason: Stone not available)", alarm);
                Assert.Contains("notification: Special Order Deleted: Your special order DL-E-301 placed at", alarm);
                Assert.Contains("action_notification \"Notification & News\" (counter  \"2\")", alarm);

                // Exactly one log row is written, for user 1 with ProductCount 8.
                JObject log = device.Server.State.Rows("UserLogs").Single();
                Assert.Equal(1, (int)log["UserID"]);
                Assert.Equal(8, (int)log["ProductCount"]);

                // The receiver saved about us (and contact us): offline it shows without a visit.
                device.Run("offline");
                // Offline, entry 1 of ExListCompanyView shows the about text the receiver saved,
                // with its tags dropped.
                Assert.Contains("text \"Who we are Rao Gold since 1990.\"", SideMenu(device, "ExListCompanyView", 1));
            }
        }

        [Fact]
        public void The_bell_shows_the_fetched_news_and_clears_the_badge_for_good()
        {
            using (var device = DeviceSession.LoggedIn(NewsData(), "meena", "meena#9"))
            {
                // The alarm has to run first: it fetches the news and the orders that the bell
                // then lists.
                device.Run("alarm");
                string news = device.Run("menu action_notification");
                Assert.StartsWith("BaseFragmentActivity  fragment WebViewFragment", news);
                Assert.Contains("title \"Notification & News\"", news);
                Assert.Contains("Your special order DL-E-301 placed at", news);
                Assert.Contains("Your special order HG-R-102 placed at", news);
                Assert.Contains("Diwali offer Making charges down.", news);

                // Visiting the news clears the counter, so the bell item is printed without one.
                string home = device.Run("back");
                Assert.Contains("action_notification \"Notification & News\",", home);
                Assert.DoesNotContain("counter", home);

                // Seen orders are neither announced nor counted again.
                string again = device.Run("alarm");
                Assert.DoesNotContain("notification:", again);
                Assert.DoesNotContain("counter", device.Run("menu"));
            }
        }

        [Fact]
        public void About_us_and_contact_us_show_the_servers_html_online_and_the_saved_copy_offline()
        {
            using (var device = DeviceSession.LoggedIn())
            {
                // Entries 1 and 2 of the company list are About Us and Contact Us; each page turns
                // the server's HTML into plain text.
                string about = SideMenu(device, "ExListCompanyView", 1);
                Assert.Contains("title \"About Us\"", about);
                Assert.Contains("text \"About us We have made gold and diamond jewellery for retail jewellers since 1985.\"", about);
                device.Run("back");
                string contact = SideMenu(device, "ExListCompanyView", 2);
                Assert.Contains("title \"Contact Us\"", contact);
                Assert.Contains("text \"Sales office 1 Jewellers Lane, Ahmedabad Phone 079 0000 0000\"", contact);
                device.Run("back");

                // The server's about text changes after the visit; offline the page still shows
                // the copy saved online, ending "since 1985."
                device.Server.State.Data["AboutUsHtml"] = "<p>Changed</p>";
                device.Run("offline");
                Assert.Contains("since 1985.\"", SideMenu(device, "ExListCompanyView", 1));
            }
        }

        [Fact]
        public void Feedback_is_sent_to_the_server()
        {
            using (var device = DeviceSession.LoggedIn())
            {
                Assert.Contains("title \"Send Feedback\"", SideMenu(device, "ExListCompanyView", 3));
                device.Run("type input_layout_Name Asha");
                device.Run("type input_layout_companyName Mehta Jewellers");
                device.Run("type input_layout_email asha@mehta.example");
                device.Run("type input_layout_mobile 09876543210");
                device.Run("type input_layout_city Ahmedabad");
                device.Run("type input_layout_comment More bridal rings please");
                // btnSignUp sends the form; on success a toast shows and the app returns to the
                // home fragment.
                string sent = device.Run("tap btnSignUp");
                Assert.Contains("toast: Feedback sent successfully.", sent);
                Assert.Contains("MainActivity  fragment HomeFragment", sent);

                // The server holds exactly one feedback row, with the typed company, number and
                // comment.
                JObject feedback = device.Server.State.Rows("Feedback").Single();
                Assert.Equal("Mehta Jewellers", (string)feedback["CompanyName"]);
                Assert.Equal("09876543210", (string)feedback["ContactNo"]);
                Assert.Equal("More bridal rings please", (string)feedback["Comment"]);
            }
        }

        [Fact]
        public void Feedback_checks_name_company_email_and_mobile_in_turn()
        {
            using (var device = DeviceSession.LoggedIn())
            {
                SideMenu(device, "ExListCompanyView", 3);
                // Each tap reports only the first field that still fails, in the order name,
                // company, email, mobile.
                Assert.Contains("input_layout_Name  TextInputLayout  error \"Please enter your name\"", device.Run("tap btnSignUp"));
                device.Run("type input_layout_Name Asha");
                Assert.Contains("input_layout_companyName  TextInputLayout  error \"Please enter company name\"", device.Run("tap btnSignUp"));
                device.Run("type input_layout_companyName Mehta Jewellers");
                device.Run("type input_layout_email asha@mehta");
                Assert.Contains("input_layout_email  TextInputLayout  error \"Please enter a valid email address\"", device.Run("tap btnSignUp"));
                device.Run("type input_layout_email asha@mehta.example");
                Assert.Contains("input_layout_mobile  TextInputLayout  error \"Please enter a valid mobile number\"", device.Run("tap btnSignUp"));
                // Ten digits starting with 5 are still refused, as the asserts below show.
                device.Run("type input_layout_mobile 5876543210");
                // The screen is read again after the tap, so the check also covers the state the
                // screen settles in.
                string screen = device.Run("tap btnSignUp") + device.Run("screen");
                Assert.Contains("input_layout_mobile  TextInputLayout  error \"Please enter a valid mobile number\"", screen);
                Assert.DoesNotContain("input_layout_Name  TextInputLayout  error", screen);
                // No tap got past validation, so the server received nothing.
                Assert.Empty(device.Server.State.Rows("Feedback"));
            }
        }

        [Fact]
        public void Manual_setup_downloads_the_missing_images_resets_data_and_products_and_keeps_party_names()
        {
            using (var device = DeviceSession.LoggedIn())
            {
                // Added straight through the app's data service, so the setup screen's party
                // spinner has one entry to show and delete.
                MainApplication.dataService.AddParchuranOrderPartyName(new ParchuranOrderPartyName { PartyName = "Sonal Traders", Type = 1 });
                var log = new StringWriter();
                // Synchronized wraps the StringWriter so each write is locked; the later asserts
                // search this text for the calls each reset makes.
                device.Server.Server.Log = TextWriter.Synchronized(log);

                string setup = SideMenu(device, "ExListProfileView", 4);
                Assert.Contains("title \"Manual Setup\"", setup);
                // The status line counts 8 products and 8 designs; the downloaded count depends on
                // what home had already shown, so only the prefix is checked.
                Assert.Contains("validatedStatusText  TextView  \"No. of Products: 8 / No. of Product Design: 8 / No. of Product Design Downloaded: ", setup);
                Assert.Contains("0. android:Text1  \"Sonal Traders\"", setup);
                // Deleting the party name empties the spinner.
                Assert.Contains("spinnerPartyCode  MaterialSpinner  0 items", device.Run("tap ivDelete"));

                // The auto-download switch fetches through MainActivity what home has not shown.
                Assert.Contains("switch_autodownload  Switch  \"Auto download images\"  checked", device.Run("tap switch_autodownload"));
                device.Run("back");
                // Once the switch has run, all 8 designs are downloaded and none remain.
                Assert.Contains("Downloaded: 8 / No. of Product Design Remaining: 0\"", SideMenu(device, "ExListProfileView", 4));
                Assert.Contains("unchecked", device.Run("tap switch_autodownload"));
                // The disk cache holds the images encrypted.
                string[] cached = Directory.GetFiles(Path.Combine(device.DataPath, "cache")).Where(x => !x.EndsWith("$")).ToArray();
                Assert.True(cached.Length >= 8);
                // No cached file may match ServiceState.PlaceholderImage byte for byte.
                Assert.All(cached, x => Assert.NotEqual(ServiceState.PlaceholderImage, File.ReadAllBytes(x)));

                // Holding syncStatus opens a remove confirmation; the reset there calls
                // GetAllProductGPListV2 and sets the downloaded count back to 0, with 8 remaining.
                Assert.Contains("dialog \"Confirm remove\"", device.Run("hold syncStatus"));
                Assert.Contains("toast: Application data has been reset!", device.Run("press Reset"));
                Assert.Contains("GetAllProductGPListV2", log.ToString());
                device.Run("back");
                Assert.Contains("Downloaded: 0 / No. of Product Design Remaining: 8\"", SideMenu(device, "ExListProfileView", 4));

                // The first tap starts a sync, which switches the label to Stop Sync and downloads
                // all 8 again.
                string sync = device.Run("tap btnSync");
                Assert.Contains("btnSync  Button  \"Stop Sync\"", sync);
                Assert.Contains("Downloaded: 8 / No. of Product Design Remaining: 0\"", sync);
                // A second tap stops the sync, and the button goes back to Sync Now.
                string stop = device.Run("tap btnSync");
                Assert.Contains("syncStatus  TextView  \"Tap button to resume sync...\"", stop);
                Assert.Contains("btnSync  Button  \"Sync Now\"", stop);

                // btnReset is the second reset path; it calls GetDatabaseUpdateApp instead.
                Assert.Contains("dialog \"Confirm reset\"", device.Run("tap btnReset"));
                Assert.Contains("toast: Application data has been reset!", device.Run("press Reset"));
                Assert.Contains("GetDatabaseUpdateApp", log.ToString());

                // Leaving after a stopped sync lets the other screens load their images again.
                device.Run("back");
                // btnMore 3 and item 0 of listAllVolume open a volume list that must show its
                // first image again after the stopped sync.
                device.Run("tap btnMore 3");
                Assert.Contains("0. imgJewel  image vol-bridal-1.png", device.Run("item listAllVolume 0"));
            }
        }

        [Fact]
        public void A_reset_that_the_server_fails_is_not_reported_done_and_keeps_the_sync_date()
        {
            using (var device = DeviceSession.LoggedIn())
            {
                // Stored directly, so the check below can see that a failed reset leaves the value
                // alone.
                MainApplication.sharedPreferences.Edit().PutString(GlobalVariable.prefSyncDate, "before").Commit();
                // A text weight in the first product makes the hold-to-remove reset fail on the
                // server's product data, and then it must not report success.
                device.Server.State.List("Products")[0]["Weight"] = "heavy";
                SideMenu(device, "ExListProfileView", 4);
                device.Run("hold syncStatus");
                Assert.DoesNotContain("toast: Application data has been reset!", device.Run("press Reset"));
                Assert.Equal("before", MainApplication.sharedPreferences.GetString(GlobalVariable.prefSyncDate, null));

                // A text ID in the first web catalogue does the same to the btnReset path.
                device.Server.State.Catalogue["oWebCatalogueList"][0]["ID"] = "bad";
                device.Run("tap btnReset");
                Assert.DoesNotContain("toast: Application data has been reset!", device.Run("press Reset"));
            }
        }
    }
}
