/*
 * Shows the locally stored offline orders in an expandable list, with one group per order and that
 * order's items as its children, plus a full-screen image pager overlay. A spinner dialog is
 * opened in OnCreate and dismissed once OnViewCreated has loaded the orders and bound the adapter,
 * and again in OnDestroy. For each order, its items are fetched by OrderGuid and collected in a
 * dictionary keyed by that GUID, which the adapter receives along with the order list. Expanding a
 * group collapses the one recorded in SelectedGroup, so only the newest expanded group stays open.
 * ShowLargeImage and HideFullScreen toggle the overlay together with the shared
 * Utilities.IsImageZoom flag.
 */
namespace AndroidTestApp.Fragments
{
    using System;
    using System.Collections.Generic;

    using AndroidTestApp.Adapters;
    using AndroidTestApp.SharedData.Models;
    using AndroidTestApp.Utils;
    using AndroidTestApp.Views;

    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Support.Design.Widget;
    using Android.Support.V4.View;
    using Android.Views;
    using Android.Widget;

    using Microsoft.AppCenter.Crashes;

    /// <summary>
    /// Display Offline Order list
    /// </summary>
    public class OfflineOrderFragment : SettingFragment
    {
        /// <summary>
        /// The context.
        /// </summary>
        private Context context;

        /// <summary>
        /// The progress bar.
        /// </summary>
        ProgressDialog progressBar;

        /// <summary>
        /// The listView.
        /// </summary>
        public ExpandableListView listView;

        // The rl full view.
        private RelativeLayout rlFullview;

        /// <summary>
        /// The view pager.
        /// </summary>
        private ViewPager viewPager;

        // The layout Empty View
        private RelativeLayout emptyView;

        // The Float menu for move to top listView
        private FloatingActionButton fabMoveToTop;

        /// <summary>
        /// View The FullScreen
        /// </summary>
        /// <param name="imageList">Array of Image</param>
        /// <param name="position">Position Of Item in ViewPager</param>
        /// <param name="Reference">Image come from where</param>
        public void ShowLargeImage(string[] imageList, int position, int Reference)
        {
            // Any exception is swallowed; if it is thrown before the visibility change, the
            // overlay stays hidden and IsImageZoom keeps its previous value.
            try
            {
                // A new adapter is built on every call, so the pager always shows the array passed
                // in, not an earlier one.
                viewPager.Adapter = new WizardPagerAdapter(this.Context, imageList, Reference);
                viewPager.SetCurrentItem(position, true);
                rlFullview.Visibility = ViewStates.Visible;
                // This is static state shared outside the fragment, and HideFullScreen is the only
                // place here that sets it back to false.
                Utilities.IsImageZoom = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// OnAttach the specified activity.
        /// </summary>
        /// <param name="activity">Activity.</param>
        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
        }

        // Index of selected group index.
        public int SelectedGroup = -1;

        /// <summary>
        /// Fragment Creation Point.
        /// </summary>
        /// <param name="bundle">Bundle.</param>
        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.setToolbarTitle(this.GetString(Resource.String.OfflineOrderNameLable));
            // An existing dialog is reused and shown only if it is not already visible, so a
            // repeated call does not stack a second dialog.
            if (this.progressBar == null)
            {
                this.progressBar = new ProgressDialog(Activity);
                this.progressBar.SetMessage(GetString(Resource.String.Loading_sync_data));
                this.progressBar.SetProgressStyle(ProgressDialogStyle.Spinner);
                this.progressBar.Indeterminate = true;
                // The user cannot dismiss the spinner, so it stays up until HideLoader runs.
                this.progressBar.SetCancelable(false);
                this.progressBar.Show();
            }
            else
            {
                if (!this.progressBar.IsShowing)
                {
                    this.progressBar.Show();
                }
            }
        }

        /// <summary>
        /// OnCreateView the specified layoutInflater, viewGroup and bundle.
        /// </summary>
        /// <param name="layoutInflater">Layout inflater.</param>
        /// <param name="viewGroup">View group.</param>
        /// <param name="bundle">Bundle.</param>
        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            // The inflated layout must contain every id looked up in OnViewCreated, because those
            // casts and the FAB click handler rely on them.
            return layoutInflater.Inflate(Resource.Layout.OnlineOrderFragment, viewGroup, false);
        }

