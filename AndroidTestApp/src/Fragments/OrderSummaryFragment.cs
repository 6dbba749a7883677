/*
 * Builds an order summary from the cart, grouped by design code and by quantity variant. OnCreate
 * opens a spinner dialog that cannot be cancelled. OnViewCreated reads every item in
 * Utilities.gCartItem, looks up its product fields, and adds up piece counts and weights into a
 * sorted map. It then closes the dialog and either fills the list through CartSummaryAdapter, with
 * a footer row added, or shows the empty view. Finally it wires the submit button to open
 * BaseFragmentActivity, and any exception is sent to App Center Crashes and closes the dialog.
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
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Microsoft.AppCenter.Crashes;
using static Android.Views.ViewGroup;

namespace AndroidTestApp.Fragments
{
    public class OrderSummaryFragment : SettingFragment
    {
        RelativeLayout emptyView, errorView;
        Android.Support.V7.Widget.RecyclerView listAllOrder;

        public override void OnResume()
        {
            base.OnResume();
            // Stores this screen's name in a static field and calls InvalidateOptionsMenu so the
            // activity rebuilds its menu for this fragment.
            BaseFragmentActivity.fragmentName = nameof(OrderSummaryFragment);
            Activity.InvalidateOptionsMenu();
        }

        public SettingFragment createFragment(Bundle bundle)
        {
            return null;
        }
        Button buttonNext;
        public void onAttach(Context context)
        {
            base.OnAttach(context);
        }

        ProgressDialog progress;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The dialog is created only once per fragment instance; if it already exists but is
            // hidden, it is shown again instead of a second one being created.
            if (progress == null)
            {
                progress = new ProgressDialog(Activity);
                progress.SetMessage(GetString(Resource.String.Loading));
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.Indeterminate = true;
                progress.SetCancelable(false);
                progress.Show();
            }
            else if (!progress.IsShowing)
            {
                progress.Show();
            }
            setToolbarTitle("Order Summary");
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
{
            return inflater.Inflate(Resource.Layout.OrderSummaryFragment, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            try
            {
                errorView = view.FindViewById<RelativeLayout>(Resource.Id.error_view);
                emptyView = view.FindViewById<RelativeLayout>(Resource.Id.empty_view);

                listAllOrder = view.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.listAllOrder);
                listAllOrder.HasFixedSize = true;

                view.FindViewById<ProgressBar>(Resource.Id.progress_bar).Visibility = ViewStates.Gone;
                view.FindViewById<ScrollView>(Resource.Id.content_scroll).Visibility = ViewStates.Visible;

                listAllOrder.SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(Activity));

                buttonNext = view.FindViewById<Button>(Resource.Id.buttonSubmit);

                // Maps each row key to (total pieces, total weight); being a SortedDictionary, its
                // rows are kept in key order.
                SortedDictionary<string, Tuple<int, double>> orderWt = new SortedDictionary<string, Tuple<int, double>>();
                // A single query fetches the listed columns for all cart keys at once, so the loop
                // below needs no database call per item unless a product is missing from this
                // result.
                var listgp = MainApplication.dataService.GetOProductGPFieldsSpecificList(Utilities.gCartItem.Keys.ToList(), "ID, DesignNo, DesignCode, Weight, WDC, Weight2, Weight3");
                foreach (CartItem cartItem in Utilities.gCartItem.Values)
                {
                    var productgp = listgp.Where(x => x.ID == cartItem.FSID).FirstOrDefault();
                    // Fallback lookup of a single product when the batch query did not return it;
                    // if this also gives null, the cart item adds nothing to the summary.
                    if (productgp == null)
                        productgp = MainApplication.dataService.GetOProductGP(cartItem.FSID);

                    if (productgp != null)
                    {
                        #region Qty1
                        // Qty1 uses the plain DesignCode as key and Weight as the unit weight. For
                        // example, two cart items of design "D1" with Qty1 2 and 1 and Weight 3.5
                        // end up as (3, 10.5). Tuples are immutable, so each update replaces the
                        // entry.
                        if (cartItem.Qty1 > 0)
                        {
                            if (orderWt.ContainsKey(productgp.DesignCode))
                            {
                                orderWt[productgp.DesignCode] = new Tuple<int, double>(orderWt[productgp.DesignCode].Item1 + cartItem.Qty1, orderWt[productgp.DesignCode].Item2 + (productgp.Weight * cartItem.Qty1));
                            }
                            else
                            {
                                orderWt.Add(productgp.DesignCode, new Tuple<int, double>(cartItem.Qty1, cartItem.Qty1 * productgp.Weight));
                            }
                        }
                        #endregion

                        #region Qty2
                        // Qty2 is counted only when WDC has at least two ';'-separated parts;
                        // otherwise it is dropped. The key is DesignCode plus the second part, so
                        // DesignCode "D1" with WDC "A;B;C" gives "D1B", weighted by Weight2.
                        if (cartItem.Qty2 > 0 && !string.IsNullOrEmpty(productgp.WDC) && productgp.WDC.Split(';').Length > 1)
                        {
                            string key = productgp.DesignCode + productgp.WDC.Split(';')[1];
                            if (orderWt.ContainsKey(key))
                            {
                                orderWt[key] = new Tuple<int, double>(orderWt[key].Item1 + cartItem.Qty2, orderWt[key].Item2 + (productgp.Weight2 * cartItem.Qty2));
                            }
                            else
                            {
                                orderWt.Add(key, new Tuple<int, double>(cartItem.Qty2, cartItem.Qty2 * productgp.Weight2));
                            }
                        }
                        #endregion

                        #region Qty3
                        // Same rule for Qty3, which needs at least three WDC parts and uses the
                        // third part ("D1C" in the example above) and Weight3.
                        if (cartItem.Qty3 > 0 && !string.IsNullOrEmpty(productgp.WDC) && productgp.WDC.Split(';').Length > 2)
                        {
                            string key = productgp.DesignCode + productgp.WDC.Split(';')[2];
                            if (orderWt.ContainsKey(key))
                            {
                                orderWt[key] = new Tuple<int, double>(orderWt[key].Item1 + cartItem.Qty3, orderWt[key].Item2 + (productgp.Weight3 * cartItem.Qty3));
                            }
                            else
                            {
                                orderWt.Add(key, new Tuple<int, double>(cartItem.Qty3, cartItem.Qty3 * productgp.Weight3));
                            }
                        }
                        #endregion
                    }
                }

                // The loader opened in OnCreate is closed here before the result check, so it
                // closes on both the empty and the filled path. If an exception jumps to the
                // catch, the catch block closes the dialog instead.
                HideLoader();
                // Rows are shown only when at least one quantity above zero matched a found
                // product.
                if (orderWt != null && orderWt.Count > 0)
                {
                    emptyView.Visibility = ViewStates.Gone;

                    // The zero-valued footer row is added only after all totals are done. Its key
                    // starts with "ZZZZZZ" so that in the sorted order it lands after the real
                    // design codes; CartSummaryAdapter draws it last in any case.
                    orderWt.Add("ZZZZZZFooter", new Tuple<int, double>(0,0));
                    // CartSummaryAdapter receives the whole map, footer included.
                    listAllOrder.SetAdapter(new CartSummaryAdapter(Activity, orderWt));
                }
                else
                {
                    emptyView.Visibility = ViewStates.Visible;
                }

                // The handler is attached each time OnViewCreated runs on a new view. It opens
                // BaseFragmentActivity with the extra "EXTRA_FRAGMENT_SIGNUP" naming
                // "AddCustomerPrefsFragment".
                buttonNext.Click += (a, b) =>
                {
                    Intent intent;
                    intent = new Intent(Context, typeof(BaseFragmentActivity));
                    intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "AddCustomerPrefsFragment");
                    Context.StartActivity(intent);
                };
            }
            catch (Exception ex)
            {
                // Reports the error to App Center; the list and empty view stay as they were when
                // the exception was thrown.
                Crashes.TrackError(ex);
                HideLoader();
            }
        }
        /// <summary>
        /// Dismisses only if OnCreate has created the dialog, so calling it with no dialog does
        /// nothing.
        /// </summary>
        void HideLoader()
        {
            if (progress != null)
                progress.Dismiss();
        }
    }
}
