// Stand-in for Universal Image Loader's listener interfaces
// (com.nostra13.universalimageloader.core.listener): told on the UI thread how a load goes.
using Android.Graphics;
using Android.Views;
using Com.Nostra13.Universalimageloader.Core.Assist;

namespace Com.Nostra13.Universalimageloader.Core.Listener
{
    /// <summary>
    /// Told when a load starts, fails, completes or is cancelled; the view is null for LoadImage.
    /// </summary>
    public interface IImageLoadingListener
    {
        void OnLoadingStarted(string imageUri, View view);

        void OnLoadingFailed(string imageUri, View view, FailReason failReason);

        void OnLoadingComplete(string imageUri, View view, Bitmap loadedImage);

        void OnLoadingCancelled(string imageUri, View view);
    }

    /// <summary>
    /// Told how many bytes of the image have been saved to the disk cache so far.
    /// </summary>
    public interface IImageLoadingProgressListener
    {
        void OnProgressUpdate(string imageUri, View view, int current, int total);
    }
}
