/*
 * Shows the order's attached images in a RecyclerView, with each cell sized to a third of the
 * screen's width and height. A URI whose path contains a slash is shown directly. Any other path
 * is treated as an image name: it is put into the bulk image URL and fetched through the shared
 * Universal Image Loader. The row's progress bar and the data service's failed-image record are
 * updated from the loader's callbacks. The remove button drops the image from the list and, if
 * present, from the fragment's uploaded-image list.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using AndroidTestApp.Fragments;
using AndroidTestApp.SharedData;
using System;
using System.Collections.Generic;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Assist;
using AndroidTestApp.Utils;
using System.IO;
using AndroidTestApp.SharedData.Models;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Adapters
{
    public class ExOrderImageAdapter : RecyclerView.Adapter
    {
        readonly Context context;
        List<Android.Net.Uri> ImageList;
        readonly RecyclerView recyclerView;
        readonly AndroidTestApp.Fragments.ExOdFragment fragment;

        readonly int height;
        readonly int width;

        public ExOrderImageAdapter(ExOdFragment _fragment, Context _context, List<Android.Net.Uri> ImageList, RecyclerView _recyclerView)
        {
            fragment = _fragment;
            context = _context;
            this.ImageList = ImageList;
            recyclerView = _recyclerView;

            // The context must be an Activity, since the display metrics come from its window
            // manager. For example, a 1080 by 1920 pixel screen gives cells of 360 by 640.
            DisplayMetrics displaymetrics = new DisplayMetrics();
            ((Activity)_context).WindowManager.DefaultDisplay.GetMetrics(displaymetrics);

            width = displaymetrics.WidthPixels / 3;
            height = displaymetrics.HeightPixels / 3;
        }

        public override int ItemCount => ImageList.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                ExhImageItemHolder itemHolder = (ExhImageItemHolder)holder;

                // New layout parameters are set on every bind, so a recycled cell always gets the
                // computed size.
                RecyclerView.LayoutParams layoutParams = new RecyclerView.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                layoutParams.Height = height;
                layoutParams.Width = width;
                itemHolder.ItemView.LayoutParameters = layoutParams;

                Android.Net.Uri item = ImageList[position];

                if (item.Path.Contains("/"))
                {
                    itemHolder.imageView.SetImageURI(item);
                }
                else
                {
                    string imgUrl = string.Format(GlobalVariable.BulkImageUrl, item.Path);

                    // The loading drawable is shown while loading, for an empty URI and on
                    // failure. Results are cached in memory and on disk, and EXIF data is taken
                    // into account.
                    DisplayImageOptions options = new DisplayImageOptions.Builder()
                                    .ShowImageOnLoading(Resource.Drawable.loading)
                                    .ShowImageForEmptyUri(Resource.Drawable.loading)
                                    .ShowImageOnFail(Resource.Drawable.loading)
                                    .CacheInMemory(true)
                                    .CacheOnDisk(true)
                                    .ConsiderExifParams(true)
                                    .Build();

                    AndroidTestApp.MainApplication.imageLoader.DisplayImage(imgUrl, itemHolder.imageView, new ImageLoadingListener(
                       new Action<string, View, Android.Graphics.Bitmap>((imageURL, view1, bitmap) =>
                       {                                 
                           // In the action that receives the bitmap, the URL's disk cache entry is
                           // removed and the URL is cleared from the failed-image record.
                           AndroidTestApp.MainApplication.imageLoader.DiskCache.Remove(imageURL);
                           itemHolder.progressBar.Visibility = ViewStates.Gone;                           

                           AndroidTestApp.MainApplication.dataService.RemoveFailedImages(imageURL);
                       }),
                       new Action<string, View>((imageURL, view1) =>
                       {
                           // This two-argument action shows the progress bar.
                           itemHolder.progressBar.Visibility = ViewStates.Visible;
                       }),
                       new Action<string, View, FailReason>((imageURL, view1, failReason) =>
                       {
                           itemHolder.progressBar.Visibility = ViewStates.Gone;

                           // Only a missing file is recorded as a failed image. Other failure
                           // causes just hide the progress bar.
                           if (failReason.Cause is Java.IO.FileNotFoundException)
                           {
                               AndroidTestApp.MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                           }
                       }),
                       new Action<string, View>((imageURL, view1) =>
                       {
                           // The other two-argument action removes the disk cache entry and hides
                           // the progress bar.
                           AndroidTestApp.MainApplication.imageLoader.DiskCache.Remove(imageURL);
                           itemHolder.progressBar.Visibility = ViewStates.Gone;                           
                       })));
                }

                // The click handler is attached once per holder. When clicked, it looks up the
                // row's current position and ignores a view that is no longer attached.
                if (!itemHolder.ivRemove.HasOnClickListeners)
                {
                    itemHolder.ivRemove.Click += delegate
                    {
                        int pos = recyclerView.GetChildPosition(itemHolder.mainView);

                        if (pos < 0)
                            return;

                        // The URI's path is the key used in the fragment's uploaded-image list.
                        if (fragment.UploadedImageList.Contains(ImageList[pos].Path))
                        {                            
                            fragment.UploadedImageList.Remove(ImageList[pos].Path);
                        }

                        ImageList.RemoveAt(pos);                        
                        NotifyItemRemoved(pos);
                        NotifyItemRangeChanged(position, ImageList.Count);
                    };
                }
            }
            catch (Exception exc)
            {
                Crashes.TrackError(exc);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.orders_image_view_item_row, parent, false);
            return new ExhImageItemHolder(view);
        }
    }

    /// <summary>
    /// Holds one image cell's views. mainView is the cell root, used for position lookups.
    /// </summary>
    public class ExhImageItemHolder : RecyclerView.ViewHolder
    {
        public View mainView;
        public ImageView imageView;
        public ImageView ivRemove;
        public ProgressBar progressBar;

        public ExhImageItemHolder(View view) : base(view)
        {
            mainView = view;
            imageView = view.FindViewById<ImageView>(Resource.Id.imgExhDetails);
            ivRemove = view.FindViewById<ImageView>(Resource.Id.ivRemove);
            progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
        }
    }
}
