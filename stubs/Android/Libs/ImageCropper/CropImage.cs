// Stand-in for the Xamarin.Android.ImageCropper library (CropImage, CropImageView). There is no
// cropping screen here: CropImage.Activity()...Start(activity) writes a small blank PNG image into
// the app's cache folder and at once posts to the UI thread a call of activity.OnActivityResult
// with CropImage.CropImageActivityRequestCode, Result.Ok and an intent whose
// CropImage.GetActivityResult(data).Uri points at that file.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Xamarin.Android.ImageCropper
{
    public static class CropImage
    {
        /// <summary>
        /// The request code the crop result comes back with.
        /// </summary>
        public const int CropImageActivityRequestCode = 203;

        const string ExtraResultUri = "CROP_IMAGE_EXTRA_RESULT";

        /// <summary>
        /// A blank 1x1 PNG image, the "cropped" picture.
        /// </summary>
        const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGP4DwQACfsD/fteaysAAAAASUVORK5CYII=";

        public static ActivityBuilder Activity()
        {
            return new ActivityBuilder();
        }

        /// <summary>
        /// The crop result carried by the result intent, or null when there is none (cancelled).
        /// </summary>
        public static ActivityResult GetActivityResult(Intent data)
        {
            if (data == null)
                return null;
            string uri = data.GetStringExtra(ExtraResultUri);
            if (uri == null)
                return null;
            return new ActivityResult(global::Android.Net.Uri.Parse(uri), null);
        }

        /// <summary>
        /// The settings of one crop; they shape the cropping screen, which does not exist here.
        /// </summary>
        public class ActivityBuilder : Java.Lang.Object
        {
            CropImageView.Guidelines guidelines = CropImageView.Guidelines.OnTouch;
            bool allowRotation = true;
            bool allowFlipping = true;
            bool multiTouchEnabled;

            internal ActivityBuilder()
            {
            }

            public ActivityBuilder SetGuidelines(CropImageView.Guidelines guidelines)
            {
                this.guidelines = guidelines;
                return this;
            }

            public ActivityBuilder SetAllowRotation(bool allowRotation)
            {
                this.allowRotation = allowRotation;
                return this;
            }

            public ActivityBuilder SetAllowFlipping(bool allowFlipping)
            {
                this.allowFlipping = allowFlipping;
                return this;
            }

            public ActivityBuilder SetMultiTouchEnabled(bool multiTouchEnabled)
            {
                this.multiTouchEnabled = multiTouchEnabled;
                return this;
            }

            /// <summary>
            /// "Crops" at once: writes the blank image to the activity's cache folder and posts
            /// the Ok result to the activity on the UI thread.
            /// </summary>
            public void Start(global::Android.App.Activity activity)
            {
                Java.IO.File cacheDir = activity.CacheDir;
                if (!cacheDir.Exists())
                    cacheDir.Mkdirs();
                Java.IO.File file = new Java.IO.File(cacheDir, "cropped" + DateTime.Now.Ticks + ".png");
                System.IO.File.WriteAllBytes(file.AbsolutePath, Convert.FromBase64String(BlankPng));
                Intent data = new Intent();
                data.PutExtra(ExtraResultUri, global::Android.Net.Uri.FromFile(file).ToString());
                new Handler(Looper.MainLooper).Post(() => activity.PerformActivityResult(CropImageActivityRequestCode, Result.Ok, data));
            }
        }

        /// <summary>
        /// The outcome of a crop: the cropped image's URI, or the error.
        /// </summary>
        public class ActivityResult : Java.Lang.Object
        {
            internal ActivityResult(global::Android.Net.Uri uri, Java.Lang.Exception error)
            {
                Uri = uri;
                Error = error;
            }

            public global::Android.Net.Uri Uri { get; private set; }

            public Java.Lang.Exception Error { get; private set; }
        }
    }

    /// <summary>
    /// The cropping view; only its guideline setting is used by the app.
    /// </summary>
    public class CropImageView : FrameLayout
    {
        public enum Guidelines
        {
            Off,
            OnTouch,
            On
        }

        public CropImageView(Context context) : base(context)
        {
        }
    }
}
