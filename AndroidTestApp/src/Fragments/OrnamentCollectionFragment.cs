/*
 * Shows the sub-categories for one brand collection and category in a three-column grid that
 * supports pull-to-refresh. OnCreate reads both IDs from the fragment arguments. OnViewCreated
 * finds the views, sets up the grid, loads the list once and registers this fragment as the
 * refresh listener. Each load (updateList) queries the local data service synchronously, replaces
 * the adapter and switches the empty view; errors are sent to App Center Crashes.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Adapters;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Microsoft.AppCenter.Crashes;
using static Android.Support.V7.Widget.RecyclerView;

namespace AndroidTestApp.Fragments
{
    public class OrnamentCollectionFragment : SettingFragment, SwipeRefreshLayout.IOnRefreshListener
    {
        RelativeLayout emptyView, errorView;
        Android.Support.V7.Widget.RecyclerView listAllVolumns;
        SwipeRefreshLayout swipe_refresh;
        OrnamentCollectionAdapter adapter;
        /// <summary>
        /// Both IDs are -1 when an argument key is absent, and stay 0 when the fragment has no
        /// arguments at all.
        /// </summary>
        int BrandCollectionTypeID, CategoryTypeID;

        void updateList()
        {
            try
            {
                // A synchronous call on the calling thread, which is the UI thread both from
                // OnViewCreated and from OnRefresh.
                var response = MainApplication.dataService.GetOrnamentSubCategory(BrandCollectionTypeID, CategoryTypeID);
                // A new adapter is built on every load, so a refresh drops the previous adapter's
                // state.
                adapter = new OrnamentCollectionAdapter(Activity, response,listAllVolumns,BrandCollectionTypeID, CategoryTypeID);
                listAllVolumns.SetAdapter(adapter);
                // With no items the method returns before SetHeight, so the adapter is never sized
                // in the empty case.
                if (adapter.ItemCount == 0)
                {
                    emptyView.Visibility = ViewStates.Visible;
                    return;
                }
                else
                {
                    emptyView.Visibility = ViewStates.Gone;
                    DisplayMetrics metrics = new DisplayMetrics();
                    ((Activity)Context).WindowManager.DefaultDisplay.GetMetrics(metrics);
                    int width = metrics.WidthPixels;
                    int sixtyDp = width / 3;
                    // The column count and row height come from shared Utilities values, not from
                    // the screen width measured above.
                    adapter.SetHeight(Utilities.NoOfColumns, Utilities.ViewHeight);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        public override void OnAttach(Context paramContext)
        {
            base.OnAttach(paramContext);
        }

        public override void OnCreate(Bundle paramBundle)
        {
            base.OnCreate(paramBundle);
            Bundle args = Arguments;
            if (args != null)
            {
                BrandCollectionTypeID = args.GetInt("BrandCollectionTypeID", -1);
                CategoryTypeID = args.GetInt("OCategoryTypeID", -1);
            }
            setToolbarTitle("Sub Category Type");
            paramBundle = Arguments;
        }
        public override View OnCreateView(LayoutInflater paramLayoutInflater, ViewGroup paramViewGroup, Bundle paramBundle)
        {
            return paramLayoutInflater.Inflate(Resource.Layout.OrnamentCollectionFragment, paramViewGroup, false);
        }

        /// <summary>
        /// The refresh spinner is cleared before the reload, which then runs synchronously, so no
        /// spinner is visible while data loads.
        /// </summary>
        public void OnRefresh()
        {
            swipe_refresh.Refreshing = false;
            updateList();
        }

        public override void OnViewCreated(View paramView, Bundle paramBundle)
        {
            base.OnViewCreated(paramView, paramBundle);
            errorView = paramView.FindViewById<RelativeLayout>(Resource.Id.error_view);
            emptyView = paramView.FindViewById<RelativeLayout>(Resource.Id.empty_view);
            swipe_refresh = paramView.FindViewById<SwipeRefreshLayout>(Resource.Id.swipe_refresh);

            listAllVolumns = paramView.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.listAllVolumns);
            listAllVolumns.HasFixedSize = true;
            listAllVolumns.SetLayoutManager(new Android.Support.V7.Widget.GridLayoutManager(Activity, 3));
            // The first load happens before the refresh listener is registered below.
            updateList();
            swipe_refresh.SetColorSchemeResources(new int[] { Resource.Color.colorPrimary});
            swipe_refresh.SetOnRefreshListener(this);
        }

        public override void OnResume()
        {
            base.OnResume();
            BaseFragmentActivity.fragmentName = nameof(OrnamentCollectionFragment);
            Activity.InvalidateOptionsMenu();
        }
    }
}
