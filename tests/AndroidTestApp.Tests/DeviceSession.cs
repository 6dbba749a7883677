namespace AndroidTestApp.Tests
{
    using System;
    using System.IO;
    using Device;
    using Xunit;

    /// <summary>
    /// The app started on the device stand-in in-process, on a fresh data folder, as a person
    /// starts it; with the server replacement (from the given data) when asked. Tests type the
    /// device's commands through Run and read what it printed. The Host, HOME and the proxy are
    /// process-wide, so tests that use it belong to the "GlobalVariable" collection.
    /// </summary>
    public sealed class DeviceSession : IDisposable
    {
        /// <summary>The sample data that ships beside the server replacement.</summary>
        public static string SampleData
        {
            get { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sample-data.json")); }
        }

        public DeviceSession(string serverData = null)
        {
            if (serverData != null)
                Server = new TestServer(serverData);
            DataPath = Path.Combine(Path.GetTempPath(), "device-data-" + Guid.NewGuid().ToString("N"));
            Shell = new Shell(typeof(AndroidTestApp.MainApplication).Assembly, DataPath);
            FirstScreen = Shell.Start();
        }

        /// <summary>The server replacement, or null when the session runs without one.</summary>
        public TestServer Server { get; private set; }

        public Shell Shell { get; private set; }

        public string DataPath { get; private set; }

        /// <summary>What the device printed when the app started.</summary>
        public string FirstScreen { get; private set; }

        public string Run(string command)
        {
            return Shell.Run(command);
        }

        /// <summary>
        /// Types a user name and password into the login screen and taps Login; returns what the
        /// device printed.
        /// </summary>
        public string LogIn(string user = "asha", string password = "asha@123")
        {
            Run("type txt_email " + user);
            Run("type login_password " + password);
            return Run("tap btn_login");
        }

        /// <summary>
        /// A session with the server replacement on the given data (the sample data when none),
        /// the permissions allowed and the user logged in, which has to open the main screen.
        /// </summary>
        public static DeviceSession LoggedIn(string serverData = null, string user = "asha", string password = "asha@123")
        {
            var device = new DeviceSession(serverData ?? SampleData);
            device.Run("allow");
            Assert.StartsWith("MainActivity", device.LogIn(user, password));
            return device;
        }

        /// <summary>
        /// Quits the app and starts the device again on the same data folder, online or not, as a
        /// person starts it again; returns what it printed when the app started.
        /// </summary>
        public string Restart(bool online = true)
        {
            if (!Shell.Ended)
                Shell.Run("quit");
            Shell.Dispose();
            Shell = new Shell(typeof(AndroidTestApp.MainApplication).Assembly, DataPath);
            FirstScreen = Shell.Start(online);
            return FirstScreen;
        }

        public void Dispose()
        {
            if (!Shell.Ended)
                Shell.Run("quit");
            Shell.Dispose();
            if (Server != null)
                Server.Dispose();
            try
            {
                Directory.Delete(DataPath, true);
            }
            catch (IOException)
            {
                // The app's background work may still be writing its cache; the folder is temporary.
            }
        }
    }
}
