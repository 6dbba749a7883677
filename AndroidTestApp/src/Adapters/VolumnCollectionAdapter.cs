/*
 * Binds volume titles to square RecyclerView tiles, each showing the title and a cover image
 * loaded through the app-wide image loader. SetHeight is expected before binding: it converts dp
 * sizes to pixels, and every tile is laid out as layoutHeight by layoutHeight. A tile's cover URL
 * is built from the first OWebCatalogueList entry whose VolumeName matches its title ignoring
 * case. Tapping a tile opens BaseFragmentActivity for that title, and long-pressing evicts the
 * cached cover and reloads it when online. Exceptions are reported to App Center Crashes instead
 * of being thrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.Content;
using Android.OS;

using Android.Views;
using Android.Widget;

using Android.Support.V7.Widget;
using Android.Util;


using AndroidTestApp.Utils;
using AndroidTestApp.Views;

using Microsoft.AppCenter.Crashes;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using Com.Nostra13.Universalimageloader.Core;
using Java.IO;
using Com.Nostra13.Universalimageloader.Core.Assist;

namespace AndroidTestApp.Adapters
{
    public class VolumnCollectionAdapter : RecyclerView.Adapter
    {
        public Context context;
        public DisplayImageOptions options = new DisplayImageOptions.Builder().ShowImageOnLoading(Resource.Drawable.PortImage).ShowImageForEmptyUri(Resource.Drawable.PortImage).ShowImageOnFail(Resource.Drawable.PortImage).CacheInMemory(true).CacheOnDisk(true).ConsiderExifParams(true).Build();
        private List<string> ArrayList;
        private List<OWebCatalogueList> ActualData;
        private int layoutHeight;
        private int layoutWidth;
        private RecyclerView recyclerView;
        public VolumnCollectionAdapter(Context _context, List<string> _arrayList, List<OWebCatalogueList> _ActualData, RecyclerView _recyclerView)
        {
            this.context = _context;
            this.ArrayList = _arrayList;
            this.ActualData = _ActualData;
            this.recyclerView = _recyclerView;
        }

        /// <summary>
        /// layoutWidth is set from noOfCol unless noOfCol is -1, in which case the previous width
        /// is kept. layoutHeight is always recomputed from viewHeight.
        /// </summary>
        public void SetHeight(int noOfCol, int viewHeight)
        {
            if (noOfCol != -1)
            {
                this.layoutWidth = GetLayoutHeightWidth(noOfCol);
            }
            this.layoutHeight = GetLayoutHeightWidth(viewHeight);
        }


        /// <summary>
        /// ApplyDimension with Dip multiplies by the display density, and the cast truncates. For
        /// example, 150 dp on a screen with density 2.625 gives 393.75, stored as 393.
        /// </summary>
        private int GetLayoutHeightWidth(int i)
        {
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)i, this.context.Resources.DisplayMetrics);
        }

        public override int ItemCount
        {
            get
            {
                return this.ArrayList.Count;
            }
        }

        /// <summary>
        /// Returns 0 for a non-null title and 1 for a null one. OnCreateViewHolder inflates the
        /// same vCollection_view layout whatever the type.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (ArrayList[position] != null)
            {
                return 0;
            }
            return 1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                {
                    // Every holder comes from OnCreateViewHolder as a VCollectionView, so this
                    // cast matches what the adapter creates.
                    VCollectionView view = (VCollectionView)holder;

                    // Width and height both use layoutHeight, which makes tiles square. Until
                    // SetHeight has run, layoutHeight is 0 and the params are 0 by 0.
                    RecyclerView.LayoutParams layoutParams = new RecyclerView.LayoutParams(layoutHeight, layoutHeight);
                    view.ItemView.LayoutParameters = layoutParams;

                    view.tvTitle.Text = ArrayList[position];
                    // When no catalogue entry matches, the null from FirstOrDefault makes the next
                    // line throw. The catch leaves coverImg empty, and that empty string is passed
                    // to DisplayImage.
                    string coverImg = string.Empty;
                    try
                    {
                         // Both sides are lowercased, so a title "Volume 1" matches a VolumeName
                         // of "VOLUME 1". The first match in list order wins.
                         coverImg = string.Format(GlobalVariable.VolCoverImageUrl, ActualData.Where(x => x.VolumeName.ToLower() == ArrayList[position].ToLower()).FirstOrDefault().CatalogueCoverImage);
                    }
                    catch (System.Exception)
                    {
                       
                    }

                    // On a bitmap, the first callback hides the spinner, removes the disk copy for
                    // the URL and clears its failed-image record. On a failure, the third callback
                    // hides the spinner and saves the URL as failed only for a
                    // FileNotFoundException cause. The second callback shows the spinner, and the
                    // fourth hides it and drops the disk copy.
                    MainApplication.imageLoader.DisplayImage(coverImg, view.ivCover, new AndroidTestApp.Utils.ImageLoadingListener((imageURL, view1, bitmap) =>
                    {
                        MainApplication.imageLoader.DiskCache.Remove(imageURL);
                        view.pbLoader.Visibility = ViewStates.Gone;
                        MainApplication.dataService.RemoveFailedImages(imageURL);
                    },
                    (imageURL, view1) =>
                    {
                        view.pbLoader.Visibility = ViewStates.Visible;
                    }, (imageURL, view1, failReason) =>
                    {
                        view.pbLoader.Visibility = ViewStates.Gone;
                        if (failReason.Cause is FileNotFoundException)
                        {
                            MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                        }
                    }, (imageURL, view1) =>
                    {
                        MainApplication.imageLoader.DiskCache.Remove(imageURL);
                        view.pbLoader.Visibility = ViewStates.Gone;
                    }));

                    // Recycled holders are bound again for other positions, so both handlers are
                    // added only while the view has no click listener. After the Click handler is
                    // added, later binds skip this block.
                    if (!view.ItemView.HasOnClickListeners)
                    {
                        view.ItemView.Click += (a, b) =>
                        {
                            try
                            {
                                // The position is resolved when the tap happens rather than
                                // captured at bind time, because the holder may since have been
                                // rebound to another title.
                                int i = recyclerView.GetChildPosition(view.mainView);
                                var v = new Intent(this.context, typeof(BaseFragmentActivity));
                                var bundle = new Bundle();
                                bundle.PutString("VolumnName", ArrayList[i]);
                                v.PutExtra("bundle", bundle);
                                v.PutExtra("EXTRA_FRAGMENT_SIGNUP", "VolumnDetailFragment");
                                this.context.StartActivity(v);
                            }
                            catch (System.Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };
                        view.ItemView.LongClick += (a, b) =>
                         {
                             try
                             {
                                 // Offline, the cached cover is left as is and only a toast is
                                 // shown.
                                 if (Utilities.IsInternetConnection(this.context))
                                 {
                                     // A failure reading the position here is outside the inner
                                     // try, so it reaches the outer catch and is reported.
                                     // Failures inside the reload below are swallowed.
                                     int ItemPosition = recyclerView.GetChildPosition(view.mainView);
                                     try
                                     {
                                         coverImg = string.Format(GlobalVariable.VolCoverImageUrl, ActualData.Where(x => x.VolumeName.ToLower() == ArrayList[ItemPosition].ToLower()).FirstOrDefault().CatalogueCoverImage);
                                         // Removes the disk entry keyed by the URL plus
                                         // "actualImage" and the URL's memory-cache entries. It
                                         // then resets the image to PortImage and shows the
                                         // spinner, so the following DisplayImage downloads the
                                         // cover again with the same four callbacks as the first
                                         // bind.
                                         MainApplication.imageLoader.DiskCache.Remove(coverImg + "actualImage");
                                         Com.Nostra13.Universalimageloader.Utils.MemoryCacheUtils.RemoveFromCache(coverImg, MainApplication.imageLoader.MemoryCache);

                                         view.ivCover.SetImageResource(Resource.Drawable.PortImage);
                                         view.pbLoader.Visibility = ViewStates.Visible;

                                         MainApplication.imageLoader.DisplayImage(coverImg, view.ivCover,
                                                    new AndroidTestApp.Utils.ImageLoadingListener((imageURL, view1, bitmap) =>
                                                    {
                                                        MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                        view.pbLoader.Visibility = ViewStates.Gone;
                                                        MainApplication.dataService.RemoveFailedImages(imageURL);
                                                    },
                                                     (imageURL, view1) =>
                                                     {
                                                         view.pbLoader.Visibility = ViewStates.Visible;
                                                     }, (imageURL, view1, failReason) =>
                                                     {
                                                         view.pbLoader.Visibility = ViewStates.Gone;
                                                         if (failReason.Cause is FileNotFoundException)
                                                         {
                                                             MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                                                         }
                                                     }, (imageURL, view1) =>
                                                     {
                                                         MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                         view.pbLoader.Visibility = ViewStates.Gone;
                                                     }
                                                    ));
                                     }
                                     catch (System.Exception)
                                     {

                                     }
                                 }
                                 else
                                 {
                                     Toast.MakeText(this.context, "No internet connection", ToastLength.Long).Show();
                                 }
                             }
                             catch (System.Exception ex)
                             {
                                 Crashes.TrackError(ex);
                             }
                         };
                    }
                }
            }
            catch (System.Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).
                Inflate(Resource.Layout.vCollection_view, parent, false);

            VCollectionView bay = new VCollectionView(view);

            return bay;
        }
    }

    /// <summary>
    /// Looks up a tile's title, subtitle, cover and spinner views once per inflation. The
    /// subtitle's visibility is left as the layout defines it.
    /// </summary>
    public class VCollectionView : RecyclerView.ViewHolder
    {
        public TextView tvSubTitle;
        public TextView tvTitle;
        public ImageView ivCover;
        public ProgressBar pbLoader;
        public View mainView;
        public VCollectionView(View view) : base(view)
        {
            this.mainView = view;
            this.tvTitle = (TextView)view.FindViewById(Resource.Id.tvTitle);
            this.tvSubTitle = (TextView)view.FindViewById(Resource.Id.tvSubTitle);
            this.ivCover = (ImageView)view.FindViewById(Resource.Id.ivVolumn);
            this.pbLoader = (ProgressBar)view.FindViewById(Resource.Id.pbLoader);
        }
    }
}
