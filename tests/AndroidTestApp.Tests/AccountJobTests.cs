/*
 * Drives the app's account screens through a DeviceSession and checks both the screen text and the
 * server's stored user records. Each test opens its own session with Start and disposes it at the
 * end of its using block. Tests change server state directly through Server.State, such as a
 * user's IsActive or IsBlock flag or the data's MinimumAppVersion, then read the next screen to
 * see how the app reacts. Codes the server mails are read back by Mailed from a StringWriter set
 * as the server log. The Collection attribute puts the class in xUnit's GlobalVariable collection,
 * so its tests never run in parallel with other tests in that collection.
 */
namespace AndroidTestApp.Tests
{
    using System.IO;
    using System.Text.RegularExpressions;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>
    /// The account jobs through the device: log in with the first download, start again logged
    /// in, forgot password, the profile form and change password.
    /// </summary>
    [Collection("GlobalVariable")]
    public class AccountJobTests
    {
        /// <summary>
        /// Opens a session on the given data, or on the sample data when data is null, and runs
        /// 'allow' before handing it back, so every test begins after that step.
        /// </summary>
        static DeviceSession Start(string data = null)
        {
            var device = new DeviceSession(data ?? DeviceSession.SampleData);
            device.Run("allow");
            return device;
        }

        /// <summary>
        /// Edits to the returned JObject change the server's state, which is how the tests set
        /// IsActive and IsBlock between steps.
        /// </summary>
        static JObject User(DeviceSession device, string name)
        {
            return device.Server.State.FindUser(name);
        }

        /// <summary>
        /// What the server "e-mailed" to a user last: its one-time code or temporary password.
        /// </summary>
        static string Mailed(StringWriter log, string what, string user)
        {
            // what and user go into the pattern as they stand, and \S+ takes the token up to the
            // next whitespace; a log line 'server: one-time code for ravi: 4821' gives '4821'.
            MatchCollection mails = Regex.Matches(log.ToString(), "server: " + what + " for " + user + ": (\\S+)");
            // With several mails to the same user the last match wins, so a resent code replaces
            // an older one; with no match the result is null.
            return mails.Count == 0 ? null : mails[mails.Count - 1].Groups[1].Value;
        }

        [Fact]
        public void Log_in_downloads_the_catalogue_and_opens_home()
        {
            // Another data file of the same form: the user has another name and password.
            using (var device = Start(DeviceSession.SampleData.Replace("\"asha\"", "\"meera\"").Replace("asha@123", "meera#77")))
            {
                // LogIn returns the text of the screen reached after logging in, here home with
                // the sample catalogue.
                string home = device.LogIn("meera", "meera#77");
                Assert.StartsWith("MainActivity  fragment HomeFragment", home);
                Assert.Contains("txtTitleTitle  \"Bridal Collection\"", home);
                Assert.Contains("tvDesignCode  \"D.No: HG-R-101\"", home);
                Assert.Contains("tvRecomandtitle  \"Heritage Gold\"", home);
                Assert.DoesNotContain("toast:", home);
                // Every page of products was reported downloaded.
                Assert.Equal(2500, (int)User(device, "meera")["DownloadProductCount"]);
            }
        }

        [Fact]
        public void Login_screen_shows_the_code_and_server_messages_on_its_fields()
        {
            using (var device = Start())
            {
                // With both fields empty only the username error shows; the password is checked
                // once a username is typed, as the next tap shows.
                Assert.Contains("txt_email  TextInputLayout  error \"Invalid Username\"", device.Run("tap btn_login"));
                device.Run("type txt_email asha");
                Assert.Contains("txt_password  TextInputLayout  error \"Invalid Password\"", device.Run("tap btn_login"));
                // The server's errors end in a full stop and the app's own field checks do not,
                // which tells the two apart in these asserts.
                Assert.Contains("error \"Invalid Password.\"", device.LogIn("asha", "wrong1"));
                Assert.Contains("error \"Invalid Username.\"", device.LogIn("nobody", "asha@123"));
                // kiran is the sample's blocked user.
                Assert.Contains("error \"Username is blocked, please contact to administrator.\"", device.LogIn("kiran", "kiran@123"));
                // The record is changed in place on the server and set back at once, so the later
                // log-ins here are not refused because of it.
                User(device, "asha")["IsActive"] = false;
                Assert.Contains("error \"Username is in-active temporary, please contact to administrator.\"", device.LogIn("asha", "asha@123"));
                User(device, "asha")["IsActive"] = true;
                // A minimum version above the app's 1.0 refuses the log-in, and the message names
                // both versions.
                device.Server.State.Data["MinimumAppVersion"] = "9.0";
                Assert.Contains("error \"Your Android App version is 1.0, please update the app to version 9.0 or later.\"", device.LogIn("asha", "asha@123"));
                // None of the refused log-ins left the login screen.
                Assert.StartsWith("LoginActivity", device.Run("screen"));

                // The blocked log-in emptied the app's own database, which the next log-in fills.
                device.Server.State.Data["MinimumAppVersion"] = "1.0";
                device.LogIn("asha", "asha@123");
                Assert.Contains("tvDesignCode  \"D.No: HG-R-101\"", device.Restart());
            }
        }

