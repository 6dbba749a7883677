// Stand-in for the subsampling-scale-image-view library (com.davemorrissey.labs.subscaleview): a
// zoomable image view and the image sources it shows. It records the source it was given; nothing
// is drawn.
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Com.Davemorrissey.Labs.Subscaleview
{
    public class SubsamplingScaleImageView : View
    {
        public SubsamplingScaleImageView(Context context) : base(context)
        {
        }

        public SubsamplingScaleImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// The image shown, or null.
        /// </summary>
        internal ImageSource Source { get; private set; }

        public void SetImage(ImageSource imageSource)
        {
            if (imageSource == null)
                throw new System.ArgumentNullException("imageSource");
            Source = imageSource;
        }
    }

    /// <summary>
    /// An image to show: a bitmap already loaded, or the URI of an image file.
    /// </summary>
    public sealed class ImageSource : Java.Lang.Object
    {
        ImageSource(Bitmap bitmap, Android.Net.Uri uri)
        {
            Bitmap = bitmap;
            Uri = uri;
        }

        internal Bitmap Bitmap { get; private set; }

        internal Android.Net.Uri Uri { get; private set; }

        /// <summary>
        /// A bitmap the caller keeps (the view does not recycle it).
        /// </summary>
        public static ImageSource CachedBitmap(Bitmap bitmap)
        {
            if (bitmap == null)
                throw new System.ArgumentNullException("bitmap");
            return new ImageSource(bitmap, null);
        }

        public static ImageSource InvokeUri(Android.Net.Uri uri)
        {
            if (uri == null)
                throw new System.ArgumentNullException("uri");
            return new ImageSource(null, uri);
        }
    }

    /// <summary>
    /// The scale and orientation of a SubsamplingScaleImageView, to restore it later.
    /// </summary>
    public class ImageViewState : Java.Lang.Object
    {
        public ImageViewState(float scale, int orientation)
        {
            Scale = scale;
            Orientation = orientation;
        }

        public float Scale { get; private set; }

        public int Orientation { get; private set; }
    }
}
