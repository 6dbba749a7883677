/*
 * Shows the ornament category types of the selected catalogue and brand collection as a
 * four-column grid, and opens a detail screen for the tapped type. Data comes synchronously from
 * MainApplication.dataService, using the selection held in static Utilities fields, so those
 * fields must be set before the fragment is created. OnViewCreated binds the views, loads the list
 * through RefreshData and then sizes the grid cells. A tap on the error view and OnRefresh both go
 * back through Refresh. The adapter and the click handler share one list field, so an item
 * position maps straight to an entry in it.
 */
using Android.OS;
using Android.Views;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Widget;
using System;
using Android.Runtime;
using AndroidTestApp.SharedData.Models;
using System.Collections.Generic;
using AndroidTestApp.Adapters;
using Microsoft.AppCenter.Crashes;
using System.Linq;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Android.Content;
using Android.App;
using Android.Util;

namespace AndroidTestApp.Fragments
{
    public class AllOCategoryTypeFragment : SettingFragment, SwipeRefreshLayout.IOnRefreshListener, View.IOnClickListener
    {
        /// <summary>
        /// Deduplicated category types bound to the adapter. onItemClick indexes into this list by
        /// adapter position, so it must stay in step with the adapter.
        /// </summary>
        private List<OOrnamentCategoryTypeList> arrayOrnamentCategoryTypeList = new List<OOrnamentCategoryTypeList>();
        private OCategoryTypeAdapter oCategoryTypeAdapter;
        private LinearLayout all_jewellery_title;
        private RelativeLayout emptyView;
        private RelativeLayout errorView;
        private TextView jewellery_counter;
        private RecyclerView listAllJewellery;
        private ProgressDialog progress;

        /// <summary>
        /// Clears the list before reloading. RefreshData then replaces it with the result of a new
        /// query.
        /// </summary>
        void Refresh()
        {

            arrayOrnamentCategoryTypeList.Clear();

            RefreshData(1);
        }



        private void RefreshData(int i)
        {
            try
            {

                // Only the first collection-type row of the selected catalogue goes to the
                // adapter, and it is null when the catalogue has none.
                OCatalogueCollectionTypeList dataset = MainApplication.dataService.GetOCatalogueCollectionTypeList(Utilities.SelectedCatalogID).FirstOrDefault();

                // Keeps one row per OrnamentCategoryTypeID, the first in query order, so
                // duplicates from the catalogue query collapse. For example, five rows over three
                // distinct IDs give three grid cells and a count of 3.
                arrayOrnamentCategoryTypeList = MainApplication.dataService.GetOCatTypeCatalogWise(Utilities.SelectedCatalogID, Utilities.SelectedBrandCollectionID).GroupBy(x => x.OrnamentCategoryTypeID).Select(x => x.FirstOrDefault()).ToList();

                if (arrayOrnamentCategoryTypeList != null && arrayOrnamentCategoryTypeList.Count > 0)
                {
                    oCategoryTypeAdapter = new OCategoryTypeAdapter(Activity, arrayOrnamentCategoryTypeList, this, dataset, listAllJewellery, false);
                    listAllJewellery.SetAdapter(oCategoryTypeAdapter);
                    emptyView.Visibility = Android.Views.ViewStates.Gone;
                    listAllJewellery.Visibility = Android.Views.ViewStates.Visible;
                    all_jewellery_title.Visibility = Android.Views.ViewStates.Visible;

                    // When the fragment is not attached, only the base label is written and the
                    // count is left out.
                    if (Activity == null || !this.IsAdded)
                    {
                        jewellery_counter.Text = Resources.GetString(Resource.String.type_of_jewellery);
                        return;
                    }
                    // The label is the type_of_jewellery string, a space, and the total_jewellery
                    // format string filled with the number of deduplicated types.
                    jewellery_counter.Text = Resources.GetString(Resource.String.type_of_jewellery) + " " + string.Format(Resources.GetString(Resource.String.total_jewellery), arrayOrnamentCategoryTypeList.Count);

                }
                else
                {
                    // An empty result hides the grid and its title and shows the empty view
                    // instead.
                    emptyView.Visibility = Android.Views.ViewStates.Visible;
                    listAllJewellery.Visibility = Android.Views.ViewStates.Gone;
                    all_jewellery_title.Visibility = Android.Views.ViewStates.Gone;
                }

            }
            catch (Exception ex)
            {
                // Failures are reported to App Center and swallowed, which leaves the views in
                // whatever state they had reached.
                Crashes.TrackError(ex, null);
            }
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.error_view:
                    Refresh();
                    break;
            }
        }

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Bundle arguments = Arguments;

