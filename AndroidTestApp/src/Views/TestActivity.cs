/*
 * Declares a translucent, portrait-only activity that sets its content to the test layout and
 * keeps a single loading dialog that can be shown and hidden repeatedly.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Print;
using Android.Runtime;
using Android.Views;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.SharedData.Service.Interfaces;
using AndroidTestApp.Utils;
using Java.IO;
using System;
using System.Collections.Generic;
using Environment = Android.OS.Environment;
using Graphics = Android.Graphics;

namespace AndroidTestApp.Views
{
    [Activity(Theme = "@android:style/Theme.Translucent.NoTitleBar", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateHidden, Label = "Test App")]
    public class TestActivity : Activity
    {
        private string path;
        private int totalHeight;
        private int totalWidth;
        private File myPath;
        private String imagesUri;
        private Graphics.Bitmap b;
        private ProgressDialog progressBar;
        public TestDB dataService;


        protected async override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_test);

            List<string> mHeading = new List<string>();
            List<string> mCategory = new List<string>();

            string LinkCategory = "";
        }

        void ShowLoader()
        {
            // The dialog is created lazily on first use and kept, so later calls only re-show it
            // when it is not already visible, avoiding a second stacked spinner.
            if (progressBar == null)
            {
                progressBar = new ProgressDialog(this);
                progressBar.SetMessage(GetString(Resource.String.loadMsg));
                progressBar.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressBar.Indeterminate = true;
                // Non-cancelable means back presses do not dismiss it; HideLoader is the only
                // dismissal in this class.
                progressBar.SetCancelable(false);
                progressBar.Show();
            }
            else
            {
                if (!progressBar.IsShowing)
                {
                    progressBar.Show();
                }
            }
        }
        void HideLoader()
        {
            // Dismiss keeps the instance in progressBar, so the next ShowLoader reuses it rather
            // than building a new one.
            if (progressBar != null)
                progressBar.Dismiss();
        }
    }
}
