/*
 * Binds a list of ornament category type entries to a RecyclerView. A null entry becomes a loading
 * row with a spinner. Any other entry becomes a card showing a title, a subtitle and a cover image
 * fetched through the shared image loader. Card size comes from the width last passed to SetHeight
 * and is zero until that call. Tapping a card opens BaseFragmentActivity with the selected
 * category type id. A long press clears the cached cover and reloads it when online. Image load
 * results update the data service's failed-image records.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using AndroidTestApp.SharedData;
using AndroidTestApp.Utils;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Models;
using static Android.Widget.Toast;
using Android.Accounts;
using Com.Nostra13.Universalimageloader.Core;
using Android.Graphics.Drawables;
using AndroidTestApp.Views;
using Android.Support.V4.Graphics.Drawable;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Com.Nostra13.Universalimageloader.Cache.Disc.Impl;
using Com.Nostra13.Universalimageloader.Utils;
using AndroidTestApp.Fragments;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Adapters
{
    public class OCategoryTypeAdapter : RecyclerView.Adapter
    {
        public Context context;
        /// <summary>
        /// Source list. A null entry marks a loading row, which is view type 1.
        /// </summary>
        public List<OOrnamentCategoryTypeList> arrayList;
        public AllOCategoryTypeFragment allOCategoryTypeFragment;
        private OCatalogueCollectionTypeList parentData;
        private RecyclerView recyclerView;
        /// <summary>
        /// Set only by SetHeight, together with layoutWidth.
        /// </summary>
        private int layoutHeight;
        private int layoutWidth;
        public int k = 1;
        public int j;
        public int l;
        public int m;
        public int n = 1;
        public int o = -1;
        /// <summary>
        /// Shared image options. The same placeholder drawable is shown while loading, for an empty
        /// URI and on failure. Images are cached in memory and on disk, and EXIF orientation is
        /// applied.
        /// </summary>
        public DisplayImageOptions options = new DisplayImageOptions.Builder().ShowImageOnLoading(Resource.Drawable.bg_default_square).ShowImageForEmptyUri(Resource.Drawable.bg_default_square).ShowImageOnFail(Resource.Drawable.bg_default_square).CacheInMemory(true).CacheOnDisk(true).ConsiderExifParams(true).Build();

        /// <summary>
        /// Chooses the card layout: true inflates catalog_category_square_1, false inflates
        /// catalog_category_square.
        /// </summary>
        public bool constructorValue = true;

        public OCategoryTypeAdapter(Context _context, List<OOrnamentCategoryTypeList> _arrayList, AllOCategoryTypeFragment _allOCategoryTypeFragment, OCatalogueCollectionTypeList _parentData, RecyclerView _recyclerView, bool _value)
        {
            this.context = _context;
            this.arrayList = _arrayList;
            this.allOCategoryTypeFragment = _allOCategoryTypeFragment;
            this.constructorValue = _value;
            this.parentData = _parentData;
            this.recyclerView = _recyclerView;
        }

        /// <summary>
        /// The count includes null placeholder entries, so loading rows take positions like real
        /// items.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                return this.arrayList.Count;
            }
        }

        /// <summary>
        /// Returns 0 for a real entry and 1 for a null one. OnCreateViewHolder maps these to
        /// CategoryTypeHolder and CategoryType2Holder.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (this.arrayList[position] != null)
                return 0;
            return 1;
        }

        /// <summary>
        /// Any exception while binding is reported to App Center Crashes and does not propagate, so
        /// the row is left partly bound.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                if (holder is CategoryTypeHolder categoryType)
                {
                    // Every card gets the size set by SetHeight. For example, a width of 300 gives
                    // a 300 by 340 cell.
                    RecyclerView.LayoutParams layoutParams = new RecyclerView.LayoutParams(layoutWidth, layoutHeight);
                    categoryType.ItemView.LayoutParameters = layoutParams;
                    categoryType.tvTitle.Text = arrayList[position].Name;
                    categoryType.tvSubTitle.Text = arrayList[position].CatalogueCategoryTypeName;

                    // A null or empty image name hides the cover view and skips loading entirely.
                    if (!string.IsNullOrEmpty(arrayList[position].ImageName))
                    {
                        // CatCoverImageUrl is a format string, and the image name is inserted at
                        // {0}.
                        var coverImageUrl = string.Format(GlobalVariable.CatCoverImageUrl, arrayList[position].ImageName);

                        // The listener takes four callbacks in this order: one receiving the
                        // bitmap, one with only URL and view, one receiving a FailReason, and a
                        // last one with only URL and view.
                        MainApplication.imageLoader.DisplayImage(coverImageUrl, categoryType.ivCover, new ImageLoadingListener((string imageURL, View view1, Android.Graphics.Bitmap bitmap) =>
                        {
                            // When the bitmap arrives, the URL's disk-cache entry is dropped, the
                            // spinner is hidden and the URL is cleared from the failed-image
                            // records.
                            MainApplication.imageLoader.DiskCache.Remove(imageURL);
                            categoryType.pbLoader.Visibility = ViewStates.Gone;
                            MainApplication.dataService.RemoveFailedImages(imageURL);

                        }, (string imageURL, View view1) =>
                        {
                            // The second callback shows the spinner while the load is in progress.
                            categoryType.pbLoader.Visibility = ViewStates.Visible;
                        }, (string imageURL, View view1, FailReason failReason) =>
                        {
                            categoryType.pbLoader.Visibility = ViewStates.Gone;
                            // The URL is recorded as failed only when the cause is a missing file.
                            // Other failures just hide the spinner.
                            if (failReason.Cause is Java.IO.FileNotFoundException)
                            {
                                MainApplication.dataService.SaveFailedImages(new FailedImages() { ImageName = imageURL });
                            }
                        }, (string imageURL, View view1) =>
                        {
                            // The last callback drops the disk-cache entry and hides the spinner,
                            // the same as success but without touching the failed-image records.
                            MainApplication.imageLoader.DiskCache.Remove(imageURL);
                            categoryType.pbLoader.Visibility = ViewStates.Gone;
                        }));

                        categoryType.ivCover.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        categoryType.ivCover.Visibility = ViewStates.Gone;
                    }

                    // Holders are recycled, so handlers are attached only the first time an item
                    // view is bound. This keeps rebinding from stacking duplicate handlers.
                    // Because a handler outlives that first bind, it must not capture position.
                    if (!categoryType.ItemView.HasOnClickListeners)
                    {
                        categoryType.ItemView.Click += delegate
                        {
                            try
                            {
                                // Resolves the adapter position at click time. A recycled view
                                // therefore acts on the item it currently shows, not the one it
                                // was first bound to.
                                int childPosition = recyclerView.GetChildPosition(categoryType.mainView);

                                Intent intent = new Intent(context, typeof(BaseFragmentActivity));
                                // The selection is kept in the static Utilities field as well as
                                // in the bundle. The bundle also carries the brand collection id
                                // already held in Utilities.
                                Utilities.SelectedCategoryTypeID = arrayList[childPosition].OrnamentCategoryTypeID;
                                Bundle _bundle = new Bundle();
                                _bundle.PutInt("OCategoryTypeID", Utilities.SelectedCategoryTypeID);
                                _bundle.PutInt("BrandCollectionTypeID", Utilities.SelectedBrandCollectionID);
                                intent.PutExtra("bundle", _bundle);
                                // The fragment name CatalogDetailFragment is passed under the
                                // EXTRA_FRAGMENT_SIGNUP key, for the started activity to read.
                                intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "CatalogDetailFragment");
                                context.StartActivity(intent);
                            }
                            catch (Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };

                        categoryType.ItemView.LongClick += delegate
                        {
                            try
                            {
                                // Reloading needs connectivity. Offline, only a toast is shown and
                                // no cache entry is cleared.
                                if (Utilities.IsInternetConnection(context))
                                {
                                    int childPosition = recyclerView.GetChildPosition(categoryType.mainView);
                                    var coverImageUrl = string.Format(GlobalVariable.CatCoverImageUrl, arrayList[childPosition].ImageName);

                                    // The disk entry is removed under the URL with "actualImage"
                                    // appended, while the memory entry is removed under the plain
                                    // URL. The placeholder and spinner are then shown before the
                                    // fresh load starts.
                                    MainApplication.imageLoader.DiskCache.Remove(coverImageUrl + "actualImage");
                                    MemoryCacheUtils.RemoveFromCache(coverImageUrl, MainApplication.imageLoader.MemoryCache);
                                    categoryType.ivCover.SetImageResource(Resource.Drawable.bg_default_square);
                                    categoryType.pbLoader.Visibility = ViewStates.Visible;
                                    // The callbacks mirror those used when binding, with the same
                                    // spinner and failed-image record handling.
                                    MainApplication.imageLoader.DisplayImage(coverImageUrl, categoryType.ivCover, new ImageLoadingListener((string imageURL, View view1, Android.Graphics.Bitmap bitmap) =>
                                    {
                                        try
                                        {
                                            MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                            categoryType.pbLoader.Visibility = ViewStates.Gone;
                                            MainApplication.dataService.RemoveFailedImages(imageURL);
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }, (string imageURL, View view1) =>
                                    {
                                        categoryType.pbLoader.Visibility = ViewStates.Visible;
                                    }, (string imageURL, View view1, FailReason failReason) =>
                                    {
                                        categoryType.pbLoader.Visibility = ViewStates.Gone;
                                        if (failReason.Cause is Java.IO.FileNotFoundException)
                                        {
                                            MainApplication.dataService.SaveFailedImages(new FailedImages() { ImageName = imageURL });
                                        }
                                    }, (string imageURL, View view1) =>
                                    {
                                        MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                        categoryType.pbLoader.Visibility = ViewStates.Gone;
                                    }));
                                }
                                else
                                {
                                    Toast.MakeText(context, "No internet connection", ToastLength.Long).Show();
                                }
                            }
                            catch (Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };
                    }

                }
                else if (holder is CategoryType2Holder)
                {
                    CategoryType2Holder loadingHolder = (CategoryType2Holder)holder;
                    // Loading rows only need their spinner set to indeterminate, since there is no
                    // data to bind.
                    loadingHolder.progressBar.Indeterminate = true;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// viewType comes from GetItemViewType. Any value other than 0 or 1 returns null.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType)
            {
                case 1:
                    View v2 = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_loading, parent, false);
                    return new CategoryType2Holder(v2);
                case 0:
                    View v1 = LayoutInflater.From(parent.Context).Inflate(this.constructorValue ? Resource.Layout.catalog_category_square_1 : Resource.Layout.catalog_category_square, parent, false);
                    return new CategoryTypeHolder(this, v1, allOCategoryTypeFragment);
            }
            return null;
        }

        /// <summary>
        /// Only viewWidth is used. Cells become width by width plus 40 pixels, for example 300
        /// gives 300 by 340. Call this before rows bind so they get a non-zero size.
        /// </summary>
        internal void SetHeight(int v, int viewWidth)
        {
            layoutWidth = viewWidth;
            layoutHeight = layoutWidth + 40;
        }
    }

    /// <summary>
    /// Holder for loading rows, inflated from cell_loading.
    /// </summary>
    public class CategoryType2Holder : RecyclerView.ViewHolder
    {
        public ProgressBar progressBar;
        public CategoryType2Holder(View view) : base(view)
        {
            progressBar = (ProgressBar)view.FindViewById(Resource.Id.progressBar1);
        }
    }

    /// <summary>
    /// Holder for card rows. mainView is the row's root view, which the click handlers use to find
    /// the adapter position.
    /// </summary>
    public class CategoryTypeHolder : RecyclerView.ViewHolder
    {
        public ImageView ivCover;
        public TextView tvTitle, tvSubTitle;
        public ProgressBar pbLoader;
        public View mainView;
        public CategoryTypeHolder(OCategoryTypeAdapter iVar, View view, AllOCategoryTypeFragment allOCategoryTypeFragment) : base(view)
        {
            mainView = view;
            tvTitle = (TextView)view.FindViewById(Resource.Id.tv_title);
            tvSubTitle = (TextView)view.FindViewById(Resource.Id.tv_sub_title);
            ivCover = (ImageView)view.FindViewById(Resource.Id.iv_cover);
            pbLoader = (ProgressBar)view.FindViewById(Resource.Id.pb_loader);
        }
    }
}