        [Fact]
        public void Starting_again_logs_in_with_the_saved_account_online_and_uses_the_local_user_offline()
        {
            using (var device = Start())
            {
                device.LogIn("asha", "asha@123");
                // The server's SessionID after the first log-in, compared after each restart
                // below.
                string session = (string)User(device, "asha")["SessionID"];
                // The password saved for the next start is not kept as typed.
                Assert.DoesNotContain("asha@123", File.ReadAllText(Path.Combine(device.DataPath, "shared_prefs", "PreferenceData.xml")));

                // An online restart logs in again with the saved account, which the new SessionID
                // on the server shows.
                Assert.StartsWith("MainActivity  fragment HomeFragment", device.Restart());
                Assert.NotEqual(session, (string)User(device, "asha")["SessionID"]);

                session = (string)User(device, "asha")["SessionID"];
                // Restart(false) opens home with the stored catalogue, while the SessionID stays
                // the one read just before, so no log-in reached the server.
                string offline = device.Restart(false);
                Assert.StartsWith("MainActivity  fragment HomeFragment", offline);
                Assert.Contains("tvDesignCode  \"D.No: HG-R-101\"", offline);
                Assert.Equal(session, (string)User(device, "asha")["SessionID"]);
            }
        }

        [Fact]
        public void Starting_again_shows_the_update_dialog_and_the_inactive_and_blocked_messages()
        {
            using (var device = Start())
            {
                device.LogIn("asha", "asha@123");
                // Only the version changes, so the otherwise valid saved account stops at the
                // update dialog on restart.
                device.Server.State.Data["MinimumAppVersion"] = "9.0";
                string update = device.Restart();
                Assert.Contains("dialog \"App Update\"", update);
                Assert.Contains("\"Your Android App version is 1.0, please update the app to version 9.0 or later.\"", update);
                Assert.Contains("intent for another app: android.intent.action.VIEW market://details", device.Run("press Update"));

                // The version is set back first, or the update dialog would show instead of the
                // inactive message.
                device.Server.State.Data["MinimumAppVersion"] = "1.0";
                User(device, "asha")["IsActive"] = false;
                string inactive = device.Restart();
                Assert.Contains("splashLoading  TextView  \"User is in-active temporary, please contact administrator.\"", inactive);
                Assert.Contains("dialog \"Filure reason\"", inactive);
                // OK on the failure dialog drops to the login screen.
                Assert.StartsWith("LoginActivity", device.Run("press OK"));

                User(device, "asha")["IsActive"] = true;
                device.LogIn("asha", "asha@123");
                // Done while still logged in, before the block, so the final log-in can show
                // whether this survived the blocked start.
                device.Run("item my_recycler_view 0");
                User(device, "asha")["IsBlock"] = true;
                // A blocked user on restart gets its own message in splashLoading, different from
                // the inactive one.
                Assert.Contains("splashLoading  TextView  \"User is blocked, please contact to administrator.\"", device.Restart());
                Assert.StartsWith("LoginActivity", device.Run("press OK"));
                // The saved account is gone: the next start opens the login screen.
                Assert.StartsWith("LoginActivity", device.Restart());
                // The blocked start emptied the app's own database, the cart with it.
                User(device, "asha")["IsBlock"] = false;
                Assert.DoesNotContain("action_categories", device.LogIn("asha", "asha@123"));
            }
        }

