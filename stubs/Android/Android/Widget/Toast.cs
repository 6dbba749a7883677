// Stand-in for Mono.Android's Android.Widget.Toast: a shown toast is handed to the Host, which
// keeps it for the device's screen.
using System;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        string text;

        public Toast(Context context)
        {
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            Toast toast = new Toast(context);
            toast.text = text;
            toast.Duration = duration;
            return toast;
        }

        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration)
        {
            return MakeText(context, text == null ? null : text.ToString(), duration);
        }

        public static Toast MakeText(Context context, int resId, ToastLength duration)
        {
            return MakeText(context, context.GetString(resId), duration);
        }

        public ToastLength Duration { get; set; }


        public void SetText(string value)
        {
            text = value;
        }

        public void SetText(int resId)
        {
            text = Android.App.Host.AppResources.GetString(resId);
        }

        public void Show()
        {
            string shown = text;
            // Duration is ignored here, unlike Android, which times the toast by it.
            Android.App.Host.RunOnUiThread(delegate { Android.App.Host.Toast(shown ?? ""); });
        }

        /// <summary>
        /// Does nothing here; on Android, Cancel hides the shown toast.
        /// </summary>
        public void Cancel()
        {
        }
    }
}