            // The toolbar title is built from the name of the first brand collection matching the
            // selected ID, so a name "Gold" gives "Gold Category".
            string brandCollectionName = (MainApplication.dataService.GetOBrandCollectionTypeList(Utilities.SelectedBrandCollectionID)).FirstOrDefault().Name;

            setToolbarTitle(brandCollectionName +" Category");
        }

        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            return layoutInflater.Inflate(Resource.Layout.all_catalogues_type, viewGroup, false);
        }

        public override void OnDestroy()
        {
            // The progress dialog is dismissed only if one was created.
            if (progress != null) { progress.Dismiss(); }
            base.OnDestroy();
        }

        public void onItemChecked(int i, bool value)
        {
            
        }

        /// <summary>
        /// Opens a new BaseFragmentActivity showing CatalogDetailFragment for the tapped type. The
        /// type's CatalogueCategoryTypeID is stored in the static Utilities field. It is also
        /// passed, together with the brand collection ID, in a bundle under the "bundle" extra.
        /// </summary>
        public void onItemClick(View view, int i)
        {
            var catalogueIntent = new Intent(Activity, typeof(BaseFragmentActivity));
            Utilities.SelectedCategoryTypeID = arrayOrnamentCategoryTypeList[i].CatalogueCategoryTypeID;

            Bundle args = new Bundle();
            args.PutInt("OCategoryTypeID", Utilities.SelectedCategoryTypeID);
            args.PutInt("BrandCollectionTypeID", Utilities.SelectedBrandCollectionID);
            catalogueIntent.PutExtra("bundle", args);
            catalogueIntent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "CatalogDetailFragment");
            StartActivity(catalogueIntent);

        }

        public void OnRefresh()
        {
            Refresh();
        }

        public override void OnResume()
        {
            base.OnResume();
            // Records this fragment's name in the activity's static field, then asks for the
            // options menu to be rebuilt.
            BaseFragmentActivity.fragmentName = "AllOCategoryTypeFragment";
            Activity.InvalidateOptionsMenu();
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            

            base.OnViewCreated(view, bundle);
            try
            {
                jewellery_counter = (TextView)view.FindViewById(Resource.Id.jewellery_counter);
                all_jewellery_title = (LinearLayout)view.FindViewById(Resource.Id.all_jewellery_title);

                // The spinner and loading message are hidden because the data is loaded
                // synchronously below.
                view.FindViewById(Resource.Id.progress).Visibility = ViewStates.Gone;
                view.FindViewById(Resource.Id.loadingMessage).Visibility = ViewStates.Gone;
                errorView = (RelativeLayout)view.FindViewById(Resource.Id.error_view);
                emptyView = (RelativeLayout)view.FindViewById(Resource.Id.empty_view);
                listAllJewellery = (RecyclerView)view.FindViewById(Resource.Id.groupRecyclerView);
                listAllJewellery.HasFixedSize = true;
                // Four columns, and the cell height below divides the screen width by the same
                // number.
                listAllJewellery.SetLayoutManager(new GridLayoutManager(Activity, 4));
                errorView.SetOnClickListener(this);
                Context iContext = Activity;
                // The views must be bound before this call, because RefreshData writes to all of
                // them.
                RefreshData(1);

                // The adapter exists only if RefreshData found data, so sizing is skipped for an
                // empty list.
                if (oCategoryTypeAdapter != null)
                {
                    DisplayMetrics displaymetrics = new DisplayMetrics();
                    Activity.WindowManager.DefaultDisplay.GetMetrics(displaymetrics);

                    int w = displaymetrics.WidthPixels;
                    // The cell height equals one column's width, which gives square cells; a
                    // display 1080 pixels wide yields 270.
                    int h = (w / 4);

                    oCategoryTypeAdapter.SetHeight(4, h);
                }

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, null);
            }

        }
    }
}
