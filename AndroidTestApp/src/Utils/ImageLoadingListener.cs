/*
 * Each explicit interface method passes its arguments unchanged to the matching delegate, which
 * only the constructor sets.
 */
using Android.Graphics;
using Android.Views;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Listener;
using System;

namespace AndroidTestApp.Utils
{
    /// <summary>
    /// Wraps four delegates as the loader's loading listener, so callers can pass lambdas for
    /// complete, started, failed and cancelled. A null delegate makes that event a no-op.
    /// </summary>
    public class ImageLoadingListener : Java.Lang.Object, IImageLoadingListener
    {
        /// <summary>
        /// Gets the loaded bitmap; DownloadImage uses this handler to drop the loader's decrypted
        /// disk-cache copy.
        /// </summary>
        private Action<string, View, Bitmap> loadingComplete;
        private Action<string, View> loadingStarted;
        private Action<string, View, FailReason> loadingFailed;
        private Action<string, View> loadingCancelled;

        /// <summary>
        /// The order here is complete, started, failed, cancelled, unlike the interface's order, so
        /// positional lambdas must follow it.
        /// </summary>
        public ImageLoadingListener(Action<string, View, Bitmap> loadingComplete, Action<string, View> loadingStarted, Action<string, View, FailReason> loadingFailed, Action<string, View> loadingCancelled)
        {
            this.loadingComplete = loadingComplete;
            this.loadingStarted = loadingStarted;
            this.loadingFailed = loadingFailed;
            this.loadingCancelled = loadingCancelled;
        }

        /// <summary>
        /// Explicit implementation hides these handlers from the class's public surface; only the
        /// loader reaches them through the interface.
        /// </summary>
        void IImageLoadingListener.OnLoadingStarted(string imageUri, View view)
        {
            loadingStarted?.Invoke(imageUri, view);
        }

        void IImageLoadingListener.OnLoadingFailed(string imageUri, View view, FailReason failReason)
        {
            loadingFailed?.Invoke(imageUri, view, failReason);
        }

        void IImageLoadingListener.OnLoadingComplete(string imageUri, View view, Bitmap loadedImage)
        {
            loadingComplete?.Invoke(imageUri, view, loadedImage);
        }

        /// <summary>
        /// This method invokes only the cancelled delegate, so the failed and complete handlers are
        /// not called from here.
        /// </summary>
        void IImageLoadingListener.OnLoadingCancelled(string imageUri, View view)
        {
            loadingCancelled?.Invoke(imageUri, view);
        }
    }
}
