// Stand-in for the small parts of Mono.Android the app names: Android.Manifest permission
// names, PackageManager/PackageInfo (reading the manifest), Settings.Secure, TelephonyManager,
// Location/LocationManager, RingtoneManager, Animator, and the namespaces the code only imports
// (Android.Accounts, Android.Print).
using System;
using Android.Content;

namespace Android
{
    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string Camera = "android.permission.CAMERA";
            public const string GetAccounts = "android.permission.GET_ACCOUNTS";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        MetaData = 128,
        Permissions = 4096
    }

    /// <summary>
    /// The installed app's package information, from its manifest.
    /// </summary>
    public class PackageManager : Java.Lang.Object
    {
        internal PackageManager()
        {
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            Android.App.AppManifest manifest = Android.App.Host.Manifest;
            // Only the app's own package is known, and any other name throws; Android describes
            // any installed package.
            if (packageName != manifest.PackageName)
                throw new NameNotFoundException(packageName);
            return new PackageInfo(manifest.PackageName, manifest.VersionName, manifest.VersionCode);
        }

        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            return GetPackageInfo(packageName, (PackageInfoFlags)flags);
        }

        public class NameNotFoundException : Android.Util.AndroidException
        {
            public NameNotFoundException()
            {
            }

            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }

    public class PackageInfo : Java.Lang.Object
    {
        internal PackageInfo(string packageName, string versionName, int versionCode)
        {
            PackageName = packageName;
            VersionName = versionName;
            VersionCode = versionCode;
        }

        public string PackageName { get; private set; }
        public string VersionName { get; private set; }
        public int VersionCode { get; private set; }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// The device's settings; its id is fixed per data folder.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                if (name != AndroidId)
                    return null;
                string path = System.IO.Path.Combine(Android.App.Host.DataPath, "android_id.txt");
                if (!System.IO.File.Exists(path))
                    System.IO.File.WriteAllText(path, Guid.NewGuid().ToString("N").Substring(0, 16));
                return System.IO.File.ReadAllText(path).Trim();
            }
        }
    }
}

namespace Android.Telephony
{
    /// <summary>
    /// A phone with no SIM readable by the app: the identifiers are fixed.
    /// </summary>
    public class TelephonyManager : Java.Lang.Object
    {
        internal TelephonyManager()
        {
        }

        public string DeviceId
        {
            // No permission is checked; Android throws SecurityException to an app without
            // READ_PHONE_STATE.
            get { return "000000000000000"; }
        }

        public string SimSerialNumber
        {
            get { return "00000000000000000000"; }
        }
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider)
        {
            Provider = provider;
        }

        public string Provider { get; private set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    /// <summary>
    /// The device's location provider: no command of the device sets a location, so none is known.
    /// </summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        internal LocationManager()
        {
        }

        public Location GetLastKnownLocation(string provider)
        {
            return null;
        }
    }
}

namespace Android.Media
{
    [Flags]
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2,
        Alarm = 4,
        All = 7
    }

    public class RingtoneManager : Java.Lang.Object
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type)
        {
            // Only Notification gives Android's URI (notification_sound). Ringtone and Alarm give
            // ringtone_sound and alarm_sound, where Android uses ringtone and alarm_alert.
            // Combined or other values, which Android answers with null, still give a URI built
            // from the enum's text.
            return Android.Net.Uri.Parse("content://settings/system/" + type.ToString().ToLowerInvariant() + "_sound");
        }
    }
}

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
        public interface IAnimatorListener : Android.Runtime.IJavaObject
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }
}

namespace Android.Accounts
{
    public class Account : Java.Lang.Object
    {
        public Account(string name, string type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }
        public string Type { get; private set; }
    }
}

namespace Android.Print
{
    public class PrintAttributes : Java.Lang.Object
    {
    }
}