        [Fact]
        public void Forgot_password_sends_a_code_and_its_check_leaves_a_temporary_password_to_log_in_with()
        {
            using (var device = Start())
            {
                // The server log is swapped for a StringWriter before any request, so Mailed can
                // read the code and the temporary password back.
                var mail = new StringWriter();
                device.Server.Server.Log = mail;
                device.Run("tap lbl_forgot_password");
                device.Run("type tilForgotPWDEmail asha@mehta.example");
                string verify = device.Run("tap btnReset");
                Assert.StartsWith("BaseFragmentActivity  fragment VerifyOTPFragment", verify);
                // The OTP screen names the address typed on the previous screen.
                Assert.Contains("msg  TextView  \"Please enter the OTP sent to asha@mehta.example\"", verify);

                // The code comes from the log line written by the reset request.
                device.Run("type til_otp " + Mailed(mail, "one-time code", "asha"));
                string login = device.Run("tap button_verify_otp");
                Assert.Contains("toast: OTP verified, a temporary password has been sent to your registered email address.", login);
                Assert.Contains("LoginActivity", login);
                // The server drops the used OTP from the user's record once it is verified.
                Assert.Null(User(device, "asha")["OTP"]);

                // After the reset the old password is refused with the temporary-password message.
                Assert.Contains("error \"Invalid Temp. Password.\"", device.LogIn("asha", "asha@123"));
                // The temporary password from the second mail opens home directly.
                Assert.StartsWith("MainActivity  fragment HomeFragment", device.LogIn("asha", Mailed(mail, "temporary password", "asha")));
            }
        }

        [Fact]
        public void Forgot_password_checks_the_address_and_the_code()
        {
            using (var device = Start())
            {
                var mail = new StringWriter();
                device.Server.Server.Log = mail;
                device.Run("tap lbl_forgot_password");
                // This address is refused as a field error, not as a server toast.
                device.Run("type tilForgotPWDEmail asha@mehta");
                Assert.Contains("tilForgotPWDEmail  TextInputLayout  error \"Please enter a valid email address\"", device.Run("tap btnReset"));
                device.Run("type tilForgotPWDEmail nobody@nowhere.example");
                // A well-formed but unknown address comes back from the server as a toast.
                Assert.Contains("toast: Email address is not registered.", device.Run("tap btnReset"));

                device.Run("type tilForgotPWDEmail ravi@shah.example");
                device.Run("tap btnReset");
                // Verifying with an empty code is stopped by the field check.
                Assert.Contains("til_otp  TextInputLayout  error \"Please enter the OTP\"", device.Run("tap button_verify_otp"));
                // Prefixing 1 makes the code wrong whatever was mailed.
                device.Run("type til_otp 1" + Mailed(mail, "one-time code", "ravi"));
                Assert.Contains("toast: Invalid OTP.", device.Run("tap button_verify_otp"));
                // A failed check leaves the stored password unchanged.
                Assert.Equal("ravi@123", (string)User(device, "ravi")["Password"]);
            }
        }

        [Fact]
        public void An_incomplete_profile_is_completed_after_log_in_and_edited_from_the_side_menu()
        {
            using (var device = Start())
            {
                // Log-in as ravi, whose stored JewellersName is empty, opens the profile form
                // instead of home, with the known name and e-mail filled in.
                string form = device.LogIn("ravi", "ravi@123");
                Assert.StartsWith("BaseFragmentActivity  fragment SubmitFormFragment", form);
                Assert.Contains("Name  EditText  \"Ravi Shah\"", form);
                Assert.Contains("email  EditText  \"ravi@shah.example\"", form);

                device.Run("type til_jName Shah Gold");
                device.Run("type til_mobile_no 9988776655");
                device.Run("type til_office_no 0221234567");
                device.Run("type til_address_line_1 5 Hill Road");
                // State and city are typed as names; the server record ends up with their IDs, 202
                // for Maharashtra and 302 for Mumbai in the sample data.
                device.Run("type actvState Maharashtra");
                device.Run("type actvCity Mumbai");
                string home = device.Run("tap button_submit");
                Assert.Contains("toast: Profile updated successfully.", home);
                Assert.Contains("MainActivity  fragment HomeFragment", home);
                JObject ravi = User(device, "ravi");
                Assert.Equal("Shah Gold", (string)ravi["JewellersName"]);
                Assert.Equal(302, (int)ravi["CityID"]);
                Assert.Equal(202, (int)ravi["StateID"]);

                // Side menu, Personal Detail: Profile.
                device.Run("up");
                // Item 1 of the profile list reopens the same form, filled from the saved profile.
                Assert.Contains("address_line_1  EditText  \"5 Hill Road\"", device.Run("item ExListProfileView 1"));
                device.Run("type til_address_line_1 9 Lake View");
                Assert.Contains("MainActivity  fragment HomeFragment", device.Run("tap button_submit"));
                Assert.Equal("9 Lake View", (string)User(device, "ravi")["Address"]);

                // With the profile now complete, a restart goes straight to home.
                Assert.StartsWith("MainActivity  fragment HomeFragment", device.Restart());
            }
        }

