/*
 * Keeps a local store of special orders in step with the server and shows it as an expandable
 * list, with a full-screen image pager and a PDF web view layered over it. OnCreate shows a
 * non-cancellable progress dialog, and OnViewCreated starts one background task that syncs and
 * then reads back. Queued orders are sent one by one, and each one the server accepts is swapped
 * for the server's copy. Queued draft-to-cart moves follow, then a full download of special
 * orders. The task then groups each order's items by OrderGuid and builds the adapter on the UI
 * thread. The dialog field is shared by ShowLoader, HideLoader, the nested web client and
 * OnDestroy, and Utilities.IsImageZoom is set by the two viewers and cleared by HideFullScreen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using AndroidTestApp.Adapters;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Android.Content;
using System.Threading.Tasks;
using AndroidTestApp.SharedData.Service;
using Android.App;
using AndroidTestApp.SharedData.Models.Response;
using Android.Support.V4.View;
using System.IO;
using Android.Support.Design.Widget;

namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// Shows the special-order list. While online it first pushes locally saved orders and their
    /// attachments, then moves queued drafts to the cart, then replaces the local special-order
    /// list with the server's. The list is always drawn from local storage.
    /// </summary>
    public class ParOrderListFragment : SettingFragment
    {
        /// <summary>
        /// -1 means no group is expanded.
        /// </summary>
        public int SelectedGroup = -1;
        /// <summary>
        /// Passed to Utilities.WriteToFile when the order and draft-to-cart requests are logged.
        /// The special-order download log uses the fragment's Context property instead.
        /// </summary>
        Context context;
        /// <summary>
        /// Created on the first ShowLoader call and reused after that. ShowLoader, HideLoader,
        /// OnDestroy and the nested web client's OnPageFinished all act on this same dialog.
        /// </summary>
        private ProgressDialog progressBar;

        /// <summary>
        /// The adapter receives this view along with the data. The group-expand handler and the
        /// scroll-to-top button also drive it.
        /// </summary>
        public ExpandableListView listView;

        /// <summary>
        /// emptyView replaces the list when the adapter has no groups. rlFullview holds the image
        /// pager and rlWebControl holds the PDF web view, and HideFullScreen hides both.
        /// </summary>
        RelativeLayout emptyView,mainLayout,rlFullview,rlWebControl;

        /// <summary>
        /// Loads the PDF viewer page in ShowGridView. Its client is the nested WebViewClient, which
        /// hides the loader when the page finishes.
        /// </summary>
        WebView webView;
        /// <summary>
        /// ShowLargeImage gives it a fresh adapter each time, so the pages from an earlier call are
        /// replaced.
        /// </summary>
        ViewPager viewPager;

        /// <summary>
        /// Replaced by the background load with whatever local storage holds after the sync. This
        /// list and orderItemList are what the adapter is built from.
        /// </summary>
        List<PCOrder> orderList = new List<PCOrder>();
        /// <summary>
        /// Order items keyed by OrderGuid, passed to the adapter with orderList.
        /// </summary>
        private Dictionary<string, List<PCOrderItem>> orderItemList = new Dictionary<string, List<PCOrderItem>>();
        /// <summary>
        /// Stays null until the background load reaches the UI-thread callback. FilterEvent depends
        /// on it being set.
        /// </summary>
        PListOrderListAdapter onlineAdapter;
        /// <summary>
        /// Scrolls the list back to the first row. It is hidden whenever the list is empty.
        /// </summary>
        private FloatingActionButton fabMoveToTop;
        /// <summary>
        /// Only defers to the base class and adds no behaviour of its own.
        /// </summary>
        public override void OnAttach(Activity paramActivity)
        {
            base.OnAttach(paramActivity);
        }

        /// <summary>
        /// Runs each time the fragment comes back to the foreground, so the menu is rebuilt for
        /// this screen on every return.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            // This records which fragment is current, then rebuilds the options menu for it.
            BaseFragmentActivity.fragmentName = "ParOrderListFragment";
            Activity.InvalidateOptionsMenu();
        }

        /// <summary>
        /// The pager shows the images starting at position, and IsImageZoom is set. HideFullScreen
        /// clears it again. Any exception is swallowed and the full view stays as it was.
        /// </summary>
        public void ShowLargeImage(string[] imageList, int position, int Reference)
        {
            try
            {
                // Reference is passed straight to the pager adapter together with the image paths.
                viewPager.Adapter = new WizardPagerAdapter(Context, imageList, Reference);
                // The true argument makes the pager scroll smoothly to the requested page.
                viewPager.SetCurrentItem(position, true);
                rlFullview.Visibility = ViewStates.Visible;
                // This flag is shared through Utilities. HideFullScreen sets it back to false.
                Utilities.IsImageZoom = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// async void, so callers can't await it or see its exceptions. Everything is therefore
        /// caught inside. The request's query sends type=10 and the order's GUID as ID.
        /// </summary>
        public async void ShowGridView(PCOrder order)
        {
            try
            {
                // Nothing is shown when the call fails or reports failure, and exceptions are only
                // reported to Crashes.
                var response = await GlobalVariable.ServiceGetCall<PDFResponse>(AppMethods.DownloadPDF, "?type=10&ID=" + order.OrderGuid, false);
                if (response != null && response.IsSuccess)
                {
                    // The loader is shown only when a PDF is available. OnPageFinished hides it.
                    ShowLoader();
                    // The container is shown before the page loads, so the loader dialog sits over
                    // an empty web view until OnPageFinished.
                    rlWebControl.Visibility = ViewStates.Visible;
                    // response.Result is taken to be a file name and is appended to a fixed
                    // repository path.
                    string FilePath = "http://orders.example/Repo/temp/" + response.Result;
                    // The PDF is shown through the Google Docs viewer in embedded mode, with the
                    // file URL appended. JavaScript must be on for the viewer and for the script
                    // run when the page finishes.
                    string url = "http://docs.google.com/gview?embedded=true&url=" + FilePath;
                    webView.Settings.JavaScriptEnabled = true;
                    // This is the nested WebViewClient class below, not the Android one. Passing
                    // this lets its OnPageFinished call back into the fragment.
                    webView.SetWebViewClient(new WebViewClient(this));
                    webView.LoadUrl(url);
                    // This is set for the PDF view as well, so HideFullScreen closes whichever
                    // view is open.
                    Utilities.IsImageZoom = true;
                }
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
            }
        }

        /// <summary>
        /// Runs before OnCreateView and OnViewCreated, so the dialog is already up when the
        /// background load starts.
        /// </summary>
        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Sets the toolbar title through the base class.
            setToolbarTitle("Special Order List");
            // The loader is shown before the view exists and stays until the list has loaded or
            // loading fails.
            ShowLoader();
        }

        /// <summary>
        /// The dialog is created once and reused. It can't be cancelled, so it stays until
        /// HideLoader dismisses it.
        /// </summary>
        private void ShowLoader()
        {
            // First call: the dialog is built and shown. Later calls reuse the same object.
            if (progressBar == null)
            {
                // Activity is the host activity. It must be attached by the time OnCreate runs.
                progressBar = new ProgressDialog(Activity);
                progressBar.SetMessage(GetString(Resource.String.text_loading));
                progressBar.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressBar.Indeterminate = true;
                progressBar.SetCancelable(false);
                progressBar.Show();
            }
            else
            {
                // Skips Show when the dialog is already visible, so repeated calls don't show it
                // twice.
                if (!progressBar.IsShowing)
                {
                    progressBar.Show();
                }
            }
        }

        /// <summary>
        /// attachToRoot is false because the fragment manager adds the returned view to the
        /// container itself.
        /// </summary>
        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            // The layout must contain every id that OnViewCreated looks up.
            return layoutInflater.Inflate(Resource.Layout.FragmentOrderList, viewGroup, false);

        }

        /// <summary>
        /// Looks up the views, starts the sync-and-load task, and wires the list events. The
        /// handlers are attached at once and do not wait for the task, so they exist before any
        /// adapter is set.
        /// </summary>
        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            emptyView = view.FindViewById<RelativeLayout>(Resource.Id.rlEmpty);
            mainLayout = view.FindViewById<RelativeLayout>(Resource.Id.mainLayout);
            rlFullview = view.FindViewById<RelativeLayout>(Resource.Id.rlFullview);
            rlWebControl = view.FindViewById<RelativeLayout>(Resource.Id.rlWebControl);
            webView = view.FindViewById<WebView>(Resource.Id.webView);
            viewPager = view.FindViewById<ViewPager>(Resource.Id.viewPager);
            // Only the pager itself is made visible. Whether it can be seen depends on rlFullview,
            // which ShowLargeImage turns on.
            viewPager.Visibility = ViewStates.Visible;
            listView = view.FindViewById<ExpandableListView>(Resource.Id.listView);
            fabMoveToTop = view.FindViewById<FloatingActionButton>(Resource.Id.fabMoveToTop);
            // Everything in this lambda runs off the UI thread until RunOnUiThread. The task is
            // not awaited, so OnViewCreated returns while syncing is still going on.
            Task.Run(async () =>
            {
                try
                {
                    // Without a connection, every upload and the download are skipped, and only
                    // local data is shown.
                    if (Utilities.IsInternetConnection(Activity.ApplicationContext))
                    {
                        try
                        {
                            // Each order returned here becomes one OrderRequest and one save call
                            // below. A null result skips straight to the draft-to-cart step.
                            var order = MainApplication.dataService.SendOrderToLive();
                            if (order != null)
                            {
                                foreach (var o in order)
                                {
                                    // The item list, the image list and the detail start empty and
                                    // are filled in by the steps below. OrderStatusId is always
                                    // sent as 18.
                                    OrderRequest request = new OrderRequest
                                    {
                                        CustomerID = o.CustomerID,
                                        IsDraft = o.IsDraft,
                                        OrderGuid = o.OrderGuid,
                                        OrderNo = o.OrderNo,
                                        OrderStatusId = 18,
                                        Comment = o.Comment,
                                        IsExhibition = o.IsExhibition,
                                        list = new List<OrderItemRequest>(),
                                        imageDetail = new List<string>(),
                                        orderDetail = new OrderDetailRequest()
                                    };

                                    // Built fresh for each order, so items from one order never
                                    // carry over into the next request.
                                    List<OrderItemRequest> lst = new List<OrderItemRequest>();
                                    // Items are looked up by this order's GUID. A null result
                                    // sends an empty item list.
                                    var items = MainApplication.dataService.GetOrderItemListOrderWise(o.OrderGuid);
                                    if (items != null)
                                    {
                                        foreach (var i in items)
                                        {
                                            // The local Qty1 is sent as Qty. The other quantities
                                            // and weights keep the same names.
                                            lst.Add(new OrderItemRequest
                                            {
                                                Comment = i.Comment,
                                                FSID = i.FSID,
                                                ProductType = i.ProductType,
                                                Qty = i.Qty1,
                                                Qty2 = i.Qty2,
                                                Qty3 = i.Qty3,
                                                SrNo = i.SrNo,
                                                Weight = i.Weight,
                                                Weight2 = i.Weight2,
                                                Weight3 = i.Weight3
                                            });
                                        }
                                    }

                                    // Replaces the empty list set in the initializer, even when no
                                    // items were found.
                                    request.list = lst;

                                    // Only the first stored detail row per order is sent. When
                                    // there is none, an empty OrderDetailRequest is sent.
                                    var orderDetail = MainApplication.dataService.GetOrderDetailListOrderWise(o.OrderGuid).FirstOrDefault();
                                    // Stays an empty request when the order has no stored detail
                                    // row, and that empty object is still sent.
                                    OrderDetailRequest oDetail = new OrderDetailRequest();
                                    if (orderDetail != null)
                                    {

                                        // Each attachment has its own try block. A missing or
                                        // unreadable file empties only that field, so no device
                                        // path is sent, and the other attachments still upload.
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(orderDetail.AttachedFile2))
                                            {

                                                // FileMode.Open throws when the file doesn't exist,
                                                // and the catch below then clears the field.
                                                FileStream fileStream = System.IO.File.Open(orderDetail.AttachedFile2, FileMode.Open);
                                                using (Stream stream = fileStream)
                                                {
                                                    // The server name is the last '/'-separated part of
                                                    // the local path, e.g. ".../Pictures/a1.jpg" uploads
                                                    // as "a1.jpg".
                                                    var file2 = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + fileStream.Name.Split('/')[fileStream.Name.Split('/').Length - 1], stream);
                                                    if (file2 != null && string.IsNullOrEmpty(file2.error))
                                                    {
                                                        // The local path is replaced by the server's
                                                        // filename only when the upload reports no error.
                                                        // Otherwise the local path is sent unchanged in the
                                                        // request.
                                                        orderDetail.AttachedFile2 = file2.Filename;
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception)
                                        {
                                            // Covers both an unopenable file and a failed upload
                                            // call.
                                            orderDetail.AttachedFile2 = string.Empty;
                                        }

                                        try
                                        {
                                            if (!string.IsNullOrEmpty(orderDetail.AttachedFile))
                                            {

                                                // Same open-upload-replace pattern as AttachedFile2,
                                                // applied to the first attachment.
                                                FileStream fileStream = System.IO.File.Open(orderDetail.AttachedFile, FileMode.Open);
                                                using (Stream stream = fileStream)
                                                {
                                                    var file = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + fileStream.Name.Split('/')[fileStream.Name.Split('/').Length - 1], stream);
                                                    if (file != null && string.IsNullOrEmpty(file.error))
                                                    {
                                                        orderDetail.AttachedFile = file.Filename;
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception)
                                        {
                                            // Only AttachedFile is cleared. The fields already
                                            // processed keep their values.
                                            orderDetail.AttachedFile = string.Empty;
                                        }

                                        try
                                        {
                                            // The same pattern is applied to the first stamp image
                                            // path.
                                            if (!string.IsNullOrEmpty(orderDetail.OPStampImageUrl))
                                            {

                                                // The path stored in the detail row is opened
                                                // directly as a local file.
                                                FileStream fileStream = System.IO.File.Open(orderDetail.OPStampImageUrl, FileMode.Open);
                                                using (Stream stream = fileStream)
                                                {
                                                    var file = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + fileStream.Name.Split('/')[fileStream.Name.Split('/').Length - 1], stream);
                                                    if (file != null && string.IsNullOrEmpty(file.error))
                                                    {
                                                        // Only a successful upload swaps the local path for
                                                        // the returned server file name.
                                                        orderDetail.OPStampImageUrl = file.Filename;
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception)
                                        {
                                            // On an exception the field is sent as an empty
                                            // string, not as the device path.
                                            orderDetail.OPStampImageUrl = string.Empty;
                                        }

                                        try
                                        {
                                            // The last of the four detail attachments goes through
                                            // the same pattern.
                                            if (!string.IsNullOrEmpty(orderDetail.DallavelStampImageUrl))
                                            {

                                                FileStream fileStream = System.IO.File.Open(orderDetail.DallavelStampImageUrl, FileMode.Open);
                                                using (Stream stream = fileStream)
                                                {
                                                    var file = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + fileStream.Name.Split('/')[fileStream.Name.Split('/').Length - 1], stream);
                                                    if (file != null && string.IsNullOrEmpty(file.error))
                                                    {
                                                        // As with the others, the path changes only when the
                                                        // upload returns no error.
                                                        orderDetail.DallavelStampImageUrl = file.Filename;
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception)
                                        {
                                            // Once this runs, each attachment field holds a server
                                            // name, the unchanged local path, or an empty string.
                                            orderDetail.DallavelStampImageUrl = string.Empty;
                                        }



                                        // This is built after the four uploads, so the attachment
                                        // and stamp fields carry server filenames where the
                                        // uploads succeeded.
                                        oDetail = new OrderDetailRequest
                                        {
                                            AdDetail = orderDetail.AdDetail,
                                            AdMotaColor = orderDetail.AdMotaColor,
                                            AdNana = orderDetail.AdNana,
                                            BLLength = orderDetail.BLLength,
                                            CashDate = orderDetail.CashDate,
                                            DeliveryDate = orderDetail.DeliveryDate,
                                            GBlLength = orderDetail.GBlLength,
                                            GRLength1 = orderDetail.GRLength1,
                                            GRLength2 = orderDetail.GRLength2,
                                            ImpNote = orderDetail.ImpNote,
                                            IsHm = orderDetail.IsHm,
                                            Kundan = orderDetail.Kundan,
                                            LatakanDetail = orderDetail.LatakanDetail,
                                            LoopDetail = orderDetail.LoopDetail,
                                            LRLength1 = orderDetail.LRLength1,
                                            LRLength2 = orderDetail.LRLength2,
                                            MinaDetail = orderDetail.MinaDetail,
                                            Note1 = orderDetail.Note1,
                                            OrderDate = orderDetail.OrderDate,
                                            PartyCode = orderDetail.PartyCode,
                                            SubPartyCode = orderDetail.Extra3,
                                            PartyEmail = orderDetail.PartyEmail,
                                            PartyName = orderDetail.PartyName,
                                            PartyPhone = orderDetail.PartyPhone,
                                            PartyStamp = orderDetail.PartyStamp,
                                            PartyTouch = orderDetail.PartyTouch,
                                            DallavelStamp = orderDetail.DallavelStamp,
                                            DallavelTouch = orderDetail.DallavelTouch,
                                            PatchBhungaliDetail = orderDetail.PatchBhungaliDetail,
                                            RohdiumType = orderDetail.RohdiumType,
                                            Override = orderDetail.Override,
                                            CustomerPartyFormGUID = orderDetail.CustomerPartyFormGUID,
                                            JewellersName = orderDetail.JewellersName,
                                            PartyAddress = orderDetail.PartyAddress,
                                            City = orderDetail.City,
                                            State = orderDetail.State,
                                            AttachedFile = orderDetail.AttachedFile,
                                            AttachedFile2 = orderDetail.AttachedFile2,
                                            ReferenceBy = orderDetail.ReferenceBy,
                                            DallavelStampImageUrl = orderDetail.DallavelStampImageUrl,
                                            OPStampImageUrl = orderDetail.OPStampImageUrl



                                        };
                                    }
                                    // Set after the uploads, so it carries whatever file names the
                                    // four blocks left in place.
                                    request.orderDetail = oDetail;

                                    // Only the ImageUrl paths are kept. They are uploaded in
                                    // stored order, so ImageList keeps the same order as the local
                                    // rows.
                                    var images = MainApplication.dataService.GetOrderImages(o.OrderGuid).Select(x => x.ImageUrl).ToList();
                                    List<string> ImageList = new List<string>();
                                    // Set by any upload that returns null or an error, and checked
                                    // once all images have been tried.
                                    bool imageUploadFailed = false;
                                    foreach (string item in images)
                                    {

                                        try
                                        {
                                            // A missing file makes this throw, and the catch below
                                            // adds the local path.
                                            FileStream fileStream = System.IO.File.Open(item, FileMode.Open);
                                            using (Stream stream = fileStream)
                                            {
                                                var file = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + fileStream.Name.Split('/')[fileStream.Name.Split('/').Length - 1], stream);
                                                if (file != null && string.IsNullOrEmpty(file.error))
                                                {
                                                    // The server file name goes into the request in
                                                    // place of the local path.
                                                    ImageList.Add(file.Filename);
                                                }
                                                else
                                                {
                                                    // The loop keeps going, so the remaining images are
                                                    // still uploaded before the order is skipped.
                                                    imageUploadFailed = true;
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // If an image can't be opened or the upload throws,
                                            // its local path is sent instead of a server filename.
                                            // An upload that returns an error leaves the order
                                            // queued for the next sync.
                                            ImageList.Add(item);
                                        }

                                    }

                                    // Set before the failure check, but the request is dropped
                                    // anyway when a failure was flagged.
                                    request.imageDetail = ImageList;
                                    if (imageUploadFailed)
                                    {
                                        // Moves on to the next queued order. Nothing is logged or
                                        // sent for this one.
                                        continue;
                                    }

                                    // The serialized text is used only for the log file. The save
                                    // call below receives the request object itself.
                                    var requestData = DataSerializer.Serialize(request);
                                    // The endpoint name and the serialized request are written to
                                    // a file before the call is made.
                                    Utilities.WriteToFile(AppMethods.SaveOrder + "\n" + requestData, context);
                                    // Unlike the other calls, the save goes through
                                    // ServiceCallOrder rather than ServiceCalls.
                                    var orderResponse = await GlobalVariable.ServiceCallOrder(AppMethods.SaveOrder, request);
                                    // Result is a collection, and every order in it is written
                                    // locally. All of them replace the one local order o.
                                    if (orderResponse != null && orderResponse.IsSuccess && orderResponse.Result != null)
                                    {
                                        // Each returned order is converted into the local Order,
                                        // OrderItem and OrderDetail shapes and saved.
                                        foreach (var r in orderResponse.Result)
                                        {

                                            // OrderDate is the device time at the moment of
                                            // saving, not a date from the server.
                                            Order o1 = new Order
                                            {
                                                Comment = r.Comment,
                                                CustomerID = r.CustomerID,
                                                IsDraft = r.IsDraft,
                                                OrderDate = DateTime.Now,
                                                OrderGuid = r.OrderGuid,
                                                OrderNo = r.OrderNo,
                                                OrderStatusId = r.OrderStatusId,
                                                UserID = r.UserID,
                                                IsExhibition = r.IsExhibition
                                            };
                                            // Filled from the server's item list. It is saved even
                                            // when empty.
                                            List<OrderItem> lst1 = new List<OrderItem>();
                                            // A null item list in the response saves an empty list
                                            // rather than throwing.
                                            if (r.list != null)
                                            {
                                                foreach (var i in r.list)
                                                {
                                                    // The reverse of the request mapping: the server's
                                                    // Qty goes back into Qty1.
                                                    lst1.Add(new OrderItem
                                                    {
                                                        Comment = i.Comment,
                                                        FSID = i.FSID,
                                                        OrderGuid = i.OrderGuid,
                                                        ProductType = i.ProductType,
                                                        Qty1 = i.Qty,
                                                        Qty2 = i.Qty2,
                                                        Qty3 = i.Qty3,
                                                        SrNo = i.SrNo,
                                                        Weight = i.Weight,
                                                        Weight2 = i.Weight2,
                                                        Weight3 = i.Weight3
                                                    });
                                                }
                                            }

                                            // An OrderDetail is saved even when the server sent
                                            // none. In that case all its fields keep their
                                            // defaults.
                                            var oDetail1 = new OrderDetail();
                                            if (r.orderDetail != null)
                                            {
                                                // The server's detail is copied field by field into
                                                // the local model.
                                                oDetail1.PartyCode = r.orderDetail.PartyCode;
                                                // SubPartyCode is stored in Extra3, matching how it
                                                // was read when the request was built.
                                                oDetail1.Extra3 = r.orderDetail.SubPartyCode;
                                                oDetail1.PartyName = r.orderDetail.PartyName;
                                                oDetail1.PartyStamp = r.orderDetail.PartyStamp;
                                                oDetail1.DallavelStamp = r.orderDetail.DallavelStamp;
                                                oDetail1.PartyTouch = r.orderDetail.PartyTouch;
                                                oDetail1.DallavelTouch = r.orderDetail.DallavelTouch;
                                                oDetail1.OPStampImageUrl = r.orderDetail.OPStampImageUrl;
                                                oDetail1.DallavelStampImageUrl = r.orderDetail.DallavelStampImageUrl;
                                                oDetail1.PartyEmail = r.orderDetail.PartyEmail;
                                                oDetail1.PartyPhone = r.orderDetail.PartyPhone;
                                                oDetail1.ReferenceBy = r.orderDetail.ReferenceBy;
                                                oDetail1.JewellersName = r.orderDetail.JewellersName;
                                                oDetail1.PartyAddress = r.orderDetail.PartyAddress;
                                                oDetail1.City = r.orderDetail.City;
                                                oDetail1.State = r.orderDetail.State;
                                                oDetail1.AttachedFile = r.orderDetail.AttachedFile;
                                                oDetail1.AttachedFile2 = r.orderDetail.AttachedFile2;
                                                oDetail1.ReferenceBy = r.orderDetail.ReferenceBy;
                                                oDetail1.OrderDate = r.orderDetail.OrderDate;
                                                oDetail1.CashDate = r.orderDetail.CashDate;
                                                oDetail1.DeliveryDate = r.orderDetail.DeliveryDate;
                                                oDetail1.GRLength1 = r.orderDetail.GRLength1;
                                                oDetail1.LRLength1 = r.orderDetail.LRLength1;
                                                oDetail1.BLLength = r.orderDetail.BLLength;
                                                oDetail1.GBlLength = r.orderDetail.GBlLength;
                                                oDetail1.LatakanDetail = r.orderDetail.LatakanDetail;
                                                oDetail1.LoopDetail = r.orderDetail.LoopDetail;
                                                oDetail1.PatchBhungaliDetail = r.orderDetail.PatchBhungaliDetail;
                                                oDetail1.Kundan = r.orderDetail.Kundan;
                                                oDetail1.IsHm = r.orderDetail.IsHm;
                                                oDetail1.Override = r.orderDetail.Override;
                                                oDetail1.AdDetail = r.orderDetail.AdDetail;
                                                oDetail1.AdNana = r.orderDetail.AdNana;
                                                oDetail1.AdMotaColor = r.orderDetail.AdMotaColor;
                                                oDetail1.RohdiumType = r.orderDetail.RohdiumType;
                                                oDetail1.MinaDetail = r.orderDetail.MinaDetail;
                                                oDetail1.ImpNote = r.orderDetail.ImpNote;
                                                oDetail1.Note1 = r.orderDetail.Note1;
                                                // The four Master fields start with the same values
                                                // the server returned for touch and stamp.
                                                oDetail1.PartyTouchMaster = r.orderDetail.PartyTouch;
                                                oDetail1.DallavelTouchMaster = r.orderDetail.DallavelTouch;
                                                oDetail1.PartyStampMaster = r.orderDetail.PartyStamp;
                                                oDetail1.DallavelStampMaster = r.orderDetail.DallavelStamp;
                                                oDetail1.CustomerPartyFormGUID = r.orderDetail.CustomerPartyFormGUID;
                                                // The detail is linked by the GUID the server
                                                // returned, not by the device GUID o.OrderGuid.
                                                oDetail1.OrderGuid = r.orderDetail.OrderGuid;
                                            }
                                            // The local order is replaced by the server's version.
                                            // The row keyed by the device OrderGuid is removed
                                            // before the returned order, items and detail are
                                            // saved, so the list never holds both copies.
                                            MainApplication.dataService.RemoveOrderList(o.OrderGuid);
                                            // Saved under the server's OrderGuid, which may differ
                                            // from the device's.
                                            MainApplication.dataService.SaveOrderList(o1);
                                            MainApplication.dataService.SaveOrderItemList(lst1);
                                            MainApplication.dataService.SaveOrderDetailList(oDetail1);
                                            // If the server returned a different party-form GUID,
                                            // local party forms still pointing at the GUID that
                                            // was sent are repointed to the new one. oDetail holds
                                            // the value the device sent, so the comparison is
                                            // against the device's own GUID.
                                            if (r.orderDetail != null && r.orderDetail.CustomerPartyFormGUID != oDetail.CustomerPartyFormGUID)
                                            {
                                                // The first argument is the GUID the device sent and
                                                // the second is the one the server returned.
                                                MainApplication.dataService.UpdateOCustomerPartyForm(oDetail.CustomerPartyFormGUID, r.orderDetail.CustomerPartyFormGUID);
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // A null response or a null message skips this branch and
                                        // leaves the order stored locally.
                                        if (orderResponse != null && !orderResponse.IsSuccess && orderResponse.Message != null)
                                        {
                                            // These two server messages are taken as final, so the
                                            // local order is dropped and not resent on every sync.
                                            // The match ignores case. Any other failure, or a null
                                            // response, leaves the order queued for the next sync.
                                            if (orderResponse.Message.ToLower().Contains("order not created") || orderResponse.Message.ToLower().Contains("orderguid can not be duplicate"))
                                            {
                                                // Only the local order row is removed here. Nothing
                                                // else is touched in this branch.
                                                MainApplication.dataService.RemoveOrderList(o.OrderGuid);
                                            }
                                        }
                                    }
                                }
                            }


                            // Draft-to-cart runs after the order uploads and inside the same try
                            // block. An exception during the uploads skips this step for the
                            // current sync.
                            var draft2CartOrders = MainApplication.dataService.GetDraft2CartOrderList();
                            // A null result skips this step. An empty list means no calls are
                            // made.
                            if (draft2CartOrders != null)
                            {
                                foreach (var o in draft2CartOrders)
                                {
                                    // Only the OrderGuid is sent for a draft-to-cart move.
                                    MoveDraftToCartRequest request = new MoveDraftToCartRequest
                                    {
                                        OrderGuid = o.OrderGuid
                                    };
                                    var requestData = DataSerializer.Serialize(request);
                                    // Logged before the call, in the same endpoint-then-body form
                                    // as the order save.
                                    Utilities.WriteToFile(AppMethods.DraftToCart + "\n" + requestData, context);
                                    // Goes through ServiceCalls with BaseResponse, so only
                                    // IsSuccess is checked.
                                    var draftCart = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.DraftToCart, request);
                                    if (draftCart != null && draftCart.IsSuccess)
                                    {
                                        // The local entry is removed only when the server
                                        // confirms. Failed moves stay queued and are retried on
                                        // the next sync.
                                        MainApplication.dataService.RemoveOrderList(o.OrderGuid);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // One handler covers both the order uploads and the draft moves. The
                            // download below sits outside it, so it still runs.
                            Crashes.TrackError(ex);
                        }


                        // LastSyncDate is set to a century before the current device time, so the
                        // request is for changes since then and not since any stored sync time.
                        OrderListRequest request1 = new OrderListRequest
                        {
                            LastSyncDate = DateTime.Now.AddYears(-100)
                        };

                        var requestData1 = DataSerializer.Serialize(request1);
                        // Logs the list request in the same endpoint-newline-body form, using the
                        // Context property.
                        Utilities.WriteToFile(AppMethods.PCOrderList + "\n" + requestData1, Context);
                        // The response's Result.aaData holds the orders, and each order carries
                        // its own item list.
                        var OrderResChangedResponse = await GlobalVariable.ServiceCalls<PCOrderListResponse>(AppMethods.PCOrderList, request1);
                        // The else branch handles only a null response or IsSuccess false. A
                        // success with a null Result or aaData does nothing.
                        if (OrderResChangedResponse != null && OrderResChangedResponse.IsSuccess)
                        {
                            if (OrderResChangedResponse.Result != null)
                            {
                                if (OrderResChangedResponse.Result.aaData != null)
                                {
                                    // Both lists are built in full before storage is touched, so
                                    // an exception inside this loop leaves the stored list as it
                                    // was.
                                    List<PCOrder> orderlist = new List<PCOrder>();
                                    List<PCOrderItem> orderItemslist = new List<PCOrderItem>();
                                    foreach (var item in OrderResChangedResponse.Result.aaData)
                                    {
                                        // Only these seven order fields are stored locally.
                                        var order = new PCOrder
                                        {
                                            IsDraft = item.IsDraft,
                                            OrderDate = item.OrderDate,
                                            OrderGuid = item.OrderGuid,
                                            WorkOrderNo = item.WorkOrderNo,
                                            OrderNo = item.OrderNo,
                                            OrderStatusId = item.OrderStatusId,
                                            OrderCategory = item.OrderCategory
                                        };
                                        // The order is added before its items are read. If an item
                                        // list is null, the throw still comes before any save.
                                        orderlist.Add(order);
                                        // Each order is expected to carry a non-null item list. A
                                        // null list throws and ends the whole load in the outer
                                        // catch.
                                        foreach (var i in item.list)
                                        {
                                            // OrderGuid is taken from the item's UniqueGUID.
                                            // LivePOrderGuid holds the parent order's GUID.
                                            var orderItem = new PCOrderItem
                                            {
                                                Comment = i.Comment,
                                                FSID = i.FSID,
                                                CustomerCode = i.CustomerCode,
                                                ProductType = i.ProductType,
                                                Qty = i.Qty,
                                                Qty2 = i.Qty2,
                                                Qty3 = i.Qty3,
                                                SrNo = i.SrNo,
                                                Weight1 = i.Weight1,
                                                Weight2 = i.Weight2,
                                                Weight3 = i.Weight3,
                                                AppUserID = i.AppUserID,
                                                Filling = i.Filling,
                                                Kt = i.Kt,
                                                Other = i.Other,
                                                PImage = i.PImage,
                                                Setting = i.Setting,
                                                IsActive = i.IsActive,
                                                OrderGuid = i.UniqueGUID,
                                                LivePOrderGuid = item.OrderGuid,
                                                ApprovedBy = i.ApprovedBy,
                                                ApprovedDate = i.ApprovedDate,
                                                IsApproved = i.IsApproved
                                            };
                                            // All items from all orders go into one flat list that
                                            // is saved in a single call.
                                            orderItemslist.Add(orderItem);
                                        }
                                    }
                                    // Remove-then-save replaces the local special-order list
                                    // wholesale. This happens only when aaData is present, so a
                                    // failed or empty response keeps the previously downloaded
                                    // list.
                                    MainApplication.dataService.RemovePCOrderList();
                                    // Orders are saved before items, directly after the removal.
                                    MainApplication.dataService.SavePCOrderList(orderlist);
                                    MainApplication.dataService.SavePCOrderItemList(orderItemslist);
                                }
                            }
                        }
                        else
                        {
                            // A null response or an empty message shows nothing. Only a non-empty
                            // message produces a toast.
                            if (OrderResChangedResponse != null && !string.IsNullOrEmpty(OrderResChangedResponse.Message))
                            {
                                // Toast must be shown from the UI thread, so the call is posted
                                // there from the background task.
                                Activity.RunOnUiThread(() =>
                                {
                                    // The server's message is appended to a fixed prefix.
                                    Toast.MakeText(this.Context, "Something went wrong! " + OrderResChangedResponse.Message, ToastLength.Long).Show();
                                });

                            }
                        }
                    }




                    // Read from local storage whether or not the device is online, so offline the
                    // last downloaded list is shown.
                    orderList = MainApplication.dataService.GetPCOrderList();

                    // A new dictionary is built each load, so entries from an earlier load never
                    // remain.
                    orderItemList = new Dictionary<string, List<PCOrderItem>>();
                    // A null result from the lookup leaves that order without a key in the
                    // dictionary.
                    foreach (PCOrder order in orderList)
                    {
                        // Items are looked up by each order's GUID in local storage, not taken
                        // from the download.
                        var items = MainApplication.dataService.GetPCOrderItemListOrderWise(order.OrderGuid);
                        if (items != null)
                        {
                            // If two orders share a GUID, the later lookup overwrites the earlier
                            // one in the dictionary.
                            if (orderItemList.ContainsKey(order.OrderGuid))
                            {

                                orderItemList[order.OrderGuid] = items;
                            }
                            else
                            {
                                orderItemList.Add(order.OrderGuid, items);
                            }
                        }
                    }


                    // This runs inside Task.Run, so the adapter and views are touched only on the
                    // UI thread.
                    Activity.RunOnUiThread(() =>
                    {
                        // The adapter is built from this fragment, the activity, the list view and
                        // both collections, with the ParchuranOrder type.
                        onlineAdapter = new PListOrderListAdapter(this, Activity, listView, orderList, orderItemList, Adapters.OrderType.ParchuranOrder);
                        // Setting the adapter is what first fills the list. Until then the list
                        // view is empty.
                        listView.SetAdapter(onlineAdapter);

                        // An empty list hides the list and the scroll-to-top button and shows the
                        // empty view instead.
                        if (onlineAdapter.GroupCount == 0)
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
                        // Hidden only after the views have been updated, so the dialog covers the
                        // whole load.
                        HideLoader();
                    });

                }

                catch (Exception e)
                {
                    // The loader is hidden here too. It can't be cancelled, so the screen would
                    // stay blocked after a failure.
                    Crashes.TrackError(e);
                    // Reached for an exception anywhere in the task that isn't caught further in,
                    // including a null item list in the download.
                    HideLoader();
                }
            });



            // Empty handler: tapping a child row does nothing here.
            listView.ChildClick += (sender, e) =>
            {
            };
            fabMoveToTop.Click += (a, b) =>
            {
                // Smooth-scrolls to the first flat position, which is the first group header.
                listView.SmoothScrollToPosition(0);
            };
            // Keeps only one group open at a time. SelectedGroup starts at -1, so the first expand
            // asks to collapse group -1.
            listView.GroupExpand += (sender, e) =>
            {
                // Collapses the previously expanded group when a different one opens.
                if (e.GroupPosition != SelectedGroup)
                    listView.CollapseGroup(SelectedGroup);
                // Records the newly expanded group so the next expand can collapse it.
                SelectedGroup = e.GroupPosition;
            };

            // Empty handler, so SelectedGroup still names a group after it collapses. Expanding
            // that same group again skips the collapse call.
            listView.GroupCollapse += (sender, e) =>
            {
            };

        }

        /// <summary>
        /// Dismiss keeps the field, so the next ShowLoader shows the same dialog again.
        /// </summary>
        private void HideLoader()
        {
            // Skips the call when no dialog has been created yet.
            if (progressBar != null)
            {
                // Dismiss hides the dialog but keeps the object, so ShowLoader can show it again.
                progressBar.Dismiss();
            }
        }

        /// <summary>
        /// Runs when the fragment is torn down, which may happen while a load or a PDF page is
        /// still in progress.
        /// </summary>
        public override void OnDestroy()
        {
            // The dialog is dismissed so it isn't left showing after the fragment is destroyed.
            HideLoader();
            // Base teardown runs after the dialog is dismissed.
            base.OnDestroy();
        }

        /// <summary>
        /// Hides both the image and the PDF containers whichever one is open, and clears the shared
        /// zoom flag.
        /// </summary>
        public void HideFullScreen()
        {
            rlFullview.Visibility = ViewStates.Gone;
            rlWebControl.Visibility = ViewStates.Gone;
            Utilities.IsImageZoom = false;
        }

        /// <summary>
        /// Inside this class the name WebViewClient refers to this nested type, which shadows
        /// Android.Webkit.WebViewClient. That is why ShowGridView's new WebViewClient(this) builds
        /// this type.
        /// </summary>
        class WebViewClient : Android.Webkit.WebViewClient
        {
            /// <summary>
            /// Kept so OnPageFinished can reach the fragment's private HideLoader.
            /// </summary>
            private ParOrderListFragment fragment;
            public WebViewClient(ParOrderListFragment fragment)
            {
                this.fragment = fragment;
            }
            /// <summary>
            /// Only defers to the base class, so links inside the viewer follow the base
            /// WebViewClient behaviour.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                return base.ShouldOverrideUrlLoading(view, url);
            }
            /// <summary>
            /// May also fire for the javascript: URL loaded inside it. Calling HideLoader again is
            /// harmless because Dismiss runs only on the existing dialog.
            /// </summary>
            public override void OnPageFinished(WebView view, string url)
            {
                // After the viewer page loads, a script hides the first element carrying this
                // class list in the embedded viewer. Only then is the loader hidden.
                view.LoadUrl("javascript:(function() { document.getElementsByClassName('ndfHFb-c4YZDc-GSQQnc-LgbsSe ndfHFb-c4YZDc-to915-LgbsSe VIpgJd-TzA9Ye-eEGnhe ndfHFb-c4YZDc-LgbsSe')[0].style.display='none'; })()");
                // A nested class may call the fragment's private HideLoader.
                fragment.HideLoader();
            }
        }
       

        /// <summary>
        /// Passes the search text to the adapter's filter method.
        /// </summary>
        internal void FilterEvent(string newText)
        {
            // Works only once the adapter exists, which happens at the end of loading.
            onlineAdapter.filter(newText);
        }
    }
}
