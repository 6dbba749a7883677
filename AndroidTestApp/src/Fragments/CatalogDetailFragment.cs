/*
 * Shows a product grid for one selection (a category within a brand collection, a product field,
 * favourites or recently visited items) under a heading with the selection name and a product
 * count. OnCreate reads the fragment arguments, which pick both the title and the query
 * parameters. OnViewCreated binds the views and the grid, then LoadData fills a first list on the
 * UI thread while GetAllProductData fetches the full list on a worker thread and posts the counter
 * back to the UI thread. Two dialog fragments, one for sort order and one for column count, write
 * the user's choice into shared Utilities state and call back into the fragment to re-filter or
 * re-lay out the grid. Utilities also carries the column count, sort order and scroll position
 * between this fragment and other code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Adapters;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Android.Graphics;
using Android.Text;
using Microsoft.AppCenter.Crashes;
using System.Text;
using AndroidTestApp.FastScroll;
using Android.Support.V7.Widget.Helper;
using System.Threading.Tasks;

namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// Grid screen for one catalog selection; reacts to pull-to-refresh and button clicks, and is
    /// handed to ProductListAdapter as the callback target for items.
    /// </summary>
    public class CatalogDetailFragment : SettingFragment, SwipeRefreshLayout.IOnRefreshListener, View.IOnClickListener, ProductItemClick, LoadItems
    {
        public LinearLayout all_jewellery_title;
        public LinearLayout option_panel;
        string catalogName;
        private RelativeLayout emptyView;
        private RelativeLayout errorView;
        GridLayoutManager gridLayoutManager;
        TextView jewellery_counter;
        TextView jewellery_selection_counter;
        TextView jewellery_view;
        public RecyclerView listAllJewellery;
        string ornaCollName;
        ProgressDialog progress;
        /// <summary>
        /// Pixel height of one grid cell; starts from Utilities.ViewHeight and is replaced by
        /// SetHeight once a ratio is known.
        /// </summary>
        private int viewHeight;

        /// <summary>
        /// Query keys from the arguments; the integer keys read -1 when missing from a bundle, but
        /// stay 0 if no arguments bundle exists at all.
        /// </summary>
        int BrandCollectionTypeID;
        int CategoryTypeID;
        int ProductField;
        bool Favorites;
        bool Recent;

        private string jsonFilter = "";
        /// <summary>
        /// The list handed to the adapter in LoadData; its count alone decides whether the empty
        /// view or the grid is shown.
        /// </summary>
        private List<OProductGPList> ProductList = new List<OProductGPList>();
        public ProductListAdapter productAdapter;

        /// <summary>
        /// Weight range over the full product list, passed to the filter screen; computed only
        /// while both values are still zero.
        /// </summary>
        float totalMinWeight;
        float totalMaxWeight;

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            try
            {
                // Without arguments every ID keeps its default 0 and catalogName stays null, so
                // the toolbar title is set to null.
                Bundle mBundle = Arguments;
                if (mBundle != null)
                {
                    BrandCollectionTypeID = mBundle.GetInt("BrandCollectionTypeID", -1);
                    CategoryTypeID = mBundle.GetInt("OCategoryTypeID", -1);
                    ProductField = mBundle.GetInt("ProductField", -1);
                    Favorites = mBundle.GetBoolean("Favorites", false);
                    Recent = mBundle.GetBoolean("Recent", false);

                    // Precedence is product field, then favourites, then recent, then a category
                    // lookup; a positive ProductField matching none of the four known fields
                    // leaves catalogName unset.
                    if (ProductField > 0)
                    {
                        if (ProductField == (int)OProductField.FeaturedProduct)
                        {
                            catalogName = "Featured Product";
                        }
                        else if (ProductField == (int)OProductField.MostPopular)
                        {
                            catalogName = "Most Popular";
                        }
                        else if (ProductField == (int)OProductField.NewArrival)
                        {
                            catalogName = "New Arrival";
                        }
                        else if (ProductField == (int)OProductField.CombinedCollection)
                        {
                            catalogName = "Combo Collections";
                        }
                    }
                    else if (Favorites)
                    {
                        catalogName = "Favourites";
                    }
                    else if (Recent)
                    {
                        catalogName = "Recent Visited";
                    }
                    else
                    {
                        // The category is looked up within Utilities.SelectedCatalogID; a Name of
                        // "Rings" with Code "RG" gives the title "Rings (RG)".
                        var selectedOrnamentCategory = MainApplication.dataService.GetOOrnamentCategoryTypeList(Utilities.SelectedCatalogID, BrandCollectionTypeID, CategoryTypeID).FirstOrDefault();
                        if (selectedOrnamentCategory != null)
                        {
                            catalogName = selectedOrnamentCategory.Name + " (" + selectedOrnamentCategory.Code + ")";

                            // The collection name is fetched only for a positive brand collection
                            // ID; when present it is shown after " > " in the counter.
                            if (BrandCollectionTypeID > 0)
                            {
                                var selectedCollection = MainApplication.dataService.GetOBrandCollectionTypeList(BrandCollectionTypeID).FirstOrDefault();
                                ornaCollName = selectedCollection.Name;
                            }
                        }
                    }
                }

                setToolbarTitle(catalogName);

                // Stores this instance in shared Utilities state so it can be reached from outside
                // the fragment.
                Utilities.catalogFragment = this;
            }
            catch (Exception ex)
            {
                // Errors are reported to App Center and swallowed, so the fragment continues with
                // whatever fields were already set.
                Crashes.TrackError(ex);
            }
        }

        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            // attachToRoot is false because the fragment manager attaches the returned view
            // itself.
            var view = layoutInflater.Inflate(Resource.Layout.CatalogDetailFragment, viewGroup, false);
            return view;
        }

        public override void OnDestroy()
        {
            // Dismisses the loader first so the dialog is not left showing on the activity after
            // the fragment is gone.
            HideLoader();
            base.OnDestroy();
        }

        /// <summary>
        /// Creates the spinner dialog once, non-cancelable, and reshows the same instance on later
        /// calls; any exception while showing is ignored.
        /// </summary>
        void ShowLoader()
        {
            try
            {
                if (progress == null)
                {
                    progress = new ProgressDialog(Activity);
                    progress.SetMessage(GetString(Resource.String.loading));
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.Indeterminate = true;
                    progress.SetCancelable(false);
                    progress.Show();
                }
                else if (!progress.IsShowing)
                {
                    progress.Show();
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Dismisses but keeps the instance, so the next ShowLoader call reuses it.
        /// </summary>
        void HideLoader()
        {
            try
            {
                if (progress != null)
                {
                    progress.Dismiss();
                }
            }
            catch (System.Exception)
            {

            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // Records the current screen in a static field and asks the activity to rebuild its
            // options menu for it.
            BaseFragmentActivity.fragmentName = "CatalogDetailFragment";
            Activity.InvalidateOptionsMenu();
        }


        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);

            try
            {
                viewHeight = Utilities.ViewHeight;

                jewellery_counter = view.FindViewById<TextView>(Resource.Id.jewellery_counter);
                all_jewellery_title = view.FindViewById<LinearLayout>(Resource.Id.all_jewellery_title);
                option_panel = view.FindViewById<LinearLayout>(Resource.Id.option_panel);
                errorView = view.FindViewById<RelativeLayout>(Resource.Id.errorView);
                emptyView = view.FindViewById<RelativeLayout>(Resource.Id.emptyView);
                jewellery_view = view.FindViewById<TextView>(Resource.Id.jewellery_view);
                jewellery_selection_counter = view.FindViewById<TextView>(Resource.Id.jewellery_selection_counter);
                listAllJewellery = view.FindViewById<RecyclerView>(Resource.Id.listAllJewellery);
                listAllJewellery.HasFixedSize = true;

                // Both buttons are dispatched by view ID in OnClick, so the local variable names
                // have no effect.
                var btnSort = view.FindViewById(Resource.Id.btnFilter);
                btnSort.SetOnClickListener(this);

                var btnLow = view.FindViewById(Resource.Id.btnSort);
                btnLow.SetOnClickListener(this);

                jewellery_view.SetOnClickListener(this);
                errorView.SetOnClickListener(this);

                // The grid layout manager is set up with the current column count before any
                // adapter is attached.
                SetReclyclerParameters();

                // LoadData must run first: it creates productAdapter, which GetAllProductData then
                // fills from a worker thread.
                LoadData();
                Task.Run(() =>
                {
                    GetAllProductData();
                });

                // The scroll position is read from storage only when all four selections are
                // positive; otherwise the previous CategoryLastPosition is kept.
                if(Utilities.SelectedCatalogID > 0 && Utilities.SelectedBrandCollectionID > 0 && Utilities.SelectedCategoryTypeID > 0 && Utilities.SelectedSubCategoryTypeID > 0)
                {
                    Utilities.CategoryLastPosition = Utilities.positionNo = MainApplication.dataService.GetLastScrollPosition(Utilities.SelectedCategoryTypeID, Utilities.SelectedCatalogID, Utilities.SelectedBrandCollectionID);
                }

                // Runs after LoadData has attached the adapter, so the target position exists when
                // the list is not empty.
                listAllJewellery.ScrollToPosition(Utilities.CategoryLastPosition);

                FastScroller fastScroller = view.FindViewById<FastScroller>(Resource.Id.textViewMore);
                fastScroller.SetRecyclerView(listAllJewellery);


            }
            catch (System.Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Replaces the layout manager so a changed Utilities.NoOfColumns takes effect; the column
        /// dialog calls this before SetHeight.
        /// </summary>
        public void SetReclyclerParameters()
        {
            gridLayoutManager = new GridLayoutManager(Context, Utilities.NoOfColumns);
            listAllJewellery.SetLayoutManager(gridLayoutManager);
        }

        /// <summary>
        /// Favourites and recent lists can change between visits, so only those are reloaded; any
        /// other list is just redrawn through the current adapter.
        /// </summary>
        public void UpdateDataset()
        {
            if (Favorites || Recent)
            {
                LoadData();
                Task.Run(() =>
                {
                    GetAllProductData();
                });
            }

            productAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Cell height is width per column scaled by a height/width ratio, taken from stored
        /// average sizes when available and otherwise from the first product's image.
        /// </summary>
        public void SetHeight()
        {
            try
            {

                DisplayMetrics display = new DisplayMetrics();
                ((Activity)Context).WindowManager.DefaultDisplay.GetMetrics(display);
                // Full screen width in pixels, read from the hosting activity's default display.
                int width = display.WidthPixels;

                var collectionSetting = MainApplication.dataService.GetOCBSizeData(BrandCollectionTypeID, CategoryTypeID).FirstOrDefault();
                if (collectionSetting != null && collectionSetting.AvgHeight > 0 && collectionSetting.AvgWidth > 0)
                {
                    // Integer arithmetic, width divided first: width 1080, 2 columns, AvgHeight
                    // 300, AvgWidth 200 gives 540 * 300 / 200 = 810.
                    viewHeight = (width / Utilities.NoOfColumns) * collectionSetting.AvgHeight / collectionSetting.AvgWidth;
                }
                else if (ProductList.Count > 0)
                {
                    // Column count and activity are copied into locals, so the background work
                    // uses the values current at this call.
                    var imageUrl = string.Format(GlobalVariable.GPImageUrl, ProductList[0].ImageName);
                    var columns = Utilities.NoOfColumns;
                    var activity = Activity;
                    Task.Run(() =>
                    {
                        try
                        {
                            // Loads the first product image off the UI thread only to read its
                            // proportions; any load failure keeps the previous viewHeight.
                            var sampleBitmap = MainApplication.imageLoader.LoadImageSync(imageUrl);
                            if (sampleBitmap != null && activity != null)
                            {
                                // Same ratio taken from the sample image; a bitmap of width 0 would
                                // throw, and the catch below keeps the old height.
                                var sampleHeight = (width / columns) * sampleBitmap.Height / sampleBitmap.Width;
                                // View and adapter updates must run on the UI thread, so the new
                                // height is posted back there.
                                activity.RunOnUiThread(() =>
                                {
                                    viewHeight = sampleHeight;
                                    productAdapter.SetHeight(columns, viewHeight);
                                    productAdapter.NotifyDataSetChanged();
                                });
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Crashes.TrackError(ex);
                        }
                    });
                }

                // Applies the current height at once; the image-based path may replace it later.
                productAdapter.SetHeight(Utilities.NoOfColumns, viewHeight);
            }
            catch (System.Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Rebuilds the adapter from a fresh query (last argument true) on every call, so any
        /// earlier productAdapter reference is replaced.
        /// </summary>
        public void LoadData()
        {
            try
            {
                ShowLoader();

                jewellery_selection_counter.Visibility = ViewStates.Gone;

                ProductList = MainApplication.dataService.GetOProductGPListBrandCategoryTypeWise(CategoryTypeID, BrandCollectionTypeID, ProductField, Favorites, Recent, Utilities.SelectedSorting, true);
                productAdapter = new ProductListAdapter(this, Activity, ProductList, listAllJewellery);
                listAllJewellery.SetAdapter(productAdapter);
                // Runs after the new adapter is attached because SetHeight writes the height into
                // productAdapter.
                SetHeight();

                UpdateControls();

                // Resources needs the fragment attached, so while detached the counter shows the
                // names only, without a count.
                if (Activity == null || !this.IsAdded)
                {
                    if (!string.IsNullOrEmpty(ornaCollName))
                    { jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" ").Append(" > ").Append(ornaCollName).Append(" ").ToString(); }
                    else { jewellery_counter.Text = new StringBuilder().Append(catalogName).ToString(); }
                    return;
                }

                // Heading is the catalog name, a space, " > ", the collection name, a space and
                // the countofjewellery resource formatted with ProductList.Count; without a
                // collection name it is just the catalog name, a space and the count.
                if(!string.IsNullOrEmpty(ornaCollName)) { jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" ").Append(" > ").Append(ornaCollName).Append(" ").Append(string.Format(Resources.GetString(Resource.String.countofjewellery), ProductList.Count)).ToString(); }
                else { jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" ").Append(string.Format(Resources.GetString(Resource.String.countofjewellery), ProductList.Count)).ToString(); }
            }
            catch (System.Exception ex)
            {
                Crashes.TrackError(ex);
            }
            // Outside the try so the loader is hidden even when loading fails.
            HideLoader();
        }

        /// <summary>
        /// Runs on a worker thread; it fetches the full list (without the extra flag) and gives
        /// AllProductList and ActualCopyAllProductList the same list reference.
        /// </summary>
        async void GetAllProductData()
        {
            try
            {

                productAdapter.AllProductList = MainApplication.dataService.GetOProductGPListBrandCategoryTypeWise(CategoryTypeID, BrandCollectionTypeID, ProductField, Favorites, Recent, Utilities.SelectedSorting);
                productAdapter.ActualCopyAllProductList = productAdapter.AllProductList;

                // Min and Max throw on an empty list; the catch below then reports the error and
                // skips the counter update.
                if (totalMinWeight + totalMaxWeight == 0)
                {
                    totalMinWeight = (float)productAdapter.AllProductList.Min(x => x.Weight);
                    totalMaxWeight = (float)productAdapter.AllProductList.Max(x => x.Weight);
                }

                // Activity is checked before posting and again inside the posted action, since the
                // fragment may detach before the action runs.
                if (this.Activity != null)
                {
                    this.Activity.RunOnUiThread(new Action(() =>
                    {
                        if (Activity == null || !this.IsAdded)
                        {
                            if (!string.IsNullOrEmpty(ornaCollName))
                            {
                                jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" > ").Append(ornaCollName).Append(" ").ToString();
                            }
                            else { jewellery_counter.Text = new StringBuilder().Append(catalogName).ToString(); }
                            return;
                        }

                        // When the full list is present its count takes the place of ProductList's
                        // count.
                        if (productAdapter.AllProductList != null)
                        {
                            if (!string.IsNullOrEmpty(ornaCollName))
                            { jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" ").Append(" > ").Append(ornaCollName).Append(" ").Append(string.Format(Resources.GetString(Resource.String.countofjewellery), productAdapter.AllProductList.Count)).ToString(); }
                            else { jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" ").Append(string.Format(Resources.GetString(Resource.String.countofjewellery), productAdapter.AllProductList.Count)).ToString(); }
                            return;
                        }

                        if (!string.IsNullOrEmpty(ornaCollName))
                        { jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" ").Append(" > ").Append(ornaCollName).Append(" ").Append(string.Format(Resources.GetString(Resource.String.countofjewellery), ProductList.Count)).ToString(); }
                        else { jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" ").Append(string.Format(Resources.GetString(Resource.String.countofjewellery), ProductList.Count)).ToString(); }
                    }));
                }
            }
            catch (System.Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Called by the sort dialog after Utilities.SelectedSorting changes; the adapter
        /// re-applies filtering and sorting to its own lists.
        /// </summary>
        public void FilterSortingEvent()
        {
            ShowLoader();
            try
            {
                jewellery_selection_counter.Visibility = ViewStates.Gone;

                productAdapter.filter();

                SetHeight();

                UpdateControls();

                // Counter uses the full list count, so it works only once GetAllProductData has
                // filled AllProductList.
                if (!string.IsNullOrEmpty(ornaCollName))
                { jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" ").Append(" > ").Append(ornaCollName).Append(" ").Append(string.Format(Resources.GetString(Resource.String.countofjewellery), productAdapter.AllProductList.Count)).ToString(); }
                else { jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" ").Append(string.Format(Resources.GetString(Resource.String.countofjewellery), productAdapter.AllProductList.Count)).ToString(); }

                // Fills the weight range here if the background fetch had not yet set it.
                if(totalMinWeight + totalMaxWeight == 0)
                {
                    totalMinWeight = (float)productAdapter.AllProductList.Min(x => x.Weight);
                    totalMaxWeight = (float)productAdapter.AllProductList.Max(x => x.Weight);
                }
            }
            catch (System.Exception ex)
            {
                Crashes.TrackError(ex);
            }
            HideLoader();
        }

        /// <summary>
        /// Visibility follows ProductList, not the adapter's full list: an empty ProductList hides
        /// both the grid and the heading.
        /// </summary>
        private void UpdateControls()
        {
            if (ProductList.Count > 0)
            {
                productAdapter.NotifyDataSetChanged();
            }

            if (ProductList.Count == 0)
            {
                emptyView.Visibility = ViewStates.Visible;
                listAllJewellery.Visibility = ViewStates.Gone;
                all_jewellery_title.Visibility = ViewStates.Gone;
            }
            else
            {
                emptyView.Visibility = ViewStates.Gone;
                listAllJewellery.Visibility = ViewStates.Visible;
                all_jewellery_title.Visibility = ViewStates.Visible;
            }
        }

        public void OnClick(View v)
        {
            var id = v.Id;

            switch (id)
            {
                case Resource.Id.jewellery_view:
                    ShowViewOptions();
                    break;
                case Resource.Id.btnSort:
                    ShowSortOptions();
                    break;
                case Resource.Id.btnFilter:
                    // Opens the filter screen in BaseFragmentActivity with the current IDs and
                    // weight range, named through EXTRA_FRAGMENT_FILTER, with request code 101.
                    Intent it = new Intent(Activity, typeof(BaseFragmentActivity));
                    Bundle bundle = new Bundle();
                    bundle.PutInt("OCategoryTypeID", CategoryTypeID);
                    bundle.PutInt("BrandCollectionTypeID", BrandCollectionTypeID);
                    bundle.PutFloat("TotalMinWeight", totalMinWeight);
                    bundle.PutFloat("TotalMaxWeight", totalMaxWeight);
                    it.PutExtra("bundle", bundle);
                    it.PutExtra("EXTRA_FRAGMENT_FILTER", "FilterAllDetailFragment");
                    StartActivityForResult(it, 101);
                    break;
            }

        }

        /// <summary>
        /// Option index i stands for i + 1 columns, so 3 columns preselects index 2.
        /// </summary>
        public void ShowViewOptions()
        {
            List<string> lstFromRes = new List<string>();
            lstFromRes.Add("One");
            lstFromRes.Add("Two");
            lstFromRes.Add("Three");
            lstFromRes.Add("Four");
            int type = Utilities.NoOfColumns - 1;

            var dialog = CustomViewControl.newInstance(this, lstFromRes, type, "Set View");
            var fragmentTransaction = ((BaseFragmentActivity)Activity).SupportFragmentManager;
            // Target fragment set with request code 333 before showing.
            dialog.SetTargetFragment(this, 333);
            dialog.Show(fragmentTransaction, dialog.GetType().Name);
        }

        /// <summary>
        /// Sort labels come from sort_array and six icons are listed in the same order; the current
        /// Utilities.SelectedSorting index is preselected.
        /// </summary>
        public void ShowSortOptions()
        {
            var selected = 0;

            List<string> lstFromRes = new List<string>();
            List<int> icons = new List<int>();
            lstFromRes = Resources.GetStringArray(Resource.Array.sort_array).ToList();
            icons.Add(Resource.Drawable.default_filter);
            icons.Add(Resource.Drawable.high_pricefilter);
            icons.Add(Resource.Drawable.low_price_filter);
            icons.Add(Resource.Drawable.high_weightfilter);
            icons.Add(Resource.Drawable.Low_weightfilter);
            icons.Add(Resource.Drawable.ic_newest_jewellery_2);

            var type = Utilities.SelectedSorting;
            var dialog = CustomDialogControl.newInstance(this, lstFromRes, icons, type, "Apply Sort");
            var fragmentTransaction = ((BaseFragmentActivity)Activity).SupportFragmentManager;
            dialog.SetTargetFragment(this, 333);
            dialog.Show(fragmentTransaction, dialog.GetType().Name);
        }

        /// <summary>
        /// Same counter rules as the posted update in GetAllProductData: names only when detached,
        /// the full list count when present, otherwise the ProductList count.
        /// </summary>
        private void UpdateJewelleryCounter()
        {
            if (Activity == null || !this.IsAdded)
            {
                if (!string.IsNullOrEmpty(ornaCollName))
                {
                    jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" > ").Append(ornaCollName).Append(" ").ToString();
                }
                else { jewellery_counter.Text = new StringBuilder().Append(catalogName).ToString(); }

                return;
            }

            if (productAdapter.AllProductList != null)
            {
                if (!string.IsNullOrEmpty(ornaCollName))
                { jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" ").Append(" > ").Append(ornaCollName).Append(" ").Append(string.Format(Resources.GetString(Resource.String.countofjewellery), productAdapter.AllProductList.Count)).ToString(); }
                else { jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" ").Append(string.Format(Resources.GetString(Resource.String.countofjewellery), productAdapter.AllProductList.Count)).ToString(); }

                return;
            }

            if (!string.IsNullOrEmpty(ornaCollName))
            { jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" ").Append(" > ").Append(ornaCollName).Append(" ").Append(string.Format(Resources.GetString(Resource.String.countofjewellery), ProductList.Count)).ToString(); }
            else { jewellery_counter.Text = new StringBuilder().Append(catalogName).Append(" ").Append(string.Format(Resources.GetString(Resource.String.countofjewellery), ProductList.Count)).ToString(); }
        }

        public void OnLoadMore(int i, bool value)
        {
            
        }

        public void OnPositiveClick(int i)
        {
            
        }

        /// <summary>
        /// Pull-to-refresh repeats the same load order as OnViewCreated: a synchronous first list,
        /// then the full list in the background.
        /// </summary>
        public void OnRefresh()
        {
            LoadData();
            Task.Run(() =>
            {
                GetAllProductData();
            });
        }
    }

    /// <summary>
    /// Sort dialog; its fields are set directly by newInstance instead of through an arguments
    /// bundle, and the tapped index becomes the sort order.
    /// </summary>
    class CustomDialogControl : Android.Support.V4.App.DialogFragment
    {
        public CatalogDetailFragment fragment;
        public string title = string.Empty;
        public int selected;
        public List<int> icons;
        public List<string> values;

        public static CustomDialogControl newInstance(CatalogDetailFragment _fragment, List<string> _values, List<int> _icons, int _selected, string _title)
        {
            var fragmentX = new CustomDialogControl();
            fragmentX.fragment = _fragment;
            fragmentX.selected = _selected;
            fragmentX.values = _values;
            fragmentX.icons = _icons;

            fragmentX.title = _title;

            return fragmentX;
        }

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            Android.Support.V7.App.AlertDialog.Builder alert = new Android.Support.V7.App.AlertDialog.Builder(Activity);

            // A shared title layout is inflated without a parent; its radio group is hidden so
            // only the title text shows.
            View title = ((Activity)Activity).LayoutInflater.Inflate(Resource.Layout.custom_select_title, null);
            var rgSelectTitle = (RadioGroup)title.FindViewById(Resource.Id.rgSelectTitle);
            rgSelectTitle.Visibility = ViewStates.Gone;

            var titleNameText = (TextView)title.FindViewById(Resource.Id.titleName);
            titleNameText.Text = this.title;

            alert.SetCustomTitle(title);

            // Single-choice list with the current index checked; a tap fires the listener straight
            // away, with no confirm button.
            alert.SetSingleChoiceItems(values.ToArray(), selected, new DialogInterfaceOnClickListener(this.fragment));

            return alert.Create();
        }

        private class DialogInterfaceOnClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener
        {
            CatalogDetailFragment fragment;

            public DialogInterfaceOnClickListener(CatalogDetailFragment _fragment)
            {
                this.fragment = _fragment;
            }

            /// <summary>
            /// which is the tapped index, stored unchanged as the sort order before the fragment
            /// re-filters; the dialog closes last.
            /// </summary>
            public void OnClick(IDialogInterface dialog, int which)
            {
                Utilities.SelectedSorting = which;
                fragment.FilterSortingEvent();
                dialog.Dismiss();
            }
        }
    }

    /// <summary>
    /// Column-count dialog built the same way as the sort dialog; a tap changes the number of grid
    /// columns.
    /// </summary>
    class CustomViewControl : Android.Support.V4.App.DialogFragment
    {
        public CatalogDetailFragment fragment;
        public string title = string.Empty;
        public int selected;
        public List<string> values;

        public static CustomViewControl newInstance(CatalogDetailFragment _fragment, List<string> _values, int _selected, string _title)
        {
            var fragmentX = new CustomViewControl();
            fragmentX.fragment = _fragment;
            fragmentX.selected = _selected;
            fragmentX.values = _values;

            fragmentX.title = _title;

            return fragmentX;
        }

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            Android.Support.V7.App.AlertDialog.Builder alert = new Android.Support.V7.App.AlertDialog.Builder(Activity);

            View title = ((Activity)Activity).LayoutInflater.Inflate(Resource.Layout.custom_select_title, null);
            var rgSelectTitle = (RadioGroup)title.FindViewById(Resource.Id.rgSelectTitle);
            rgSelectTitle.Visibility = ViewStates.Gone;

            var titleNameText = (TextView)title.FindViewById(Resource.Id.titleName);
            titleNameText.Text = this.title;

            alert.SetCustomTitle(title);

            alert.SetSingleChoiceItems(values.ToArray(), selected, new DialogInterfaceOnClickListener(this.fragment));

            return alert.Create();
        }

        private class DialogInterfaceOnClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener
        {
            CatalogDetailFragment fragment;

            public DialogInterfaceOnClickListener(CatalogDetailFragment _fragment)
            {
                this.fragment = _fragment;
            }

            public void OnClick(IDialogInterface dialog, int which)
            {
                // Index 0..3 maps to 1..4 columns; positionNo is read first so the grid returns to
                // the same item after the layout is rebuilt.
                Utilities.NoOfColumns = which + 1;
                var position = Utilities.positionNo;

                // Order matters: new layout manager with the new column count, then the new cell
                // height, then a redraw, then the scroll back.
                fragment.SetReclyclerParameters();
                fragment.SetHeight();
                fragment.productAdapter.NotifyDataSetChanged();
                fragment.listAllJewellery.ScrollToPosition(position);
                dialog.Dismiss();
            }
        }
    }
}
