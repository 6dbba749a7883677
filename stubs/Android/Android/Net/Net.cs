// Stand-in for Mono.Android's Android.Net: Uri, and ConnectivityManager/NetworkInfo reporting
// the device's online state (set by the device's offline/online commands).
using System;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString)
        {
            return new StringUri(uriString);
        }

        public static Uri FromParts(string scheme, string ssp, string fragment)
        {
            // Android's FromParts encodes the scheme-specific part and the fragment; this stub
            // joins them as given, so reserved characters stay unencoded.
            return new StringUri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new StringUri("file://" + file.AbsolutePath);
        }

        public static readonly Uri Empty = new StringUri("");

        public abstract string Path { get; }

        public abstract string Host { get; }

        sealed class StringUri : Uri
        {
            readonly string text;

            public StringUri(string text)
            {
                this.text = text ?? "";
            }

            public override string Path
            {
                get
                {
                    System.Uri parsed;
                    if (System.Uri.TryCreate(text, UriKind.Absolute, out parsed) && parsed.IsFile)
                        return parsed.LocalPath;
                    if (parsed != null && text.Contains("//"))
                        return System.Uri.UnescapeDataString(parsed.AbsolutePath);
                    // For a URI without "//", such as mailto:x, this stub returns the text after
                    // the first colon, where Android's Path gives null for such opaque URIs.
                    int colon = text.IndexOf(':');
                    return colon > 0 ? text.Substring(colon + 1) : text;
                }
            }

            public override string Host
            {
                get
                {
                    System.Uri parsed;
                    return System.Uri.TryCreate(text, UriKind.Absolute, out parsed) ? parsed.Host : null;
                }
            }

            public override string ToString()
            {
                return text;
            }

            public override bool Equals(object obj)
            {
                StringUri other = obj as StringUri;
                return other != null && other.text == text;
            }

            public override int GetHashCode()
            {
                return text.GetHashCode();
            }
        }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        internal ConnectivityManager()
        {
        }

        /// <summary>
        /// The Wi-Fi network while the device is online, else null (as Android when there is none).
        /// </summary>
        public NetworkInfo ActiveNetworkInfo
        {
            get { return Android.App.Host.Online ? new NetworkInfo(true) : null; }
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        readonly bool connected;

        internal NetworkInfo(bool connected)
        {
            this.connected = connected;
        }

        public bool IsConnected
        {
            get { return connected; }
        }

        public bool IsAvailable
        {
            get { return connected; }
        }
    }
}
