// Stand-in for Mono.Android's Android.Webkit: a WebView that records the URL or HTML it is
// given (nothing is fetched or rendered) and tells its WebViewClient the page finished.
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Android.Webkit
{
    public class WebView : FrameLayout
    {
        WebViewClient client;
        readonly WebSettings settings = new WebSettings();

        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings
        {
            get { return settings; }
        }

        /// <summary>The page shown: a URL, or the HTML given.</summary>
        public string Url { get; private set; }

        internal string Html { get; private set; }

        public void SetWebViewClient(WebViewClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// Loads a URL: the client may take it over (ShouldOverrideUrlLoading), else it is shown
        /// and the page "finishes" after the current UI work.
        /// </summary>
        public void LoadUrl(string url)
        {
            // A javascript: URL runs a script in the page shown; it is no new page.
            if (url.StartsWith("javascript:"))
                return;
            if (client != null && client.ShouldOverrideUrlLoading(this, url))
                return;
            Url = url;
            Html = null;
            Finished(url);
        }

        public void LoadData(string data, string mimeType, string encoding)
        {
            Html = data;
            Url = "data:" + mimeType;
            Finished(Url);
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Html = data;
            Url = baseUrl;
            Finished(baseUrl);
        }

        void Finished(string url)
        {
            WebViewClient current = client;
            if (current == null)
                return;
            Android.App.Host.Post(delegate
            {
                current.OnPageFinished(this, url);
            });
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return false;
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }
}
