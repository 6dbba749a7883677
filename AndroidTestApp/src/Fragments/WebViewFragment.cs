/*
 * Renders one of three HTML pages, About Us, Contact Us or news, in a WebView chosen by the "Type"
 * argument. OnCreate sets the toolbar title, hides the notification counters on the base and main
 * activities, and marks notifications as viewed. OnViewCreated enables JavaScript. When online, it
 * fetches the About or Contact HTML from the web service and saves it through the data service;
 * when offline, it reads the saved copy. News always comes from the local data service and also
 * records the GUIDs of the non-web items shown. Either way, stylesheet links are prepended and the
 * page is loaded against the app's asset folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using V4Fragment = Android.Support.V4.App.Fragment;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.Utils;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Fragments
{
    public class WebViewFragment : SettingFragment
    {
        private ProgressDialog progress;
        private WebView webView;

        /// <summary>
        /// Expected to be "AboutUs", "ContactUs" or "WebNews"; any other value, or null when there
        /// are no arguments, renders only the stylesheet links with no body.
        /// </summary>
        string Type;

        /// <summary>
        /// This nested class hides Android.Webkit.WebViewClient inside this fragment, so the
        /// SetWebViewClient call below uses it; returning the base result keeps link navigation
        /// inside the WebView.
        /// </summary>
        private class WebViewClient : Android.Webkit.WebViewClient
        {
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                return base.ShouldOverrideUrlLoading(view, url);
            }
        }

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The instance is kept across configuration changes, so Type and the other fields
            // survive and OnCreate is not run again.
            RetainInstance = true;

            var arguments = Arguments;
            if (arguments != null)
            {
                // A missing key gives an empty string rather than null.
                Type = arguments.GetString("Type", "");

                if (Type == "AboutUs")
                {
                    setToolbarTitle("About Us");
                }
                else if (Type == "ContactUs")
                {
                    setToolbarTitle("Contact Us");
                }
                else if (Type == "WebNews")
                {
                    setToolbarTitle("Notification & News");
                }
            }
            // Each activity and its counter view are null-checked separately, since either may not
            // exist yet.
            if (Utilities.baseFragmentActivity != null)
                if (Utilities.baseFragmentActivity.tvNCounter != null)
                    Utilities.baseFragmentActivity.tvNCounter.Visibility = ViewStates.Gone;


            if (Utilities.mainActivity != null)
                if (Utilities.mainActivity.tvNCounter != null)
                    Utilities.mainActivity.tvNCounter.Visibility = ViewStates.Gone;

            Utilities.IsNotificationViewed = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.WebViewFragment, container, false);
        }

        public override void OnResume()
        {
            base.OnResume();

            Views.BaseFragmentActivity.fragmentName = "WebViewFragment";
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            webView = (WebView)view.FindViewById(Resource.Id.processedWebView);
            WebSettings webSettings = webView.Settings;
            webSettings.JavaScriptEnabled = true;

            webView.SetWebViewClient(new WebViewClient());
            // The redirect-to-notification flag is cleared once this page is being shown.
            Utilities.IsRedirectNotification = false;
            if (Utilities.IsInternetConnection(Context))
            {
                // The background task only posts back to the UI thread, so the awaited web call
                // and every WebView access run in that UI-thread lambda, which WebView requires.
                Task.Run(async () =>
                {
                    Activity.RunOnUiThread(async () =>
                    {
                        try
                        {
                            string html = string.Empty;
                            if (Type == "AboutUs")
                            {
                                html = await GlobalVariable.WebServiceCalls(AppMethods.AboutUsDataWeb, GlobalVariable.commanRequest);

                                // Two exact image DIV fragments are stripped before saving;
                                // Replace is exact and case-sensitive, so any change in spacing or
                                // attribute order leaves them in place.
                                html = html.Replace("<DIV class=col-md-12><IMG onerror=loadDefaultImage(this) class=img-responsive style=\"HEIGHT: 175px; FLOAT: right\" src=\"/Images/vision.png\"> </DIV>", "").Replace("<DIV class=col-md-12><IMG onerror=loadDefaultImage(this) class=img-responsive style=\"HEIGHT: 223px; MARGIN-TOP: -32px\" src=\"/Images/mission.png\"> </DIV>", "");
                                MainApplication.dataService.ChangeAboutUsDetail(html);
                            }
                            else if (Type == "ContactUs")
                            {
                                html = await GlobalVariable.WebServiceCalls(AppMethods.ContactUsDataWeb, GlobalVariable.commanRequest);
                                // Every H6 tag becomes H3 and the whole body is wrapped in H4, so
                                // "<H6>Phone</H6>" becomes "<H4><H3>Phone</H3></H4>"; lowercase
                                // tags are not matched.
                                html = "<H4>" + html.Replace("<H6", "<H3").Replace("</H6>", "</H3>") + "</H4>";
                                MainApplication.dataService.ChangeContactDetail(html);
                            }
                            else if (Type == "WebNews")
                            {
                                // Two passes over the list sorted by descending ID put the non-web
                                // items first and the web items after them; IDs 3 (web), 2 and 1
                                // render as 2, 1, 3.
                                List<WebNews> webNewsList = MainApplication.dataService.GetWebNews();
                                string ids = string.Empty;

                                foreach (WebNews news in webNewsList.OrderByDescending(x => x.ID))
                                {
                                    if (!news.IsWebNews)
                                    {
                                        html += news.NewsHtml;
                                        // Builds a comma-separated list of GUIDs without a leading
                                        // comma, such as "g2,g1".
                                        if (string.IsNullOrEmpty(ids))
                                        {
                                            ids = news.UniqueGUID.ToString();
                                        }
                                        else
                                        {
                                            ids = ids + "," + news.UniqueGUID.ToString();
                                        }
                                    }
                                }
                                foreach (WebNews news in webNewsList.OrderByDescending(x => x.ID))
                                {
                                    if (news.IsWebNews)
                                        html += news.NewsHtml;
                                }

                                html = "<div class=\"home-blog-wrapper col-md-12\"><div id=\"home_blog\" class=\"home-blog\">" + html + "</div></div>";

                                // The preference is overwritten with the GUIDs shown in this
                                // render; when there are no non-web items, it becomes an empty
                                // string.
                                ISharedPreferencesEditor editor = MainApplication.sharedPreferences.Edit();
                                editor.PutString(GlobalVariable.prefViewedParchuranIDs, ids);
                                editor.Commit();

                            }
                            // The stylesheet links go first, ahead of any body, and are added for
                            // every Type.
                            html = "<link rel=\"stylesheet\" type=\"text/css\" href=\"cs.style.css\" /><link rel=\"stylesheet\" type=\"text/css\" href=\"bootstrap.min.3x.css\" /><link rel=\"stylesheet\" type=\"text/css\" href=\"cs.media.3x.css\" />" + html;
                            webView.LoadDataWithBaseURL("file:///android_asset/", html, "text/html", "UTF-8", null);
                        }
                        catch (Exception e)
                        {
                            // A failed fetch or render is tracked, and the WebView keeps whatever
                            // it showed before.
                            Crashes.TrackError(e);
                        }
                    });
                });
            }
            else
            {
                try
                {
                    string html = "";
                    if (Type == "AboutUs")
                    {
                        // Offline, the copy saved by the last online load is used, and a null
                        // record gives an empty body.
                        ContactAboutUs aboutUs = MainApplication.dataService.GetAboutDetail();
                        html = aboutUs == null ? "" : aboutUs.AboutUs;
                    }
                    else if (Type == "ContactUs")
                    {
                        ContactAboutUs contactUs = MainApplication.dataService.GetContactDetail();
                        html = contactUs == null ? "" : contactUs.ContactUs;
                    }
                    else if (Type == "WebNews")
                    {
                        List<WebNews> webNewsList = MainApplication.dataService.GetWebNews();
                        string ids = string.Empty;
                        // Same ordering and GUID collection as the online news path.
                        foreach (WebNews news in webNewsList.OrderByDescending(x => x.ID))
                        {
                            if (!news.IsWebNews)
                            {
                                html += news.NewsHtml;
                                if (string.IsNullOrEmpty(ids))
                                {
                                    ids = news.UniqueGUID.ToString();
                                }
                                else
                                {
                                    ids = ids + "," + news.UniqueGUID.ToString();
                                }
                            }
                        }
                        foreach (WebNews news in webNewsList.OrderByDescending(x => x.ID))
                        {
                            if (news.IsWebNews)
                                html += news.NewsHtml;
                        }
                        html = "<div class=\"home-blog-wrapper col-md-12\"><div id=\"home_blog\" class=\"home-blog\">" + html + "</div></div>";

                        // As online, this overwrites the viewed-GUID preference with the items
                        // just shown.
                        ISharedPreferencesEditor editor = MainApplication.sharedPreferences.Edit();
                        editor.PutString(GlobalVariable.prefViewedParchuranIDs, ids);
                        editor.Commit();
                    }

                    html = "<link rel=\"stylesheet\" type=\"text/css\" href=\"cs.style.css\" /><link rel=\"stylesheet\" type=\"text/css\" href=\"bootstrap.min.3x.css\" /><link rel=\"stylesheet\" type=\"text/css\" href=\"cs.media.3x.css\" />" + html;
                    webView.LoadDataWithBaseURL("file:///android_asset/", html, "text/html", "UTF-8", null);
                }
                catch (Exception e)
                {
                    // Offline failures are tracked the same way, and nothing is loaded into the
                    // WebView.
                    Crashes.TrackError(e);

                }
            }
        }
    }
}
