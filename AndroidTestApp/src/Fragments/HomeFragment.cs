/*
 * Shows a vertical, swipe-refreshable list of catalogue collection types from the application's
 * data service, sorted by OrderNo, with one extra entry added at the end. OnViewCreated sets up
 * the refresher and layout manager, then fills the list before building the adapter, so the
 * adapter and the fragment share one list instance. Refresh later clears and refills that same
 * instance and notifies the adapter. OnCreate stores this fragment in Utilities.homeFragment.
 * Exceptions during view setup are reported through App Center Crashes instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Adapters;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Utils;
using Microsoft.AppCenter.Crashes;
using OCatalogueCollectionTypeList = AndroidTestApp.SharedData.Models.OCatalogueCollectionTypeList;

namespace AndroidTestApp.Fragments
{
    public class HomeFragment : Android.Support.V4.App.Fragment, SwipeRefreshLayout.IOnRefreshListener, View.IOnClickListener
    {
        Activity activity;
        RecyclerView recyclerView;
        HomeCatalogAdapter homeCatalogAdapter;
        List<OCatalogueCollectionTypeList> list;
        Activity titleInterface;
        SwipeRefreshLayout swipe_refresh;
        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Utilities.homeFragment = this;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = inflater.Inflate(Resource.Layout.ListContainer, container, false);
            return rootView;
        }
        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            // Both fields hold the same context, and the casts require the host to be an Activity.
            titleInterface = (Activity)context;
            activity = (Activity)context;
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);

            try
            {
                var refresh_layout = view.FindViewById<RelativeLayout>(Resource.Id.refresh_layout);
                swipe_refresh = view.FindViewById<SwipeRefreshLayout>(Resource.Id.refresher);
                recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView1);
                recyclerView.HasFixedSize = true;
                // Setup refresher
                swipe_refresh.SetColorSchemeResources(Resource.Color.accent);
                swipe_refresh.SetOnRefreshListener(this);
                // Setup RecyclerView
                recyclerView.SetLayoutManager(new LinearLayoutManager(activity, LinearLayoutManager.Vertical, false));
                // The adapter does not exist yet here, so Refresh creates the list and skips the
                // null-conditional notify. The adapter then receives that same list.
                Refresh();

                homeCatalogAdapter = new HomeCatalogAdapter(this, Context, list, recyclerView);
                recyclerView.SetAdapter(homeCatalogAdapter);

                refresh_layout.SetOnClickListener(this);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        public void Refresh()
        {
            var items = MainApplication.dataService.GetOCatalogueCollectionTypeList(-1).OrderBy(x => x.OrderNo).ToList();
            if (list == null)
                list = items;
            else
            {
                // Refilling in place rather than reassigning keeps the adapter's reference
                // pointing at the current data.
                list.Clear();
                list.AddRange(items);
            }
            // The entry with ID -99 is added after sorting on every refresh, so it always sits
            // last. Clearing the list first stops it from being duplicated.
            list.Add(new OCatalogueCollectionTypeList() { ID = -99, Name = "Volumn Catalogue Collection" });
            homeCatalogAdapter?.NotifyDataSetChanged();
        }

        public void UpdateDataset()
        {
            Refresh();
            // This call needs OnViewCreated to have created the adapter first.
            homeCatalogAdapter.NotifyDataSetChanged();
        }

        public void OnRefresh()
        {
            Refresh();
            // Refresh runs synchronously, so the spinner is cleared only after the data has
            // reloaded.
            swipe_refresh.Refreshing = false;
        }

        public void OnClick(View v)
        {
            // Only clicks on refresh_layout reload the list; all other view ids are ignored.
            switch (v.Id)
            {
                case Resource.Id.refresh_layout:
                    Refresh();
                    break;
            }
        }
    }
}
