/*
 * Lists single-piece special orders and offers a full-screen image overlay and a text filter.
 * OnCreate shows a loader, and OnViewCreated wires the views and calls Refresh. When online,
 * Refresh fetches the server's order list, saves the non-deleted orders locally and marks deleted
 * ones, then on the UI thread loads the local list into ParchuranOrderListAdapter. RefreshList
 * does only the local reload. ShowLargeImage and HideFullScreen switch the overlay and the shared
 * Utilities.IsImageZoom flag, FilterEvent passes text to the adapter, and the loader is dismissed
 * after each load and again in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Adapters;
using AndroidTestApp.FastScroll;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Com.Davemorrissey.Labs.Subscaleview;
using Microsoft.AppCenter.Crashes;
using static Android.Views.ViewGroup;

namespace AndroidTestApp.Fragments
{
    public class ParchuranOrderFragment : SettingFragment
    {
        Context context;
        ProgressDialog progressBar;
        RelativeLayout emptyView, errorView, rlFullview;
        Android.Support.V7.Widget.RecyclerView listAllOrder;
        ParchuranOrderListAdapter parchuraOrderListAdapter;
        ImageView btnclosepopup;
        SubsamplingScaleImageView imageViewLarge;
        FastScroller fastScroller;
        int previousGroup = -1;

        public override void OnAttach(Activity paramActivity)
        {
            base.OnAttach(paramActivity);
        }

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setToolbarTitle("Single Pcs (Special) Order");
            ShowLoader();
        }

        public override void OnResume()
        {
            base.OnResume();
            BaseFragmentActivity.fragmentName = nameof(ParchuranOrderFragment);
        }

        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            return layoutInflater.Inflate(Resource.Layout.ParchuranOrderFragment, viewGroup, false);
        }

        /// <summary>
        /// Opens the overlay and sets the zoom flag before loading, then decodes the image
        /// synchronously through the app's image loader and hands it to the subsampling view as a
        /// cached bitmap. If loading fails, the large view gets the no_image drawable as its
        /// background, and the overlay stays open.
        /// </summary>
        public void ShowLargeImage(string str)
        {
            try
            {
                rlFullview.Visibility = ViewStates.Visible;
                Utilities.IsImageZoom = true;

                using (var bitmap = MainApplication.imageLoader.LoadImageSync(str))
                {
                    imageViewLarge.SetImage(ImageSource.CachedBitmap(bitmap));
                }
            }
            catch (Exception)
            {
                imageViewLarge.SetBackgroundResource(Resource.Drawable.no_image);
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it, so every exception is caught here and sent to
        /// App Center Crashes.
        /// </summary>
        public async void Refresh()
        {
            try
            {
                var orderList = new List<ParchuranOrder>();

                if (Utilities.IsInternetConnection(Activity.ApplicationContext))
                {
                    // LastSyncDate is set to a hundred years before the current time.
                    OrderListRequest orderListRequest = new OrderListRequest
                    {
                        LastSyncDate = (DateTime?)(DateTime.Now.AddYears(-100))
                    };

                    string json = DataSerializer.Serialize(orderListRequest);
                    // The method name and the request JSON are written to a file through
                    // Utilities.WriteToFile before the call is made.
                    Utilities.WriteToFile(AppMethods.GetPOrderList + "\n" + json, Context);

                    var orderListResponse = await GlobalVariable.ServiceCalls<ParchuranOrderListResponse>(AppMethods.GetPOrderList, orderListRequest);

                    if (orderListResponse != null && orderListResponse.IsSuccess)
                    {
                        if (orderListResponse.Result != null && orderListResponse.Result.aaData != null)
                        {
                            var listPOrders = new List<ParchuranOrder>();
                            // Only entries with IsDeleted false are turned into local orders; note
                            // that the server's SubPartyCode is stored in Extra3.
                            foreach (var item in orderListResponse.Result.aaData.Where(x => x.IsDeleted == false))
                            {
                                var parchuranOrder = new ParchuranOrder()
                                {
                                    Comment = item.Comment,
                                    CustomerCode = item.CustomerCode,
                                    Extra3 = item.SubPartyCode,
                                    Filename = item.Filename,
                                    Filling = item.Filling,
                                    IsActive = item.IsActive,
                                    Kt = item.Kt,
                                    OrderDate = item.OrderDate,
                                    OrderStatusId = item.OrderStatusId,
                                    Other = item.Other,
                                    UniqueGUID = item.UniqueGUID,
                                    ProductID = item.ProductID,
                                    ProductType = item.ProductType,
                                    Qty = item.Qty,
                                    Qty2 = item.Qty2,
                                    Qty3 = item.Qty3,
                                    Setting = item.Setting,
                                    SrNo = item.SrNo,
                                    Weight = item.Weight,
                                    Weight2 = item.Weight2,
                                    Weight3 = item.Weight3,
                                    ApprovedBy = item.ApprovedBy,
                                    ApprovedDate = item.ApprovedDate,
                                    IsApproved = item.IsApproved,
                                    IsDeleted = item.IsDeleted
                                };
                                listPOrders.Add(parchuranOrder);
                            }

                            // Entries flagged deleted are not saved; instead, the local order with
                            // the same UniqueGUID is updated by the data service.
                            foreach (var item in orderListResponse.Result.aaData.Where(x => x.IsDeleted == true))
                            {
                                MainApplication.dataService.UpdateIsDeletedOnlineParchuranOrder(item.UniqueGUID);
                            }
                            // This runs after the deleted GUIDs are handled and before the fresh
                            // list is saved, so the save comes last.
                            MainApplication.dataService.DeleteOnlineParchuranOrder();
                            MainApplication.dataService.SaveParchuranOrderList(listPOrders);
                        }
                    }
                    else
                    {
                        // A toast appears only when the server returned a response with a message;
                        // a null response fails silently and the local list is still shown.
                        if (orderListResponse != null && !String.IsNullOrEmpty(orderListResponse.Message))
                            Activity.RunOnUiThread(() =>
                            {
                                Toast.MakeText(Context, "Something went wrong! " + orderListResponse.Message, ToastLength.Long).Show();
                            });
                    }
                }
                // The local list is read in every case, so without a connection or after a failed
                // call the stored orders are still shown.
                orderList = MainApplication.dataService.GetParchuranOrderList();
                Activity.RunOnUiThread(() =>
                {
                    if (orderList.Count > 0)
                    {
                        parchuraOrderListAdapter = new ParchuranOrderListAdapter(this, Context, orderList, listAllOrder);
                        listAllOrder.SetAdapter(parchuraOrderListAdapter);
                        emptyView.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        emptyView.Visibility = ViewStates.Visible;
                    }
                    HideLoader();
                });
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            finally
            {
                // The null check matters because the fragment may have been detached during the
                // await; in that case the loader is left to OnDestroy.
                Activity?.RunOnUiThread(() =>
                {
                    HideLoader();
                });
            }
        }

        /// <summary>
        /// Reloads only from local storage, with no network call; the read runs on the calling
        /// thread while UI changes are posted with RunOnUiThread.
        /// </summary>
        public void RefreshList()
        {
            Activity.RunOnUiThread(() =>
            {
                ShowLoader();
            });
            var orderList = MainApplication.dataService.GetParchuranOrderList();

            Activity.RunOnUiThread(() =>
            {
                if (orderList.Count > 0)
                {
                    parchuraOrderListAdapter = new ParchuranOrderListAdapter(this, Context, orderList, listAllOrder);
                    listAllOrder.SetAdapter(parchuraOrderListAdapter);
                    emptyView.Visibility = ViewStates.Gone;
                }
                else
                {
                    emptyView.Visibility = ViewStates.Visible;
                }
                HideLoader();
            });
        }

        /// <summary>
        /// Creates the non-cancellable spinner once, then shows it again on later calls if it is
        /// hidden, so repeated loads reuse a single dialog.
        /// </summary>
        private void ShowLoader()
        {
            if (progressBar == null)
            {
                progressBar = new ProgressDialog(Activity);
                progressBar.SetMessage(GetString(Resource.String.Loading));
                progressBar.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressBar.Indeterminate = true;
                progressBar.SetCancelable(false);
                progressBar.Show();
            }
            else if (!progressBar.IsShowing)
            {
                progressBar.Show();
            }
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);

            errorView = view.FindViewById<RelativeLayout>(Resource.Id.error_view);
            rlFullview = view.FindViewById<RelativeLayout>(Resource.Id.rlFullview);
            emptyView = view.FindViewById<RelativeLayout>(Resource.Id.empty_view);
            listAllOrder = view.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.listAllOrder);
            fastScroller = view.FindViewById<FastScroller>(Resource.Id.fastScroller);
            // The fast scroller has to be bound to the RecyclerView so it can follow and drive
            // that list's scrolling.
            fastScroller.SetRecyclerView(listAllOrder);

            listAllOrder.HasFixedSize = true;

            btnclosepopup = view.FindViewById<ImageView>(Resource.Id.btnclosepopup);
            // The close button is hidden here; it is never made visible in this class.
            btnclosepopup.Visibility = ViewStates.Gone;
            btnclosepopup.Click += (a, b) =>
            {
                rlFullview.Visibility = ViewStates.Gone;
                Utilities.IsImageZoom = true;
            };
            imageViewLarge = view.FindViewById<SubsamplingScaleImageView>(Resource.Id.imageViewLarge);

            listAllOrder.SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(Activity));
            Refresh();
        }

        /// <summary>
        /// Hides the overlay and clears the shared zoom flag set by ShowLargeImage.
        /// </summary>
        public void HideFullScreen()
        {
            rlFullview.Visibility = ViewStates.Gone;
            Utilities.IsImageZoom = false;
        }

        void HideLoader()
        {
            if (progressBar != null)
                progressBar.Dismiss();
        }

        /// <summary>
        /// Dismisses the dialog before the fragment is destroyed, covering loads that ended without
        /// their UI-thread callback running.
        /// </summary>
        public override void OnDestroy()
        {
            HideLoader();
            base.OnDestroy();
        }

        /// <summary>
        /// Does nothing until Refresh or RefreshList has built an adapter with at least one order.
        /// </summary>
        internal void FilterEvent(string newText)
        {
            if (parchuraOrderListAdapter != null)
            {
                parchuraOrderListAdapter.filter(newText);
            }
        }
    }
}
