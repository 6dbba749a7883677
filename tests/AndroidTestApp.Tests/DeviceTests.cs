namespace AndroidTestApp.Tests
{
    using AndroidTestApp.Utils;
    using Xunit;

    /// <summary>
    /// The app as a person starts it: through the device stand-in, on a fresh data folder.
    /// </summary>
    [Collection("GlobalVariable")]
    public class DeviceTests
    {
        [Fact]
        public void The_app_asks_for_its_permissions_then_shows_the_login_screen_and_the_forgot_password_screen()
        {
            using (var device = new DeviceSession())
            {
                Assert.StartsWith("PermissionRequestActivity", device.FirstScreen);
                Assert.Contains("permission prompt  (allow / deny)", device.FirstScreen);

                string denied = device.Run("deny");
                Assert.Contains("dialog \"Grant Permission\"", denied);
                Assert.Contains("buttons: [Ok]", denied);
                Assert.Contains("permission prompt", device.Run("press Ok"));

                // SplashActivity marks the app opened on its way to the login screen.
                string login = device.Run("allow");
                Assert.True(Utilities.IsAppOpened);
                Assert.StartsWith("LoginActivity", login);
                Assert.Contains("btn_login  Button  \"Login\"", login);

                Assert.StartsWith("BaseFragmentActivity  fragment ForgotPasswordFragment", device.Run("tap lbl_forgot_password"));
                Assert.StartsWith("LoginActivity", device.Run("back"));
            }
        }
    }
}
