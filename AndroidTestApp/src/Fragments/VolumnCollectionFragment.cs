/*
 * Shows a three-column grid of distinct volume names taken from the full catalogue list, with an
 * empty view when there are none and pull-to-refresh to reload. OnViewCreated looks up the views
 * and sets the grid layout manager before calling updateList. updateList rebuilds the adapter from
 * the data service on every call, and OnRefresh repeats that rebuild. Failures during a rebuild
 * are reported to AppCenter and not rethrown. OnResume records the fragment name in a static on
 * BaseFragmentActivity and invalidates the options menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Adapters;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Fragments
{
    public class VolumnCollectionFragment : SettingFragment, SwipeRefreshLayout.IOnRefreshListener
    {
        private RelativeLayout emptyView;

        private RelativeLayout errorView;

        private RecyclerView listAllVolumns;

        private SwipeRefreshLayout swipe_refresh;

        private VolumnCollectionAdapter adapter;
        public VolumnCollectionFragment()
        {
        }

        public override void OnAttach(Context paramContext)
        {
            base.OnAttach(paramContext);
        }

        public override void OnCreate(Bundle paramBundle)
        {
            base.OnCreate(paramBundle);
            setToolbarTitle("Volumn Catalogue Collection");
            paramBundle = Arguments;
        }

        public override View OnCreateView(LayoutInflater paramLayoutInflater, ViewGroup paramViewGroup, Bundle paramBundle)
        {
            return paramLayoutInflater.Inflate(Resource.Layout.VolumnCollectionFragment, paramViewGroup, false);
        }

        /// <summary>
        ///     Set UI Data In List
        /// </summary>
        private void updateList()
        {
            try
            {
                // The query result is materialised once, so it can be reduced to names and also
                // handed whole to the adapter.
                List<OWebCatalogueList> olist = MainApplication.dataService.GetOWebCatalogueList(-1).ToList();

                // Duplicate volume names collapse, so entries with volumes A, B, A give two names,
                // A and B.
                List<string> volumnNames = olist.Select(x => x.VolumeName).Distinct().ToList();

                // Each call builds a new adapter that replaces whatever adapter the list had
                // before.
                adapter = new VolumnCollectionAdapter(Activity, volumnNames, olist, listAllVolumns);
                listAllVolumns.SetAdapter(adapter);

                // An empty result shows the empty view over the grid instead of an empty list.
                if (adapter.ItemCount == 0)
                {
                    emptyView.Visibility = ViewStates.Visible;
                }
                else
                {
                    emptyView.Visibility = ViewStates.Gone;
                    DisplayMetrics displayMetrics = new DisplayMetrics();
                    ((Android.App.Activity)Context).WindowManager.DefaultDisplay.GetMetrics(displayMetrics);

                    int height = displayMetrics.WidthPixels;
                    int width = height / 3;
                    // Cell sizing comes from the shared Utilities column count and view height.
                    adapter.SetHeight(Utilities.NoOfColumns, Utilities.ViewHeight);
                }
            }
            catch (Exception e)
            {
                // A failure while fetching or binding is tracked and swallowed, leaving the views
                // as they were when it was thrown.
                Crashes.TrackError(e);
            }
        }

        /// <summary>
        ///     When Swip referash List
        /// </summary>
        public void OnRefresh()
        {
            // The swipe spinner is cleared first, so the reload that follows runs without the
            // refresh indicator showing.
            swipe_refresh.Refreshing = false;
            updateList();
        }

        public override void OnViewCreated(View paramView, Bundle paramBundle)
        {
            base.OnViewCreated(paramView, paramBundle);
            errorView = (RelativeLayout)paramView.FindViewById(Resource.Id.rlErrorLayout);
            emptyView = (RelativeLayout)paramView.FindViewById(Resource.Id.rlempty);
            swipe_refresh = (SwipeRefreshLayout)paramView.FindViewById(Resource.Id.swipe_refresh);
            listAllVolumns = (RecyclerView)paramView.FindViewById(Resource.Id.listAllVolume);
            // Tells the RecyclerView that adapter changes do not alter its own size.
            listAllVolumns.HasFixedSize = true;

            // Three columns per row.
            listAllVolumns.SetLayoutManager(new GridLayoutManager(Activity, 3));
            // This must follow the view lookups, because updateList uses listAllVolumns and
            // emptyView.
            updateList();
            swipe_refresh.SetColorSchemeResources(Resource.Color.colorPrimary);
            // Registering this fragment routes pull-to-refresh gestures to OnRefresh.
            swipe_refresh.SetOnRefreshListener(this);
        }

        public override void OnResume()
        {
            base.OnResume();

            BaseFragmentActivity.fragmentName = "VolumnCollectionFragment";
            Activity.InvalidateOptionsMenu();
        }
    }
}