        [Fact]
        public void Profile_form_checks_its_fields_in_order()
        {
            using (var device = Start())
            {
                device.LogIn("ravi", "ravi@123");
                // Each tap shows only the first failing field, so each fix below reveals the next
                // check: jeweller name, mobile number, office number, state, then city.
                Assert.Contains("til_jName  TextInputLayout  error \"Please enter jeweller name\"", device.Run("tap button_submit"));
                device.Run("type til_jName Shah Gold");
                device.Run("type til_mobile_no 12345");
                Assert.Contains("til_mobile_no  TextInputLayout  error \"Please enter a valid mobile number\"", device.Run("tap button_submit"));
                device.Run("type til_mobile_no 9988776655");
                Assert.Contains("til_office_no  TextInputLayout  error \"Please enter office phone number\"", device.Run("tap button_submit"));
                device.Run("type til_office_no 0221234567");
                device.Run("type til_address_line_1 5 Hill Road");
                device.Run("type actvState Atlantis");
                // A state not in the list is refused even though the field has text.
                Assert.Contains("til_state  TextInputLayout  error \"Please select a state from the list\"", device.Run("tap button_submit"));
                device.Run("type actvState Maharashtra");
                // Once the state is valid, the empty city is next.
                Assert.Contains("til_city  TextInputLayout  error \"Please select a city from the list\"", device.Run("tap button_submit"));
                // No submit got through, so the server record still has no jeweller name.
                Assert.Equal("", (string)User(device, "ravi")["JewellersName"]);
            }
        }

        [Fact]
        public void Change_password_from_the_side_menu_then_start_again_with_the_new_one()
        {
            using (var device = Start())
            {
                device.LogIn("asha", "asha@123");
                device.Run("up");
                // Item 3 of the profile list opens the change-password screen.
                Assert.StartsWith("BaseFragmentActivity  fragment ChangePasswordFragment", device.Run("item ExListProfileView 3"));
                device.Run("type tilOldPWD asha@123");
                device.Run("type tilNewPWD asha@456");
                device.Run("type tilConfirmNewPWD asha@456");
                string home = device.Run("tap buttonChangePWD");
                Assert.Contains("toast: Password changed successfully.", home);
                Assert.Contains("MainActivity  fragment HomeFragment", home);
                // The server now stores the new password.
                Assert.Equal("asha@456", (string)User(device, "asha")["Password"]);

                // The restart logs in with the saved account, which still works after the change.
                Assert.StartsWith("MainActivity  fragment HomeFragment", device.Restart());
            }
        }

        [Fact]
        public void Change_password_checks_the_fields_and_shows_the_server_message()
        {
            using (var device = Start())
            {
                device.LogIn("asha", "asha@123");
                device.Run("up");
                device.Run("item ExListProfileView 3");
                // Local checks run in order: old password present, new one at least six
                // characters, confirmation equal; the old password itself is judged only by the
                // server.
                Assert.Contains("tilOldPWD  TextInputLayout  error \"Please enter your old password\"", device.Run("tap buttonChangePWD"));
                device.Run("type tilOldPWD wrong1");
                device.Run("type tilNewPWD abc");
                Assert.Contains("tilNewPWD  TextInputLayout  error \"Password must be at least 6 characters\"", device.Run("tap buttonChangePWD"));
                device.Run("type tilNewPWD asha@456");
                device.Run("type tilConfirmNewPWD asha@789");
                Assert.Contains("tilConfirmNewPWD  TextInputLayout  error \"Passwords do not match\"", device.Run("tap buttonChangePWD"));
                device.Run("type tilConfirmNewPWD asha@456");
                // wrong1 passes every local check and is refused by the server with its own
                // message.
                Assert.Contains("toast: Something went wrong! Old password is incorrect.", device.Run("tap buttonChangePWD"));
                // The refused change leaves the password as it was.
                Assert.Equal("asha@123", (string)User(device, "asha")["Password"]);
            }
        }
    }
}
