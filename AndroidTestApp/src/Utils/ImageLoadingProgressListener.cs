/*
 * Adapts a C# delegate to the image loader's Java progress-listener interface by forwarding each
 * callback's URI, view, current and total counts to it; a null delegate turns the callbacks into
 * no-ops.
 */
using Android.Graphics;
using Android.Views;
using AndroidTestApp.SharedData.Models;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Java.Lang;
using System;

namespace AndroidTestApp.Utils
{
    public class ImageLoadingProgressListener : Java.Lang.Object, IImageLoadingProgressListener
    {
        private Action<string, View, int, int> progressUpdate;
        public ImageLoadingProgressListener(Action<string, View, int, int> progressUpdate)
        {
            this.progressUpdate = progressUpdate;
        }
        void IImageLoadingProgressListener.OnProgressUpdate(string imageUri, View view, int current, int total)
        {
            progressUpdate?.Invoke(imageUri, view, current, total); 
        }
    }
}