        /// <summary>
        /// View created point
        /// </summary>
        /// <param name="view">FragmentView</param>
        /// <param name="bundle">Saved State</param>
        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);

            emptyView = (RelativeLayout)view.FindViewById(Resource.Id.emptyView);
            rlFullview = (RelativeLayout)view.FindViewById(Resource.Id.rlFullview);
            viewPager = (ViewPager)view.FindViewById(Resource.Id.viewPager);
            listView = (ExpandableListView)view.FindViewById(Resource.Id.listView);
            fabMoveToTop = view.FindViewById<FloatingActionButton>(Resource.Id.fab);

            // FAB button scroll to click listView
            fabMoveToTop.Click += (a, b) =>
            {
                this.listView.SmoothScrollToPosition(0);
            };

            try
            {
                // Fetching offline order list
                List<Order> orderList = MainApplication.dataService.GetOfflineOrderList();
                // Orders whose item lookup returns null get no entry, and a repeated OrderGuid
                // overwrites the earlier entry with the later fetch.
                Dictionary<string, List<OrderItem>> orderItemList = new Dictionary<string, List<OrderItem>>();
                foreach (SharedData.Models.Order order in orderList)
                {
                    List<OrderItem> lstOrder = MainApplication.dataService.GetOrderItemListOrderWise(order.OrderGuid);
                    if (lstOrder != null)
                    {
                        if (orderItemList.ContainsKey(order.OrderGuid))
                        {
                            orderItemList[order.OrderGuid] = lstOrder;
                        }
                        else
                        {
                            orderItemList.Add(order.OrderGuid, lstOrder);
                        }
                    }
                }

                OrderListAdapter adapter = new OrderListAdapter(this, Activity, listView, orderList, orderItemList, OrderType.OfflineOrder);
                this.listView.SetAdapter(adapter);
                // The adapter's group count picks the visible state; for example, zero offline
                // orders hides the list and FAB and shows the empty view.
                if (adapter.GroupCount == 0)
                {
                    fabMoveToTop.Visibility = ViewStates.Gone;
                    emptyView.Visibility = ViewStates.Visible;
                    listView.Visibility = ViewStates.Gone;
                }
                else
                {
                    fabMoveToTop.Visibility = ViewStates.Visible;
                    emptyView.Visibility = ViewStates.Gone;
                    listView.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                // Errors are reported to App Center and the view visibilities are left as the
                // layout declares them.
                Crashes.TrackError(ex);
            }
            // This sits outside the try, so the spinner is dismissed whether loading succeeded or
            // failed.
            this.HideLoader();

            this.listView.ChildClick += delegate (object sender, ExpandableListView.ChildClickEventArgs e)
            {
            };

            // For example, with group 2 open, expanding group 5 collapses 2 and stores 5;
            // expanding the already recorded group skips the collapse.
            this.listView.GroupExpand += delegate (object sender, ExpandableListView.GroupExpandEventArgs e)
            {
                if (e.GroupPosition != this.SelectedGroup)
                {
                    this.listView.CollapseGroup(this.SelectedGroup);
                }

                // The new position is recorded after the collapse, so the comparison above always
                // uses the previously expanded group.
                this.SelectedGroup = e.GroupPosition;
            };

            this.listView.GroupCollapse += delegate (object sender, ExpandableListView.GroupCollapseEventArgs e)
            {
            };
        }

        /// <summary>
        /// Called when activity resumed from
        /// paused state
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            // The static fragment name is set before the options menu is invalidated, so it is
            // already current when the menu is rebuilt.
            BaseFragmentActivity.fragmentName = "OfflineOrderFragment";
            Activity.InvalidateOptionsMenu();
        }

        /// <summary>
        /// Hides the loader.
        /// </summary>
        private void HideLoader()
        {
            // The null check covers a destroy that happens without a dialog ever having been
            // created.
            if (this.progressBar != null)
            {
                this.progressBar.Dismiss();
            }
        }

        /// <summary>
        /// Called when activity goes to
        /// destroyed state
        /// </summary>
        public override void OnDestroy()
        {
            // The dialog is dismissed before teardown so it is not left showing after the fragment
            // is destroyed.
            this.HideLoader();
            base.OnDestroy();
        }

        /// <summary>
        /// Hide The FullView
        /// </summary>
        public void HideFullScreen()
        {
            // This reverses ShowLargeImage: the overlay is hidden and the zoom flag is cleared
            // together.
            rlFullview.Visibility = ViewStates.Gone;
            Utilities.IsImageZoom = false;
        }
    }
}
