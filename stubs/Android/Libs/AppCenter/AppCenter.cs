// Stand-in for Microsoft App Center (Microsoft.AppCenter, .Analytics, .Crashes): there is no App
// Center service here. Start does nothing; Crashes.TrackError writes the error to standard error,
// the device's log.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// Would start the given services (Analytics, Crashes) with the app secret; nothing to
        /// start here.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    /// <summary>
    /// The analytics service; the app only names it when starting App Center.
    /// </summary>
    public static class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        /// <summary>
        /// Reports a handled error: written to standard error with its properties.
        /// </summary>
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            string text = "Crashes.TrackError: " + exception;
            if (properties != null)
            {
                foreach (KeyValuePair<string, string> property in properties)
                    text += Environment.NewLine + "  " + property.Key + " = " + property.Value;
            }
            Console.Error.WriteLine(text);
        }
    }
}
