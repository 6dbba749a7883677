/*
 * Lists brand collections in a three-column grid inside a swipe-to-refresh layout. OnViewCreated
 * binds the views, sets up the grid, fills it through updateList and then wires the refresh
 * listener. Each pull-to-refresh builds a new adapter from a fresh data-service query. The
 * selected catalogue ID from Utilities is handed to the adapter, and the cell size comes from the
 * shared Utilities column count and view height.
 */
using Microsoft.AppCenter.Crashes;
using System;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Utils;
using AndroidTestApp.Adapters;
using AndroidTestApp.Views;

namespace AndroidTestApp.Fragments
{
    public class BrandCollectionFragment : SettingFragment, SwipeRefreshLayout.IOnRefreshListener
    {
        private RelativeLayout errorView;
        private RelativeLayout emptyView;

        private RecyclerView listAllCollection;
        private SwipeRefreshLayout swipe_refresh;

        private BrandCollectionTypeAdapter localObject;

        /// <summary>
        /// Builds a new adapter on every call instead of updating the old one, so the grid always
        /// reflects the current data-service contents.
        /// </summary>
        void updateList()
        {
            try
            {
                localObject = new BrandCollectionTypeAdapter(Activity, MainApplication.dataService.GetOBrandCollectionTypeList(-1), listAllCollection, Utilities.SelectedCatalogID);
                listAllCollection.SetAdapter(localObject);
                // An empty result shows the empty view and skips cell sizing.
                if (localObject.ItemCount == 0)
                {
                    emptyView.Visibility = ViewStates.Visible;
                    return;
                }
                emptyView.Visibility = ViewStates.Gone;
                DisplayMetrics displayMetrics = new DisplayMetrics();
                ((BaseFragmentActivity)Context).WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
                int i = displayMetrics.WidthPixels / 3;
                
                // The cell size is set from the shared Utilities column count and height.
                localObject.SetHeight(Utilities.NoOfColumns,Utilities.ViewHeight);
            }
            catch (Exception e)
            {
                // Errors are reported to App Center and swallowed.
                Crashes.TrackError(e, null);
            }
        }

        public override void OnAttach(Android.Content.Context paramContext)
        {
            base.OnAttach(paramContext);
        }

        public override void OnCreate(Bundle paramBundle)
        {
            base.OnCreate(paramBundle);
            setToolbarTitle("Brand Collection");
            paramBundle = base.Arguments;
        }

        public override View OnCreateView(LayoutInflater paramLayoutInflater, ViewGroup paramViewGroup, Bundle paramBundle)
        {
            return paramLayoutInflater.Inflate( Resource.Layout.brand_collection, paramViewGroup, false);
        }

        public void OnRefresh()
        {
            // The spinner is cleared before reloading. updateList runs synchronously, so the
            // reload is finished when this method returns.
            swipe_refresh.Refreshing = false;
            updateList();
        }

        public override void OnViewCreated(View paramView, Bundle paramBundle)
        {
            base.OnViewCreated(paramView, paramBundle);

            errorView = (RelativeLayout)paramView.FindViewById(Resource.Id.error_view);
            emptyView = (RelativeLayout)paramView.FindViewById(Resource.Id.empty_view);

            swipe_refresh = (SwipeRefreshLayout)paramView.FindViewById(Resource.Id.swipe_refresh);

            this.listAllCollection = (RecyclerView)paramView.FindViewById(Resource.Id.groupRecyclerView);
            this.listAllCollection.HasFixedSize = true;
            this.listAllCollection.SetLayoutManager(new GridLayoutManager(Activity, 3));
            // The views and the layout manager must be set before this call, because updateList
            // uses emptyView and listAllCollection.
            updateList();

            this.swipe_refresh.SetColorSchemeResources(new int[] { Resource.Color.colorPrimary});
            this.swipe_refresh.SetOnRefreshListener(this);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Records this fragment's name in the activity's static field, then asks for the
            // options menu to be rebuilt.
            BaseFragmentActivity.fragmentName = "BrandCollectionFragment";
            Activity.InvalidateOptionsMenu();
        }
    }
}
