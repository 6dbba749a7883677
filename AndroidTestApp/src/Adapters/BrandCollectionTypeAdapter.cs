/*
 * A RecyclerView adapter that shows a list of brand collections as square tiles, each with a title
 * and a cover image loaded through the shared image loader. The caller passes in the list, the
 * RecyclerView that hosts it and a catalog ID, and calls SetHeight before binding so that tiles
 * get a size. Tapping a tile stores the selected IDs in Utilities statics and opens
 * BaseFragmentActivity. A long press, when online, clears the cached cover and loads it again.
 * Image load results update the failed-images records kept by dataService.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Com.Nostra13.Universalimageloader.Utils;
using Java.IO;
using System;
using System.Collections.Generic;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Utils;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Adapters
{
    public class BrandCollectionTypeAdapter : RecyclerView.Adapter
    {
        public Context context;
        public List<OBrandCollectionTypeList> aBrandCollTypes;
        /// <summary>
        /// Used at tap time to turn the tapped view back into its current adapter position.
        /// Handlers are attached only once per holder, so a position captured at bind time would go
        /// stale after the holder is reused.
        /// </summary>
        RecyclerView recyclerView;
        /// <summary>
        /// Pixel sizes converted from dp by SetHeight. Only layoutHeight is read when binding, and
        /// it sets both sides of each tile.
        /// </summary>
        private int layoutHeight;
        private int layoutWidth;
        /// <summary>
        /// Copied into Utilities.SelectedCatalogID when a tile is tapped.
        /// </summary>
        private int SelectedCatalogID;

        /// <summary>
        /// Configures placeholders for loading, empty-URI and failed states, enables memory and
        /// disk caching, and applies EXIF orientation.
        /// </summary>
        public DisplayImageOptions options =
            new DisplayImageOptions.Builder().ShowImageOnLoading(Resource.Drawable.brand_coll_default)
                .ShowImageForEmptyUri(Resource.Drawable.brand_coll_default)
                .ShowImageOnFail(Resource.Drawable.brand_coll_default).CacheInMemory(true).CacheOnDisk(true)
                .ConsiderExifParams(true).Build();

        public BrandCollectionTypeAdapter(Context paramContext, List<OBrandCollectionTypeList> paramArrayList, RecyclerView _recyclerView, int SelectedCatalogID)
        {
            this.context = paramContext;
            this.aBrandCollTypes = paramArrayList;
            this.recyclerView = _recyclerView;
            this.SelectedCatalogID = SelectedCatalogID;
        }

        /// <summary>
        /// Both arguments are in dp. Passing -1 for noOfCol leaves layoutWidth unchanged. If this
        /// is never called, layoutHeight stays 0 and every tile gets a 0 by 0 size.
        /// </summary>
        public void SetHeight(int noOfCol, int viewHeight)
        {
            if (noOfCol != -1)
            {
                layoutWidth = GetLayoutHeightWidth(noOfCol);
            }

            layoutHeight = GetLayoutHeightWidth(viewHeight);
        }

        int GetLayoutHeightWidth(int i)
        {
            // Multiplies by the screen density and truncates the result. For example, 101 dp at
            // density 1.5 gives 151.5, which becomes 151 px.
            return (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, i, context.Resources.DisplayMetrics);
        }

        public override int ItemCount
        {
            get { return aBrandCollTypes.Count; }
        }

        /// <summary>
        /// Returns 1 for a null entry and 0 otherwise, but OnCreateViewHolder ignores viewType. A
        /// null entry makes the Name read below throw, and the outer catch reports that exception.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (aBrandCollTypes[position] != null)
                return 0;
            return 1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // OnCreateViewHolder only creates CollectionView instances, so this cast yields
                // one here.
                var vi = holder as CollectionView;
                // Both width and height use layoutHeight, which makes every tile square.
                RecyclerView.LayoutParams lp = new RecyclerView.LayoutParams(layoutHeight, layoutHeight);
                vi.ItemView.LayoutParameters = lp;
                var ofeedment = aBrandCollTypes[position];
                vi.tvTitle.Text = ofeedment.Name;

                if (ofeedment.ImageName != null)
                {
                    // ImageName is inserted into the configured URL format string.
                    var coverImageURL = string.Format(GlobalVariable.BrandCoverImageUrl, ofeedment.ImageName);
                    // When the load succeeds, the callback that receives the bitmap removes the
                    // URL from the disk cache, hides the spinner and clears any failed-image
                    // record. The start callback shows the spinner. The fail callback hides the
                    // spinner and records the URL only when the cause is FileNotFoundException;
                    // other errors are not recorded. The last callback removes the disk entry and
                    // hides the spinner.
                    MainApplication.imageLoader.DisplayImage(coverImageURL, vi.ivCover,
                        new ImageLoadingListener((imageURL, view1, bitmap) =>
                        {
                            MainApplication.imageLoader.DiskCache.Remove(imageURL);
                            vi.pbLoader.Visibility = ViewStates.Gone;
                            MainApplication.dataService.RemoveFailedImages(imageURL);
                        }, (imageURL, view1) => { vi.pbLoader.Visibility = ViewStates.Visible; },
                            (imageURL, view1, failReason) =>
                            {
                                vi.pbLoader.Visibility = ViewStates.Gone;
                                if (failReason.Cause is FileNotFoundException)
                                {
                                    MainApplication.dataService.SaveFailedImages(new FailedImages()
                                    {
                                        ImageName = imageURL
                                    });
                                }
                            }, (imageURL, view1) =>
                            {
                                MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                vi.pbLoader.Visibility = ViewStates.Gone;
                            }));
                }

                // RecyclerView rebinds reused holders. Without this guard, every rebind would add
                // another pair of handlers, and a single tap would open several activities.
                if (!vi.ItemView.HasOnClickListeners)
                {
                    vi.ItemView.Click += (a, b) =>
                    {
                        try
                        {
                            // If the view is detached, this returns -1. The list lookup then
                            // throws, and the catch below reports it.
                            int index = recyclerView.GetChildPosition(vi.mainView);
                            var ebrand = aBrandCollTypes[index];
                            Intent intent = new Intent(context, typeof(Views.BaseFragmentActivity));
                            // The selection reaches the next screen through static fields. The
                            // bundle is empty, and the string extra names the fragment to show.
                            Utilities.SelectedBrandCollectionID = ebrand.ID;
                            Utilities.SelectedCatalogID = SelectedCatalogID;

                            Android.OS.Bundle bundle = new Android.OS.Bundle();
                            intent.PutExtra("bundle", bundle);
                            intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "AllOCategoryTypeFragment");
                            context.StartActivity(intent);
                        }
                        catch (System.Exception e)
                        {
                            Crashes.TrackError(e);
                        }
                    };

                    vi.ItemView.LongClick += delegate(object a, View.LongClickEventArgs b)
                    {
                        // When offline, the cached image is left as it is and only a toast is
                        // shown.
                        if (Utilities.IsInternetConnection(context))
                        {
                            try
                            {
                                int index = recyclerView.GetChildPosition(vi.mainView);
                                var ebrand = aBrandCollTypes[index];
                                string coverImageURL = string.Format(GlobalVariable.BrandCoverImageUrl, ebrand.ImageName);
                                // The disk entry is removed under the URL with the "actualImage"
                                // suffix, while the memory entry is removed under the plain URL.
                                // The tile is then reset to the placeholder with the spinner
                                // visible, so the reload cannot be served from the memory cache.
                                MainApplication.imageLoader.DiskCache.Remove(coverImageURL + "actualImage");
                                MemoryCacheUtils.RemoveFromCache(coverImageURL, MainApplication.imageLoader.MemoryCache);
                                vi.ivCover.SetImageResource(Resource.Drawable.brand_coll_default);
                                vi.pbLoader.Visibility = ViewStates.Visible;
                                MainApplication.imageLoader.DisplayImage(coverImageURL, vi.ivCover,
                                    new ImageLoadingListener((imageURL, view1, bitmap) =>
                                    {
                                        // Unlike the bind-time handler, this one discards its
                                        // exceptions without reporting them.
                                        try
                                        {
                                            MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                            vi.pbLoader.Visibility = ViewStates.Gone;
                                            MainApplication.dataService.RemoveFailedImages(imageURL);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }, (imageURL, view1) => { vi.pbLoader.Visibility = ViewStates.Visible; },
                                        (imageURL, view1, failReason) =>
                                        {
                                            vi.pbLoader.Visibility = ViewStates.Gone;
                                            if (failReason.Cause is FileNotFoundException)
                                            {
                                                MainApplication.dataService.SaveFailedImages(new FailedImages()
                                                {
                                                    ImageName = imageURL
                                                });
                                            }
                                        }, (imageURL, view1) =>
                                        {
                                            MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                            vi.pbLoader.Visibility = ViewStates.Gone;
                                        }));
                            }
                            catch (System.Exception e)
                            {
                                Crashes.TrackError(e);
                            }
                        }
                        else
                        {
                            Toast.MakeText(context, "No internet connection", ToastLength.Long).Show();
                        }
                    };
                }
            }
            catch (System.Exception e)
            {
                // Any failure while binding is reported to App Center, and the tile may be left
                // partly bound.
                Crashes.TrackError(e);
            }
        }

        /// <summary>
        /// Every view type inflates the same layout and gets the same holder.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.LayoutCollectionsView, parent, false);
            return new CollectionView(itemView);
        }
    }

    /// <summary>
    /// Looks up the tile's child views once, when the holder is created, so binding can reuse those
    /// references.
    /// </summary>
    public class CollectionView : RecyclerView.ViewHolder
    {
        public ImageView ivCover;
        public TextView tvTitle, tvSubTitle;
        public ProgressBar pbLoader;
        public View mainView;

        public CollectionView(View view) : base(view)
        {
            // This is the same view as ItemView, and the click handlers use it to find the tile's
            // position.
            mainView = view;
            tvTitle = view.FindViewById<TextView>(Resource.Id.tvRecomandtitle);
            tvSubTitle = view.FindViewById<TextView>(Resource.Id.tvRecomandSubTitle);
            ivCover = view.FindViewById<ImageView>(Resource.Id.ivcover);
            pbLoader = view.FindViewById<ProgressBar>(Resource.Id.download_progress);
        }
    }
}
