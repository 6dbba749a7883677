/*
 * Shows the shared cart in Utilities.gCartItem as a list and lets the user clear it or go on to
 * the order summary. OnViewCreated finds the views, sets up the RecyclerView and calls Refresh.
 * Refresh pairs cart entries with product records into a CartListAdapter, and updateUI then shows
 * or hides the empty view from the adapter's item count. Clearing empties the shared cart, the
 * data service's cart list and a saved preference, then rebuilds this list and asks the other
 * screens held in Utilities to redraw. ShowLargeImage and HideFullScreen switch a full-screen
 * pager over the list and keep Utilities.IsImageZoom in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Adapters;
using AndroidTestApp.FastScroll;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Android.Support.V7.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;

namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// The view fields below are set in OnViewCreated and the list fields in Refresh, so methods
    /// that use them depend on the view having been created first.
    /// </summary>
    public class OrderCartFragment : SettingFragment, SwipeRefreshLayout.IOnRefreshListener
    {
        String TAG = "OrderCartFragment";

        Button buttonNext;
        RelativeLayout emptyView, errorView, rlFullview;
        ViewPager viewPager;

        RecyclerView listAllOrder;

        CartListAdapter orderCartAdapter;
        /// <summary>
        /// Cart entries keyed by product ID, limited to IDs found in ProductList and added in
        /// ProductList's order; this is what the adapter shows.
        /// </summary>
        Dictionary<int, CartItem> listItems;
        /// <summary>
        /// Holds the same dictionary object as Utilities.gCartItem, not a copy.
        /// </summary>
        Dictionary<int, CartItem> SortedListItems;
        /// <summary>
        /// Product records for the cart's IDs, loaded on the first Refresh and reused by later
        /// calls while it is set.
        /// </summary>
        List<OProductGPList> ProductList;

        /// <summary>
        /// Clears the order cart.
        /// </summary>
        /// <param name="value">If set to <c>true</c>, asks for confirmation and clears the cart.</param>
        public void clearOrderCart(bool value)
        {
            try
            {
                // With false nothing happens; only true opens the confirmation dialog.
                if (value)
                {
                    var builder = new AlertDialog.Builder(Context, Resource.Style.AlertDialogCustom);
                    builder.SetTitle("Clear Cart");
                    builder.SetMessage("Are you sure you want to remove all your items?");
                    builder.SetPositiveButton("Clear", (s, e) =>
                    {
                        // A new dictionary is assigned rather than the old one cleared; Refresh
                        // below re-reads Utilities.gCartItem, so this fragment picks up the new,
                        // empty one.
                        Utilities.gCartItem = new Dictionary<int, CartItem>();
                        MainApplication.dataService.ClearCartItemList();

                        // The saved order detail is removed only when present, and Commit writes
                        // the change at once.
                        if (MainApplication.sharedPreferences.Contains(GlobalVariable.prefOrderDetail))
                        {
                            ISharedPreferencesEditor editor = MainApplication.sharedPreferences.Edit();
                            editor.Remove(GlobalVariable.prefOrderDetail);
                            editor.Commit();
                        }
                        // With an empty cart no product matches, so listItems ends up empty and
                        // updateUI shows the empty view.
                        Refresh();

                        // Each other screen is redrawn only if its static reference is set, so
                        // screens that were never created are skipped.
                        if (Utilities.catalogFragment != null)
                        {
                            Utilities.catalogFragment.UpdateDataset();
                        }
                        if (Utilities.homeFragment != null)
                        {
                            Utilities.homeFragment.UpdateDataset();
                        }
                        if (Utilities.baseFragmentActivity != null)
                        {
                            Utilities.baseFragmentActivity.SetMenuItem();
                        }
                        if (Utilities.mainActivity != null)
                        {
                            Utilities.mainActivity.SetMenuItem();
                        }
                    });
                    builder.SetNegativeButton("Cancel", (s, e) => { });
                    Dialog dialog = builder.Create();
                    dialog.Show();
                    WindowManagerLayoutParams wmlp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                    wmlp.Gravity = GravityFlags.CenterVertical;
                    dialog.Window.SetLayout(wmlp.Width, wmlp.Height);
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported to App Center Crashes and not rethrown.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }

        }

        public SettingFragment createFragment(Bundle bundle)
        {
           return null;
        }

        public void onAttach(Context context)
        {
            base.OnAttach(context);
        }

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setToolbarTitle("Order Cart");
        }

       

        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            // The view is not attached to the container here (false), because the fragment
            // framework adds it itself.
            return layoutInflater.Inflate(Resource.Layout.OrderCartFragment, viewGroup, false);
        }

        public void onResume()
        {
            base.OnResume();
            BaseFragmentActivity.fragmentName = "OrderCartFragment";
            updateUI();
        }

        public void Refresh()
        {
            try
            {
                SortedListItems = Utilities.gCartItem;
                
                if (SortedListItems != null)
                {
                    if (ProductList == null)
                    {
                        ProductList = MainApplication.dataService.GetOProductGPExList(SortedListItems.Keys.ToList(), true);
                    }

                    listItems = new Dictionary<int, CartItem>();
                    // Example: cart IDs {5, 9} and products [9, 5, 7] add 9 then 5 to listItems; 7
                    // is skipped because it has no cart entry.
                    foreach (var item in ProductList)
                    {
                        if (SortedListItems.ContainsKey(item.ID))
                            listItems.Add(item.ID, SortedListItems[item.ID]);
                    }

                    // A new adapter is built on each call and receives this fragment, the full
                    // ProductList and the RecyclerView.
                    orderCartAdapter = new CartListAdapter(this, Activity, listItems, ProductList, listAllOrder);
                    listAllOrder.SetAdapter(orderCartAdapter);
                }

                // Runs even when the cart is null, and reads orderCartAdapter, so an adapter must
                // already have been set.
                updateUI();
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
        }
        /// <summary>
        /// Pull-to-refresh callback from SwipeRefreshLayout; it only rebuilds the list.
        /// </summary>
        public void OnRefresh()
        {
            Refresh();
        }


        /// <summary>
        /// Shows the large image.
        /// </summary>
        /// <param name="products">Products.</param>
        /// <param name="Position">Position.</param>
        /// <param name="IsReference"></param>
        public void ShowLargeImage(List<OProductGPList> products, int Position, bool IsReference)
        {
            try
            {
                // Each call builds a new pager over the given products and scrolls with animation
                // to Position. The full-screen layer then becomes visible, and IsImageZoom stays
                // true until HideFullScreen.
                viewPager.Adapter = new CartWizardPagerAdapter(Context, products, viewPager, IsReference, this);
                viewPager.SetCurrentItem(Position, true);
                rlFullview.Visibility = ViewStates.Visible;
                Utilities.IsImageZoom = true;
            }
            catch (Exception ex) { }
        }


        /// <summary>
        /// Raises the view created event.
        /// </summary>
        /// <param name="view">View.</param>
        /// <param name="bundle">Bundle.</param>
        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            try
            {
                errorView = (RelativeLayout)view.FindViewById(Resource.Id.errorView);
                rlFullview = (RelativeLayout)view.FindViewById(Resource.Id.rlFullView);
                viewPager = (ViewPager)view.FindViewById(Resource.Id.pager);
                viewPager.Visibility = ViewStates.Visible;
                emptyView = (RelativeLayout)view.FindViewById(Resource.Id.emptyView);
                listAllOrder = (RecyclerView)view.FindViewById(Resource.Id.listAllOrder);
                buttonNext = (Button)view.FindViewById(Resource.Id.buttonNext);

                // The list's size does not change with its content, so RecyclerView can skip some
                // layout passes.
                listAllOrder.HasFixedSize = true;

                view.FindViewById<LinearLayout>(Resource.Id.ll_NoData).Visibility = ViewStates.Visible;
                view.FindViewById<LinearLayout>(Resource.Id.ll_NoCategory).Visibility = ViewStates.Gone;

                // Gives the list a vertical linear layout before Refresh attaches its adapter.
                listAllOrder.SetLayoutManager(new LinearLayoutManager(Activity));
                
                // Refresh uses listAllOrder and updateUI uses emptyView, so this runs only after
                // every view above has been found.
                Refresh();

                FastScroller fastScroller = view.FindViewById<FastScroller>(Resource.Id.fastScroller);
                fastScroller.SetRecyclerView(listAllOrder);

                buttonNext.Click += (object sender, EventArgs e) =>
                {
                    // Nothing happens when the cart has no entries.
                    if (Utilities.gCartItem.Keys.Count > 0)
                    {
                        string designCodes = string.Empty;
                        string FSIDs = string.Empty;

                        List<int> FSIDByQty;
                        // Collects the FSID of each entry whose three quantities add up to less
                        // than 1. For example, Qty1=0, Qty2=0, Qty3=0 adds up to 0, so that
                        // entry's FSID is listed.
                        FSIDByQty = Utilities.gCartItem.Values.Where(x => (x.Qty1 + x.Qty2 + x.Qty3) < 1).ToList().Select(x => x.FSID).ToList();
                        if (FSIDByQty != null)
                        {
                            // The FSIDs go to the data service as one comma-joined string, for
                            // example 12,40. The design codes it returns are joined the same way
                            // for the message.
                            FSIDs = string.Join(",", FSIDByQty);
                            List<string> designCodeList = MainApplication.dataService.GetOProductGPDesignCodeList(FSIDs);
                            designCodes = string.Join(",", designCodeList);
                        }

                        // The summary opens only when no entry lacks a quantity. It opens
                        // BaseFragmentActivity with an extra naming OrderSummaryFragment;
                        // otherwise a toast names the design codes to fix.
                        if (string.IsNullOrEmpty(designCodes))
                        {
                            Intent i = new Intent(Context, typeof(BaseFragmentActivity));
                            i.PutExtra("EXTRA_FRAGMENT_SIGNUP", "OrderSummaryFragment");
                            Context.StartActivity(i);
                        }
                        else {
                            Toast.MakeText(Context, "Qty cannot be empty for " + designCodes + ", please change/remove design from cart", ToastLength.Long).Show();
                        }
                        
                    }
                };

                int itemCount = listItems.Keys.Count;

            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Updates the user interface.
        /// </summary>
        public void updateUI()
        {
           // Redraws the options menu, then shows the empty view when the adapter has no items and
           // hides it otherwise.
           Activity.InvalidateOptionsMenu();

            if (orderCartAdapter.ItemCount == 0)
            {
                emptyView.Visibility = ViewStates.Visible;
            }
            else
            {
                emptyView.Visibility = ViewStates.Gone;
            }

        }

        public override void OnResume()
        {
            base.OnResume();
            // Stores this fragment's name in the static BaseFragmentActivity.fragmentName and
            // redraws the menu, without rebuilding the list.
            BaseFragmentActivity.fragmentName = "OrderCartFragment";
            Activity.InvalidateOptionsMenu();
        }


        public void HideFullScreen()
        {
            // Reverses ShowLargeImage: hides the full-screen layer and sets Utilities.IsImageZoom
            // back to false.
            rlFullview.Visibility = ViewStates.Gone;
            Utilities.IsImageZoom = false;
        }
    }
}
