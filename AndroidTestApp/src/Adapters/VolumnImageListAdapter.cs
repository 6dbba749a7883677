/*
 * Fills a RecyclerView with catalogue images, one numbered card for each entry of the list passed
 * to the constructor. Binding builds each image URL by formatting GlobalVariable.VolumeImageUrl
 * with the entry's FileActualName and hands it to the shared MainApplication.imageLoader. The
 * loader's callbacks toggle the card's progress bar, drop the disk-cached copy, and record or
 * clear FileNotFoundException failures through MainApplication.dataService. A tap clears cached
 * copies and reloads the image when the device is online, and a long press passes the URL to the
 * owning VolumnDetailFragment. View type 1 yields a loader row instead of an image card.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidTestApp.FastScroll;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Utils;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Java.IO;
using Microsoft.AppCenter.Crashes;
using Com.Nostra13.Universalimageloader.Utils;
using AndroidTestApp.Fragments;

namespace AndroidTestApp.Adapters
{
    public class VolumnImageListAdapter : BaseRecyclerAdapter
    {

        Activity context;
        /// <summary>
        /// Held by reference, so ItemCount and binding see any change the caller makes to the same
        /// list.
        /// </summary>
        List<OWebCatalogueList> CatalogImages;
      
        int layoutHeight;
        int layoutWidth;
        VolumnDetailFragment fragment;

        Android.Support.V7.Widget.RecyclerView recyclerView;

       /// <summary>
       /// Uses the same placeholder drawable while loading, for an empty URI and on failure, caches
       /// in memory and on disk, and honours EXIF orientation.
       /// </summary>
       public DisplayImageOptions options = new DisplayImageOptions.Builder()
            .ShowImageOnLoading(Resource.Drawable.default_jewellary) 
            .ShowImageForEmptyUri(Resource.Drawable.default_jewellary) 
            .ShowImageOnFail(Resource.Drawable.default_jewellary)
            .CacheInMemory(true) 
            .CacheOnDisk(true) 
            .ConsiderExifParams(true)
            .Build();

        public VolumnImageListAdapter(VolumnDetailFragment _fragment, Activity _context, List<OWebCatalogueList> _arrayList, RecyclerView _recyclerView)
        {
            this.context = _context;
            this.CatalogImages = _arrayList;
            
            this.fragment = _fragment;
            this.recyclerView = _recyclerView;

            // The layout manager is cast to LinearLayoutManager, so a RecyclerView with any other
            // kind of layout manager throws InvalidCastException here.
            if (_recyclerView != null)
            {
               
                _recyclerView.AddOnScrollListener(new ScrollListener(this, (LinearLayoutManager)_recyclerView.GetLayoutManager()));
            }
        }

        public override int ItemCount
        {
            get
            {
                return CatalogImages.Count;
            }
        }

        /// <summary>
        /// Keeps the adapter and layout manager but passes each scroll event straight to the base
        /// class.
        /// </summary>
        private class ScrollListener : RecyclerView.OnScrollListener
        {
            LinearLayoutManager gridLayout;
            VolumnImageListAdapter productListAdapter;

            public ScrollListener(VolumnImageListAdapter _productListAdapter, LinearLayoutManager _gridLayoutManager)
            {
                productListAdapter = _productListAdapter;
                gridLayout = _gridLayoutManager;
            }

            public override void OnScrolled(RecyclerView recyclerView, int i, int i2)
            {
                base.OnScrolled(recyclerView, i, i2);
            }
        }

        /// <summary>
        /// Converts a dp value to pixels with the activity's display metrics and truncates the
        /// result; for example, 48 dp at density 1.5 gives 72 px.
        /// </summary>
        private int GetLayoutHeightWidth(int i)
        {
            int px = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, i, context.Resources.DisplayMetrics);
            return px;
        }

        /// <summary>
        /// Every exception from binding is caught and reported to App Center Crashes instead of
        /// reaching the RecyclerView.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                if (holder is VolumnImageViewHolder)
                {
                    VolumnImageViewHolder viewHolder = (VolumnImageViewHolder)holder;
                    var list = CatalogImages[position];                  

                    // Positions are 0-based, so position 0 reads #1.
                    viewHolder.tvSrNo.Text = "#" + (position + 1).ToString();

                    var coverImg = string.Empty;
                    // If FileActualName is null or empty, or the format call throws, coverImg
                    // stays empty and the loader is still called with it.
                    try
                    {
                        if (!string.IsNullOrEmpty(list.FileActualName))
                            coverImg = string.Format(GlobalVariable.VolumeImageUrl, list.FileActualName); ;
                    }
                    catch (System.Exception) {  }

                    // Runs on every bind, so a recycled holder starts a fresh load into the same
                    // ImageView for its new entry.
                    MainApplication.imageLoader.DisplayImage(coverImg, viewHolder.imgJewel, new ImageLoadingListener(
                      delegate (string imageURL, View view, Android.Graphics.Bitmap bitmap)
                      { // onComplete
                          // Removing the disk entry after a successful display keeps a later load
                          // of this URL from coming from the disk cache, and the URL's
                          // failed-image record is cleared because it has now loaded.
                          MainApplication.imageLoader.DiskCache.Remove(imageURL);
                          viewHolder.progressBar.Visibility = ViewStates.Gone;
                          MainApplication.dataService.RemoveFailedImages(imageURL);
                      },
                      delegate (string imageURL, View view)
                      { // onStarted
                          viewHolder.progressBar.Visibility = ViewStates.Visible;
                      },
                      delegate (string imageURL, View view, FailReason failReason)
                      { // onFailed
                          viewHolder.progressBar.Visibility = ViewStates.Gone;
                          // Only a missing file is recorded as failed; any other cause just hides
                          // the progress bar.
                          if (failReason.Cause is FileNotFoundException)
                          {
                              MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                          }
                      },
                      delegate (string imageURL, View view)
                      { // onCancelled
                          // A cancelled load also drops the URL's disk entry and hides the
                          // progress bar.
                          MainApplication.imageLoader.DiskCache.Remove(imageURL);
                          viewHolder.progressBar.Visibility = ViewStates.Gone;
                      }));


                    // Holders are recycled, so handlers attach only on a holder's first bind
                    // instead of stacking one more per bind, which is why each handler looks up
                    // the current row itself.
                    if (!viewHolder.imgJewel.HasOnClickListeners)
                    {
                        viewHolder.imgJewel.Click += (a, b) =>
                        {
                            try
                            {
                                // When offline, a tap only shows a toast and leaves the current
                                // image in place.
                                if (AndroidTestApp.Utils.Utilities.IsInternetConnection(context))
                                {
                                    try
                                    {
                                        // If the row view is not attached, GetChildPosition can
                                        // return -1, so the index throws and this inner catch
                                        // swallows the error without reporting it.
                                        int pps = recyclerView.GetChildPosition(viewHolder.mainView);
                                        var items = CatalogImages[pps];
                                        coverImg = string.Empty;
                                        if (!string.IsNullOrEmpty(items.FileActualName))
                                            coverImg = string.Format(GlobalVariable.VolumeImageUrl, items.FileActualName);

                                        // The disk key carries an "actualImage" suffix, while the
                                        // memory cache is cleared for the bare URL at every cached
                                        // size, so the reload cannot be served from memory.
                                        MainApplication.imageLoader.DiskCache.Remove(coverImg + "actualImage");
                                        MemoryCacheUtils.RemoveFromCache(coverImg, MainApplication.imageLoader.MemoryCache);

                                        // The placeholder and the visible progress bar stay until
                                        // the new load completes, fails or is cancelled.
                                        viewHolder.imgJewel.SetImageResource(Resource.Drawable.default_jewellary);
                                        viewHolder.progressBar.Visibility = ViewStates.Visible;
                                        // Uses the same callbacks as the bind-time load, so each
                                        // outcome updates the cache and failed-image records the
                                        // same way.
                                        MainApplication.imageLoader.DisplayImage(coverImg, viewHolder.imgJewel, new ImageLoadingListener(
                                          delegate (string imageURL, View view, Android.Graphics.Bitmap bitmap)
                                          { // onComplete
                                              MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                              viewHolder.progressBar.Visibility = ViewStates.Gone;
                                              MainApplication.dataService.RemoveFailedImages(imageURL);
                                          },
                                          delegate (string imageURL, View view)
                                          { // onStarted
                                              viewHolder.progressBar.Visibility = ViewStates.Visible;
                                          },
                                          delegate (string imageURL, View view, FailReason failReason)
                                          { // onFailed
                                              viewHolder.progressBar.Visibility = ViewStates.Gone;
                                              if (failReason.Cause is FileNotFoundException)
                                              {
                                                  MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                                              }
                                          },
                                          delegate (string imageURL, View view)
                                          { // onCancelled
                                              MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                              viewHolder.progressBar.Visibility = ViewStates.Gone;
                                          }));
                                    }
                                    catch (System.Exception) { }

                                }
                                else
                                {
                                    Toast.MakeText(context, "No internet connection", ToastLength.Long).Show();
                                }
                            }
                            catch (System.Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };

                        viewHolder.imgJewel.LongClick += (a, b) =>
                        {
                            try
                            {
                                // The position is looked up at press time because the holder
                                // may now show a different row than when the handler was
                                // attached.
                                int pps = recyclerView.GetChildPosition(viewHolder.mainView);
                                var items = CatalogImages[pps];
                                var largeImg = string.Empty;
                                if (!string.IsNullOrEmpty(items.FileActualName))
                                    largeImg = string.Format(GlobalVariable.VolumeImageUrl, items.FileActualName);
                                // The fragment receives an empty string when the entry has no
                                // FileActualName.
                                fragment.LoadLargeImage(largeImg);
                            }
                            catch (System.Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };
                    }

                   
                }
                else if (holder is ProductLoaderViewHolder)
                {
                    ProductLoaderViewHolder productLoaderViewHolder = (ProductLoaderViewHolder)holder;
                    productLoaderViewHolder.progressBar.Indeterminate = true;
                    // The WrapContent arguments are overwritten at once by the adapter's
                    // layoutHeight and layoutWidth fields.
                    var layoutParams = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    layoutParams.Height = layoutHeight;
                    layoutParams.Width = layoutWidth;
                    productLoaderViewHolder.ItemView.LayoutParameters = layoutParams;
                }

            }
            catch (System.Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Finds the row's views once at creation; mainView is the row root used to find the
        /// holder's current position when it is clicked.
        /// </summary>
        private class VolumnImageViewHolder : RecyclerView.ViewHolder
        {
            public ProgressBar progressBar;
            public ImageView imgJewel;
            public TextView tvSrNo;            
            public CardView parentCard;
            public View mainView;

            public VolumnImageViewHolder(View view)
                    : base(view)
            {
                mainView = view;
                parentCard = (CardView)view.FindViewById(Resource.Id.cardView);
                imgJewel = (ImageView)view.FindViewById(Resource.Id.imgJewel);
                tvSrNo = (TextView)view.FindViewById(Resource.Id.tvSrNo);               
                progressBar = (ProgressBar)view.FindViewById(Resource.Id.progressBar);
            }
        }

        private class ProductLoaderViewHolder : RecyclerView.ViewHolder
        {
            public ProgressBar progressBar;

            public ProductLoaderViewHolder(View view)
                    : base(view)
            {
                progressBar = (ProgressBar)view.FindViewById(Resource.Id.progressBar);
            }
        }

        /// <summary>
        /// Type 1 builds a loader row, type 0 builds an image card and any other type returns null;
        /// both layouts inflate without attaching to parent, because RecyclerView attaches them
        /// itself.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType)
            {
                case 1:
                    return new ProductLoaderViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.loader_layout, parent, false));
                case 0:
                    return new VolumnImageViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.VolumeImageLayout, parent, false));
            }
            return null;
        }

        public override string GetTextToShowInBubble(int pos)
        {
            // Counts from 1 to match the #n card labels, so position 4 shows 5.
            return (pos + 1).ToString();
        }

        public override void ShowHideBubble(TextView bubble)
        {           
            // Sets the bubble visible on every call, whatever its current state.
            bubble.Visibility = ViewStates.Visible;
        }

    }

}
