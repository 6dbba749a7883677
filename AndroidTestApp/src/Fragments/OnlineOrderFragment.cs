/*
 * Shows the user's orders as a paged, searchable expandable list, after pushing orders queued
 * offline to the server and pulling the server's order list into the local database. OnViewCreated
 * and LoadOrderList run the same background sequence: upload each queued order's files, send the
 * order, replace the local copy with the server's reply, send draft-to-cart moves, fetch the order
 * list and rewrite the local tables. Both then reload the full collections from the database, copy
 * them into the filtered ones, and on the UI thread call Btnfooter, LoadOrders and
 * CheckBtnBackGroud in that order. filter narrows the filtered collections by order number or by
 * design number, using the IDCode map that a background task fills. One progress dialog is shared
 * by all these paths, and two overlays for images and PDFs are closed together by HideFullScreen.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidTestApp.Adapters;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Microsoft.AppCenter.Crashes;
namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// State is kept in three layers: the full collections read from the database, filtered copies
    /// that a search rebuilds, and the slice of the filtered copies shown on the current page. All
    /// item maps are keyed by OrderGuid, so an order and its items are tied only through that
    /// string.
    /// </summary>
    public class OnlineOrderFragment : SettingFragment
    {
        /// <summary>
        /// Passed to Utilities.WriteToFile when the send and draft payloads are logged; the
        /// order-list log call passes the Context property instead.
        /// </summary>
        private Context context;
        /// <summary>
        /// The one dialog shared by every load path. The background tasks change its message
        /// through RunOnUiThread, so it has to exist before they post; OnCreate calls ShowLoader to
        /// make sure it does.
        /// </summary>
        private ProgressDialog progressBar;
        /// <summary>
        /// Gets a new OrderListAdapter on each LoadOrders call. The GroupExpand handler set in
        /// OnViewCreated keeps at most one group open at a time.
        /// </summary>
        public ExpandableListView listView;
        /// <summary>
        /// Holds the page buttons inside the horizontal scroll strip. Btnfooter empties it and adds
        /// a fresh set of buttons each time it runs.
        /// </summary>
        public LinearLayout ll;
        /// <summary>
        /// Made visible by LoadOrders in place of the list when the current page has no groups.
        /// </summary>
        private RelativeLayout emptyView;
        /// <summary>
        /// Overlay for the image pager opened by ShowLargeImage; HideFullScreen hides it together
        /// with the PDF overlay.
        /// </summary>
        private RelativeLayout rlFullview;
        /// <summary>
        /// Overlay holding the WebView that ShowGridView loads; it is shown before the PDF page
        /// starts loading.
        /// </summary>
        private RelativeLayout rlWebControl;
        private ViewPager viewPager;
        private WebView webView;
        private OrderListAdapter onlineAdapter;
        /// <summary>
        /// The orders of the page on screen, a slice of FilteredOrderList. It is handed to the
        /// adapter together with orderItemList.
        /// </summary>
        private List<Order> orderList;
        /// <summary>
        /// Items for the orders in orderList only, keyed by OrderGuid, so the adapter never
        /// receives items for other pages.
        /// </summary>
        private Dictionary<string, List<OrderItem>> orderItemList;
        /// <summary>
        /// This is the number of orders per page. Btnfooter and LoadOrders both read it, so
        /// changing it changes the page count and the slices together.
        /// </summary>
        private int ItemsPerPage = 30;
        /// <summary>
        /// Every order read from the database by the last load. filter reads it but never changes
        /// it, so an empty search can restore the full list from it.
        /// </summary>
        private List<Order> AllOrderList;
        /// <summary>
        /// Items per OrderGuid for the orders whose item lookup returned a list. An order whose
        /// lookup returned null has no key here.
        /// </summary>
        private Dictionary<string, List<OrderItem>> AllOrderItemList;
        /// <summary>
        /// The orders matching the current search, in display order. TotalItems and each page slice
        /// are taken from this list.
        /// </summary>
        private List<Order> FilteredOrderList;
        /// <summary>
        /// Items to show per OrderGuid under the current search. For an order matched only by
        /// design number it holds just the matching items, not the whole order.
        /// </summary>
        private Dictionary<string, List<OrderItem>> FilteredOrderItemList;
        /// <summary>
        /// Scrolls the list back to its first row when clicked. LoadOrders sets it to Gone whenever
        /// a page is built.
        /// </summary>
        private FloatingActionButton fabMoveToTop;
        /// <summary>
        /// Zero-based page on screen. It is set to 0 after each load and each search, and to the
        /// button's index when a page button is clicked.
        /// </summary>
        private int CurrentPageIndex;
        private ArrayAdapter<string> sd;
        /// <summary>
        /// Number of buttons made by the last Btnfooter call. CheckBtnBackGroud loops up to this
        /// value and indexes btns with it, so the two must be set together.
        /// </summary>
        private int noOfBtns;
        private Button[] btns;
        /// <summary>
        /// The count of FilteredOrderList, kept here because Btnfooter derives the page count from
        /// it. It has to be updated before Btnfooter runs, or the buttons reflect the previous
        /// search.
        /// </summary>
        private int TotalItems;
        /// <summary>
        /// This is the index of the expanded group, or -1 when none is expanded.
        /// </summary>
        public int SelectedGroup = -1;
        /// <summary>
        /// This maps FSID to design number, for searching items by design number. It is filled in
        /// the background after each load.
        /// </summary>
        Dictionary<int, string> IDCode = new Dictionary<int, string>();

        public override void OnAttach(Activity paramActivity)
        {
            base.OnAttach(paramActivity);
        }

        public override void OnResume()
        {
            base.OnResume();
            // The host activity reads this name to decide which options menu to build, so the menu
            // is invalidated after it is set.
            BaseFragmentActivity.fragmentName = "OnlineOrderFragment";
            Activity.InvalidateOptionsMenu();
        }

        /// <summary>
        /// This client keeps a reference to the fragment so it can dismiss the loader once the PDF
        /// page has loaded.
        /// </summary>
        private class WebViewClient : Android.Webkit.WebViewClient
        {
            private OnlineOrderFragment fragment;

            public WebViewClient(OnlineOrderFragment fragment)
            {
                this.fragment = fragment;
            }

            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                return base.ShouldOverrideUrlLoading(view, url);
            }

            /// <summary>
            /// When the page finishes loading, a script hides one element of the viewer by class
            /// name, and then the loader is dismissed. The class name is tied to the viewer's
            /// markup.
            /// </summary>
            public override void OnPageFinished(WebView view, string url)
            {
                view.LoadUrl("javascript:(function() { document.getElementsByClassName('ndfHFb-c4YZDc-GSQQnc-LgbsSe ndfHFb-c4YZDc-to915-LgbsSe VIpgJd-TzA9Ye-eEGnhe ndfHFb-c4YZDc-LgbsSe')[0].style.display='none'; })()");
                // LoadUrl with a script returns at once, so HideLoader runs whether or not the
                // script finds its element; a script error stays inside the page and does not keep
                // the loader open.
                fragment.HideLoader();
            }
        }

        /// <summary>
        /// This opens a full-screen pager over the images, starting at position.
        /// Utilities.IsImageZoom is set to true so that HideFullScreen can be reached while the
        /// image view is open.
        /// </summary>
        public void ShowLargeImage(string[] imageList, int position, int Reference)
        {
            // If building the adapter or moving to the position throws, the following lines are
            // skipped, so the overlay is not made visible and the zoom flag is not set. Nothing is
            // reported for this failure.
            try
            {
                viewPager.Adapter = new WizardPagerAdapter(Context, imageList, Reference);
                // position must be an index into imageList; the pager moves to it with the
                // smooth-scroll animation.
                viewPager.SetCurrentItem(position, smoothScroll: true);
                rlFullview.Visibility = ViewStates.Visible;
                Utilities.IsImageZoom = true;
            }
            catch (Exception exception)
            {
            }
        }
        /// <summary>
        /// The server is asked for a PDF of type 10 for this order. When it succeeds, the returned
        /// file name is opened through the Google Docs viewer in the WebView. The loader stays up
        /// until the page has finished loading.
        /// </summary>
        public async void ShowGridView(Order order)
        {
            try
            {
                // The request is awaited before ShowLoader, so no spinner is shown while the
                // server prepares the file. A null response or IsSuccess false returns without any
                // message and leaves the screen as it was.
                var pdf = await GlobalVariable.ServiceGetCall<PDFResponse>(AppMethods.DownloadPDF, "?type=10&ID=" + order.OrderGuid, false);
                if (pdf != null && pdf.IsSuccess)
                {
                    ShowLoader();
                    rlWebControl.Visibility = ViewStates.Visible;
                    // pdf.Result is taken as the server-side file name and appended to a fixed
                    // folder address to form the direct link.
                    string DirectLink = "http://orders.example/Repo/temp/" + pdf.Result;
                    // The direct link is escaped so that it travels as a single url parameter of
                    // the viewer.
                    string url = "https://docs.google.com/gview?embedded=true&url=" + Uri.EscapeDataString(DirectLink);
                    // JavaScript must be enabled both for the viewer page and for the script that
                    // the client injects in OnPageFinished.
                    webView.Settings.JavaScriptEnabled = true;
                    // A new client is set on each call; it holds this fragment so that the loader
                    // can be dismissed when the page finishes loading.
                    webView.SetWebViewClient(new WebViewClient(this));
                    webView.LoadUrl(url);
                    // The same flag is set here as in ShowLargeImage, so HideFullScreen can close
                    // the PDF overlay by the same route.
                    Utilities.IsImageZoom = true;
                }
            }
            catch (Exception ex)
            {
                // Only the error is reported. If it happens after ShowLoader, the dialog stays
                // open until some later HideLoader call.
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// This is a manual reload. It pushes queued offline orders and drafts, then refetches the
        /// full order list and rebuilds page 1. Without a connection it only hides the loader and
        /// keeps the current list.
        /// </summary>
        public void LoadOrderList()
        {
            // ShowLoader creates or shows the dialog on the calling thread, so this method has to
            // be called from the UI thread, before the background task starts.
            ShowLoader();
            // The network and database work below runs on a thread-pool task and the method
            // returns at once. Each dialog, toast and adapter change inside it goes back through
            // Activity.RunOnUiThread.
            Task.Run(async () =>
            {
                try
                {
                    // The connection is checked once, at the start. A connection lost later shows
                    // up as failed calls inside the try blocks below.
                    if (Utilities.IsInternetConnection(Activity.ApplicationContext))
                    {
                        // This inner try covers only the offline send and the draft moves. An
                        // exception here stops the remaining queued orders, but the order list is
                        // still fetched afterwards.
                        try
                        {
                            Activity.RunOnUiThread(() =>
                            {
                                // The dialog belongs to the UI thread, so its message is changed
                                // by posting to it rather than from this task.
                                progressBar.SetMessage("Sending offline order...");
                            });
                            // SendOrderToLive supplies the local orders to send. A null result
                            // skips the whole send loop, and the draft step still runs.
                            var orderList = MainApplication.dataService.SendOrderToLive();
                            if (orderList != null)
                            {
                                foreach (var order in orderList)
                                {
                                    // OrderStatusId 18 is sent for each queued order, whatever
                                    // status is stored locally. The empty list, imageDetail and
                                    // orderDetail set here are replaced further down.
                                    var request = new OrderRequest()
                                    {
                                        CustomerID = order.CustomerID,
                                        IsDraft = order.IsDraft,
                                        OrderGuid = order.OrderGuid,
                                        OrderNo = order.OrderNo,
                                        OrderStatusId = 18,
                                        Comment = order.Comment,
                                        IsExhibition = order.IsExhibition,
                                        list = new List<OrderItemRequest>(),
                                        imageDetail = new List<string>(),
                                        orderDetail = new OrderDetailRequest()
                                    };

                                    // Local items map one to one onto request items. Qty1 is sent
                                    // as Qty, and the item's own OrderGuid is not copied into the
                                    // request.
                                    var list = new List<OrderItemRequest>();
                                    var orderList1 = MainApplication.dataService.GetOrderItemListOrderWise(order.OrderGuid);
                                    if (orderList1 != null)
                                    {
                                        foreach (var item in orderList1)
                                        {
                                            list.Add(new OrderItemRequest()
                                            {
                                                Comment = item.Comment,
                                                FSID = item.FSID,
                                                ProductType = item.ProductType,
                                                Qty = item.Qty1,
                                                Qty2 = item.Qty2,
                                                Qty3 = item.Qty3,
                                                SrNo = item.SrNo,
                                                Weight = item.Weight,
                                                Weight2 = item.Weight2,
                                                Weight3 = item.Weight3,
                                            });
                                        }
                                    }
                                    request.list = list;
                                    // Only the first stored detail row is sent. When there is
                                    // none, orderDetail is null and the request keeps the empty
                                    // OrderDetailRequest created on the next line.
                                    var orderDetail = MainApplication.dataService.GetOrderDetailListOrderWise(order.OrderGuid).FirstOrDefault();
                                    var oDetail = new OrderDetailRequest();
                                    if (orderDetail != null)
                                    {
                                        try
                                        {
                                            // Each attachment is uploaded on its own, and its path
                                            // is replaced with the server file name only on
                                            // success. If the upload fails, the local device path
                                            // is sent in the order; if the file is missing, the
                                            // catch below empties the field.
                                            if (!string.IsNullOrEmpty(orderDetail.AttachedFile2))
                                            {
                                                using (var stream = File.Open(orderDetail.AttachedFile2, FileMode.Open))
                                                {
                                                    // The upload name is the last '/' segment of the
                                                    // stream path. For "/data/x/img_01.jpg" that is
                                                    // "img_01.jpg", which is appended to the upload
                                                    // method.
                                                    var filename = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                    // An upload counts as done when a response arrived
                                                    // and its error field is null or empty; Filename is
                                                    // then the name under which the server stored the
                                                    // file.
                                                    if (filename != null && string.IsNullOrEmpty(filename.error))
                                                    {
                                                        orderDetail.AttachedFile2 = filename.Filename;
                                                    }
                                                }

                                            }

                                        }
                                        catch (Exception exception)
                                        {
                                            orderDetail.AttachedFile2 = string.Empty;
                                        }
                                        // The same upload step is repeated for AttachedFile and
                                        // then for the two stamp images, each in its own try, so a
                                        // failure on one file does not affect the fields of the
                                        // others.
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(orderDetail.AttachedFile))
                                            {
                                                using (var stream = File.Open(orderDetail.AttachedFile, FileMode.Open))
                                                {
                                                    var filename = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                    if (filename != null && string.IsNullOrEmpty(filename.error))
                                                    {
                                                        orderDetail.AttachedFile = filename.Filename;
                                                    }
                                                }

                                            }

                                        }
                                        catch (Exception exception)
                                        {
                                            orderDetail.AttachedFile = string.Empty;
                                        }
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(orderDetail.OPStampImageUrl))
                                            {

                                                using (var stream = File.Open(orderDetail.OPStampImageUrl, FileMode.Open))
                                                {
                                                    var filename = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                    if (filename != null && string.IsNullOrEmpty(filename.error))
                                                    {
                                                        orderDetail.OPStampImageUrl = filename.Filename;
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exception)
                                        {
                                            orderDetail.OPStampImageUrl = string.Empty;
                                        }
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(orderDetail.DallavelStampImageUrl))
                                            {
                                                using (var stream = File.Open(orderDetail.DallavelStampImageUrl, FileMode.Open))
                                                {
                                                    var filename = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                    if (filename != null && string.IsNullOrEmpty(filename.error))
                                                    {
                                                        orderDetail.DallavelStampImageUrl = filename.Filename;
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception exception)
                                        {
                                            orderDetail.DallavelStampImageUrl = string.Empty;
                                        }

                                        // The request detail is built only after all four uploads,
                                        // so it carries whatever each upload step left in its
                                        // field. Extra3 is sent as SubPartyCode, and the save
                                        // reply maps it back the other way.
                                        oDetail = new OrderDetailRequest()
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
                                            OPStampImageUrl = orderDetail.OPStampImageUrl,
                                        };

                                    }
                                    // When no local detail exists, oDetail is still the empty
                                    // object created above, and that empty object is both sent and
                                    // used in the GUID comparison after the save.
                                    request.orderDetail = oDetail;
                                    // GetOrderImages supplies stored paths for this order; only
                                    // ImageUrl is kept, in the order the rows come back.
                                    var ImageList = MainApplication.dataService.GetOrderImages(order.OrderGuid).Select(x => x.ImageUrl).ToList();

                                    var ImageList2 = new List<string>();
                                    // Images are uploaded one at a time, in the same order as
                                    // stored. When the file cannot be opened, the local path is
                                    // kept so the image is not lost from the request. When the
                                    // upload returns an error, though, the image is left out of
                                    // the list.
                                    foreach (var item in ImageList)
                                    {
                                        try
                                        {
                                            using (var stream = File.Open(item, FileMode.Open))
                                            {
                                                var filename = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                if (filename != null && string.IsNullOrEmpty(filename.error))
                                                {
                                                    ImageList2.Add(filename.Filename);
                                                }
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            ImageList2.Add(item);
                                        }
                                    }

                                    request.imageDetail = ImageList2;
                                    // The serialized text is used only for the log file; the
                                    // service call below receives the request object itself.
                                    var serializeOrderRequest = DataSerializer.Serialize<OrderRequest>(request);
                                    // The serialized request is written to a local file before it
                                    // is sent. If the call fails, the last payload can still be
                                    // inspected.
                                    Utilities.WriteToFile(AppMethods.SaveOrder + "\n" + serializeOrderRequest, context);
                                    // Each order's send is awaited before the next one starts, so
                                    // queued orders reach the server one at a time, in the order
                                    // SendOrderToLive returned them.
                                    var Orderresult = await GlobalVariable.ServiceCallOrder(AppMethods.SaveOrder, request);
                                    // The server may answer one request with several orders, and
                                    // each one is stored as a new local order. The local OrderDate
                                    // is set to the time of the sync, not the date the order was
                                    // placed.
                                    if (Orderresult != null && Orderresult.IsSuccess && Orderresult.Result != null)
                                    {
                                        foreach (var order1 in Orderresult.Result)
                                        {
                                            // The local order is built from the server reply, not
                                            // from the queued copy. WorkOrderNo is not set here;
                                            // the order-list step below writes it for any order
                                            // the server returns there.
                                            var orderNew = new Order()
                                            {
                                                Comment = order1.Comment,
                                                CustomerID = order1.CustomerID,
                                                IsDraft = order1.IsDraft,
                                                OrderDate = DateTime.Now,
                                                OrderGuid = order1.OrderGuid,
                                                OrderNo = order1.OrderNo,
                                                OrderStatusId = order1.OrderStatusId,
                                                UserID = order1.UserID,
                                                IsExhibition = order1.IsExhibition
                                            };

                                            // Reply items map Qty back to Qty1, the reverse of the
                                            // mapping used when the request was built.
                                            var orderItemList = new List<OrderItem>();
                                            if (order1.list != null)
                                            {
                                                foreach (var item in order1.list)
                                                {
                                                    orderItemList.Add(new OrderItem()
                                                    {
                                                        Comment = item.Comment,
                                                        FSID = item.FSID,
                                                        OrderGuid = item.OrderGuid,
                                                        ProductType = item.ProductType,
                                                        Qty1 = item.Qty,
                                                        Qty2 = item.Qty2,
                                                        Qty3 = item.Qty3,
                                                        SrNo = item.SrNo,
                                                        Weight = item.Weight,
                                                        Weight2 = item.Weight2,
                                                        Weight3 = item.Weight3,
                                                    });
                                                }
                                            }

                                            // When the reply carries no detail, this empty
                                            // OrderDetail is still saved below.
                                            var orderDetail1 = new OrderDetail();
                                            if (order1.orderDetail != null)
                                            {
                                                orderDetail1.PartyCode = order1.orderDetail.PartyCode;
                                                orderDetail1.Extra3 = order1.orderDetail.SubPartyCode;
                                                orderDetail1.PartyName = order1.orderDetail.PartyName;
                                                orderDetail1.PartyStamp = order1.orderDetail.PartyStamp;
                                                orderDetail1.DallavelStamp = order1.orderDetail.DallavelStamp;
                                                orderDetail1.PartyTouch = order1.orderDetail.PartyTouch;
                                                orderDetail1.DallavelTouch = order1.orderDetail.DallavelTouch;
                                                orderDetail1.OPStampImageUrl = order1.orderDetail.OPStampImageUrl;
                                                orderDetail1.DallavelStampImageUrl = order1.orderDetail.DallavelStampImageUrl;
                                                orderDetail1.PartyEmail = order1.orderDetail.PartyEmail;
                                                orderDetail1.PartyPhone = order1.orderDetail.PartyPhone;
                                                orderDetail1.ReferenceBy = order1.orderDetail.ReferenceBy;
                                                orderDetail1.JewellersName = order1.orderDetail.JewellersName;
                                                orderDetail1.PartyAddress = order1.orderDetail.PartyAddress;
                                                orderDetail1.City = order1.orderDetail.City;
                                                orderDetail1.State = order1.orderDetail.State;
                                                orderDetail1.AttachedFile = order1.orderDetail.AttachedFile;
                                                orderDetail1.AttachedFile2 = order1.orderDetail.AttachedFile2;
                                                orderDetail1.ReferenceBy = order1.orderDetail.ReferenceBy;
                                                orderDetail1.OrderDate = order1.orderDetail.OrderDate;
                                                orderDetail1.CashDate = order1.orderDetail.CashDate;
                                                orderDetail1.DeliveryDate = order1.orderDetail.DeliveryDate;
                                                orderDetail1.GRLength1 = order1.orderDetail.GRLength1;
                                                orderDetail1.LRLength1 = order1.orderDetail.LRLength1;
                                                orderDetail1.BLLength = order1.orderDetail.BLLength;
                                                orderDetail1.GBlLength = order1.orderDetail.GBlLength;
                                                orderDetail1.LatakanDetail = order1.orderDetail.LatakanDetail;
                                                orderDetail1.LoopDetail = order1.orderDetail.LoopDetail;
                                                orderDetail1.PatchBhungaliDetail = order1.orderDetail.PatchBhungaliDetail;
                                                orderDetail1.Kundan = order1.orderDetail.Kundan;
                                                orderDetail1.IsHm = order1.orderDetail.IsHm;
                                                orderDetail1.Override = order1.orderDetail.Override;
                                                orderDetail1.AdDetail = order1.orderDetail.AdDetail;
                                                orderDetail1.AdNana = order1.orderDetail.AdNana;
                                                orderDetail1.AdMotaColor = order1.orderDetail.AdMotaColor;
                                                orderDetail1.RohdiumType = order1.orderDetail.RohdiumType;
                                                orderDetail1.MinaDetail = order1.orderDetail.MinaDetail;
                                                orderDetail1.ImpNote = order1.orderDetail.ImpNote;
                                                orderDetail1.Note1 = order1.orderDetail.Note1;
                                                // These Master fields get the same values as the
                                                // current touch and stamp from the response. Later
                                                // edits can then be compared with what the server
                                                // last held.
                                                orderDetail1.PartyTouchMaster = order1.orderDetail.PartyTouch;
                                                orderDetail1.DallavelTouchMaster = order1.orderDetail.DallavelTouch;
                                                orderDetail1.PartyStampMaster = order1.orderDetail.PartyStamp;
                                                orderDetail1.DallavelStampMaster = order1.orderDetail.DallavelStamp;
                                                orderDetail1.CustomerPartyFormGUID = order1.orderDetail.CustomerPartyFormGUID;
                                                orderDetail1.OrderGuid = order1.orderDetail.OrderGuid;
                                            }

                                            // The offline copy is removed by its local guid, and
                                            // the server's copy is saved in its place. The server
                                            // may return a different OrderGuid, so the local row
                                            // cannot simply be updated.
                                            MainApplication.dataService.RemoveOrderList(order.OrderGuid);
                                            MainApplication.dataService.SaveOrderList(orderNew);
                                            MainApplication.dataService.SaveOrderItemList(orderItemList);
                                            // Only the order, its items and its detail row are
                                            // written in this step. Image rows for the new order
                                            // come from the order-list fetch that follows.
                                            MainApplication.dataService.SaveOrderDetailList(orderDetail1);
                                            // When the server assigns a different customer party
                                            // form GUID, other local records that point to the old
                                            // one are moved to the new one. This comparison uses
                                            // oDetail, so an order without local detail compares
                                            // against a null GUID.
                                            if (order1.orderDetail.CustomerPartyFormGUID != oDetail.CustomerPartyFormGUID)
                                            {
                                                // UpdateOCustomerPartyForm is given the GUID that
                                                // was sent first and the GUID from the reply second.
                                                MainApplication.dataService.UpdateOCustomerPartyForm(oDetail.CustomerPartyFormGUID, order1.orderDetail.CustomerPartyFormGUID);
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // A null reply, a success flag without a result, or a
                                        // failure without a message leaves the order in the queue.
                                        if (Orderresult != null && !Orderresult.IsSuccess && Orderresult.Message != null)
                                        {
                                            // Only these two server messages drop the offline
                                            // order for good. The first is "order not created" and
                                            // the second is a duplicate-guid reply, which means
                                            // the server already holds it. Any other failure
                                            // leaves the order queued for the next sync. The match
                                            // ignores case.
                                            if (Orderresult.Message.ToLower().Contains("order not created") || Orderresult.Message.ToLower().Contains("orderguid can not be duplicate"))
                                            {
                                                MainApplication.dataService.RemoveOrderList(order.OrderGuid);
                                            }
                                        }
                                    }
                                }
                            }

                            // Draft-to-cart requests go out only after the offline orders have
                            // been sent. A draft created offline therefore exists on the server
                            // before it is moved. A draft is removed locally only when the server
                            // confirms success, so a failed one is retried on the next load.
                            var draft2cart = MainApplication.dataService.GetDraft2CartOrderList();
                            if (draft2cart != null)
                            {
                                foreach (var order in draft2cart)
                                {
                                    // The request carries nothing but the OrderGuid of the draft.
                                    var request = new MoveDraftToCartRequest()
                                    {
                                        OrderGuid = order.OrderGuid,
                                    };
                                    var serializeOrderRequest = DataSerializer.Serialize<MoveDraftToCartRequest>(request);
                                    Utilities.WriteToFile(AppMethods.DraftToCart + "\n" + serializeOrderRequest, context);
                                    // The reply is read as a BaseResponse, so IsSuccess is the
                                    // only field checked.
                                    var Orderresult = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.DraftToCart, request);
                                    if (Orderresult != null && Orderresult.IsSuccess)
                                    {
                                        MainApplication.dataService.RemoveOrderList(order.OrderGuid);
                                    }
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            // The error is reported and the method goes on to fetch the order
                            // list.
                            Crashes.TrackError(exception);
                        }

                        Activity.RunOnUiThread(() =>
                        {
                            progressBar.SetMessage("Getting order data");
                        });

                        // This always asks from a hundred years back, whatever sync date is saved,
                        // so a manual reload refetches every order. The initial load in
                        // OnViewCreated sends the saved date instead.
                        var req = new OrderListRequest() { LastSyncDate = DateTime.Now.AddYears(-100) };
                        // The timestamp is taken before the list request is sent. An order changed
                        // on the server while the response is in flight then falls after the saved
                        // date and is fetched again on the next sync.
                        DateTime? lastSyncDate = DateTime.Now;
                        var serializePoOrderListRequest = DataSerializer.Serialize<OrderListRequest>(req);
                        Utilities.WriteToFile(AppMethods.OrderList + "\n" + serializePoOrderListRequest, Context);
                        // A null response takes neither branch below and shows no message; the
                        // list is still rebuilt from the database afterwards.
                        OrderListResponse orderListResponse = await GlobalVariable.ServiceCalls<OrderListResponse>(AppMethods.OrderList, req);
                        if (orderListResponse != null && orderListResponse.IsSuccess)
                        {
                            // A successful response without Result or aaData writes nothing and
                            // leaves the saved sync date unchanged.
                            if (orderListResponse.Result != null && orderListResponse.Result.aaData != null)
                            {
                                var orderList = new List<Order>();
                                var orderDetailList = new List<OrderDetail>();
                                var orderItemList = new List<OrderItem>();
                                var OrderImageList = new List<OrderImages>();
                                // Each server order becomes one Order, its items, its image rows
                                // and one detail row. They are gathered in four lists and written
                                // in batches after the loop, not one by one.
                                foreach (var item in orderListResponse.Result.aaData)
                                {
                                    // UserID comes from the current user's request data, not from
                                    // the server's order. WorkOrderNo is filled only on this path,
                                    // not in the save reply path above.
                                    var order = new Order()
                                    {
                                        Comment = item.Comment,
                                        CustomerID = item.CustomerID,
                                        IsDraft = item.IsDraft,
                                        OrderDate = item.OrderDate,
                                        OrderGuid = item.OrderGuid,
                                        WorkOrderNo = item.WorkOrderNo,
                                        OrderNo = item.OrderNo,
                                        OrderStatusId = item.OrderStatusId,
                                        UserID = GlobalVariable.commanRequest.UserID,
                                        IsExhibition = item.IsExhibition
                                    };
                                    orderList.Add(order);
                                    // item.list and item.imageDetail are enumerated without null
                                    // checks. A null there throws, which ends the task in the
                                    // outer catch before any of the batch saves run.
                                    foreach (var itemDetail in item.list)
                                    {
                                        var orderItem = new OrderItem()
                                        {
                                            Comment = itemDetail.Comment,
                                            FSID = itemDetail.FSID,
                                            OrderGuid = itemDetail.OrderGuid,
                                            ProductType = itemDetail.ProductType,
                                            Qty1 = itemDetail.Qty,
                                            Qty2 = itemDetail.Qty2,
                                            Qty3 = itemDetail.Qty3,
                                            SrNo = itemDetail.SrNo,
                                            Weight = itemDetail.Weight1,
                                            Weight2 = itemDetail.Weight2,
                                            Weight3 = itemDetail.Weight3,
                                        };
                                        orderItemList.Add(orderItem);
                                    }

                                    foreach (var url in item.imageDetail)
                                    {
                                        // Image rows store the URL exactly as the server sent it,
                                        // linked to the order only through OrderGuid.
                                        var imagelist = new OrderImages()
                                        {
                                            ImageUrl = url,
                                            OrderGuid = order.OrderGuid
                                        };


                                        OrderImageList.Add(imagelist);

                                    }

                                    // FormDeliveryDate from the list response becomes
                                    // DeliveryDate. The Master fields are taken as the server
                                    // sends them, unlike the save path, which copies them from the
                                    // current touch and stamp.
                                    var orderDetail = new OrderDetail()
                                    {
                                        AdDetail = item.AdDetail,
                                        AdMotaColor = item.AdMotaColor,
                                        AdNana = item.AdNana,
                                        BLLength = item.BLLength,
                                        CashDate = item.CashDate,
                                        DeliveryDate = item.FormDeliveryDate,
                                        GBlLength = item.GBlLength,
                                        GRLength1 = item.GRLength1,
                                        GRLength2 = item.GRLength2,
                                        ImpNote = item.ImpNote,
                                        IsHm = item.IsHm,
                                        Kundan = item.Kundan,
                                        LatakanDetail = item.LatakanDetail,
                                        LoopDetail = item.LoopDetail,
                                        LRLength1 = item.LRLength1,
                                        LRLength2 = item.LRLength2,
                                        MinaDetail = item.MinaDetail,
                                        Note1 = item.Note1,
                                        OrderDate = item.OrderDate,
                                        OrderGuid = item.OrderGuid,
                                        PartyCode = item.PartyCode,
                                        Extra3 = item.SubPartyCode,
                                        PartyEmail = item.PartyEmail,
                                        PartyName = item.PartyName,
                                        PartyPhone = item.PartyPhone,
                                        PartyStamp = item.PartyStamp,
                                        PartyTouch = item.PartyTouch,
                                        DallavelStamp = item.DallavelStamp,
                                        DallavelTouch = item.DallavelTouch,
                                        PatchBhungaliDetail = item.PatchBhungaliDetail,
                                        RohdiumType = item.RohdiumType,
                                        AttachedFile = item.AttachedFile,
                                        AttachedFile2 = item.AttachedFile2,
                                        City = item.City,
                                        JewellersName = item.JewellersName,
                                        PartyAddress = item.PartyAddress,
                                        ReferenceBy = item.ReferenceBy,
                                        State = item.State,
                                        DallavelStampMaster = item.DallavelStampMaster,
                                        DallavelTouchMaster = item.DallavelTouchMaster,
                                        PartyStampMaster = item.PartyStampMaster,
                                        PartyTouchMaster = item.PartyTouchMaster,
                                        DallavelStampImageUrl = item.DallavelStampImageUrl,
                                        OPStampImageUrl = item.OPStampImageUrl,
                                    };
                                    orderDetailList.Add(orderDetail);
                                }
                                // Every returned order is deleted locally by guid before the batch
                                // insert. This way a re-sent order replaces its stale copy and
                                // does not sit beside it. Items and details for each guid are left
                                // to RemoveOrderListGuID.
                                foreach (var order in orderList)
                                {
                                    MainApplication.dataService.RemoveOrderListGuID(order.OrderGuid);
                                }

                                // Orders, items, details and images are written in that order,
                                // each as one batch call.
                                MainApplication.dataService.SaveOrderList(orderList);
                                MainApplication.dataService.SaveOrderItemList(orderItemList);
                                MainApplication.dataService.SaveOrderDetailList(orderDetailList);
                                MainApplication.dataService.SaveOrderImages(OrderImageList);


                                var settings = MainApplication.sharedPreferences.Edit();
                                // The sync date is saved only after all four tables are written.
                                // A failure in the saves skips this line, and the next sync asks
                                // again from the older date.
                                settings.PutString(GlobalVariable.prefOrderSyncDate, lastSyncDate.ToString());
                                settings.Commit();
                            }

                        }
                        else if (orderListResponse != null && !string.IsNullOrEmpty(orderListResponse.Message))
                        {
                            Activity.RunOnUiThread(() =>
                            {
                                Android.Widget.Toast.MakeText(Context, "Something went wrong! " + orderListResponse.Message, ToastLength.Long).Show();
                            });
                        }

                        Activity.RunOnUiThread(() =>
                        {
                            progressBar.SetMessage(GetString(Resource.String.pleaseWait));
                        });

                        // The lists are rebuilt from the local database, not from the response.
                        // That way orders still waiting in the offline queue appear beside the
                        // synced ones.
                        AllOrderList = MainApplication.dataService.GetOnlineOrderList();
                        // The item map is built from scratch on each load, so orders no longer in
                        // the database also drop out of the map.
                        AllOrderItemList = new Dictionary<string, List<OrderItem>>();

                        // Both collections are copies. filter() can then clear and replace the
                        // filtered ones while the full lists stay untouched.
                        FilteredOrderList = new List<Order>(AllOrderList);

                        // Items are read with one database call per order.
                        foreach (var order in AllOrderList)
                        {
                            var orderitemlist = MainApplication.dataService.GetOrderItemListOrderWise(order.OrderGuid);
                            if (orderitemlist != null)
                            {
                                // The ContainsKey check means that if GetOnlineOrderList returns
                                // the same OrderGuid twice, the later item list replaces the
                                // earlier one instead of throwing.
                                if (AllOrderItemList.ContainsKey(order.OrderGuid))
                                {
                                    AllOrderItemList[order.OrderGuid] = orderitemlist;
                                }
                                else
                                {
                                    AllOrderItemList.Add(order.OrderGuid, orderitemlist);
                                }
                                // Design numbers are looked up on a background task for each order
                                // while the list is built. filter() reads IDCode, so searching by
                                // design number may miss items until these tasks finish. IDCode is
                                // a plain Dictionary written from several tasks, so each use locks it.
                                Task.Run(() =>
                                {
                                    // The product lookup runs outside the lock, so only the writes
                                    // into IDCode are serialized and filter is never blocked by
                                    // the query itself.
                                    var ProductList = MainApplication.dataService.GetOProductGPDesignList(orderitemlist.Select(x => x.FSID).ToList());
                                    lock (IDCode)
                                    {
                                        foreach (var item1 in orderitemlist)
                                        {
                                            if (!IDCode.ContainsKey(item1.FSID))
                                            {
                                                // A design number is added only for an FSID that is
                                                // not already mapped, so the first mapping wins. An
                                                // FSID with no matching product maps to null.
                                                IDCode.Add(item1.FSID, ProductList.Where(x => x.ID == item1.FSID).FirstOrDefault()?.DesignNo);
                                            }
                                        }
                                    }
                                });
                            }

                        }


                        // Taken after the loop, so it has the same keys as AllOrderItemList at
                        // that moment.
                        FilteredOrderItemList = new Dictionary<string, List<OrderItem>>(AllOrderItemList);

                        // TotalItems is written on the background task here, before the UI-thread
                        // block that builds the buttons from it.
                        TotalItems = FilteredOrderList.Count;

                        // Paging and the adapter are touched only on the UI thread. The first page
                        // is selected after the buttons exist.
                        Activity.RunOnUiThread(async () =>
                        {
                            // The lambda is marked async but has no await, so it runs to the end
                            // synchronously on the UI thread.
                            Btnfooter();
                            CurrentPageIndex = 0;
                            // LoadOrders calls HideLoader at its end; on success this reload path
                            // closes the dialog only through that call.
                            LoadOrders();

                            CheckBtnBackGroud(0);
                        });
                    }
                    else
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            HideLoader();
                        });
                    }
                }
                catch (Exception ex)
                {
                    // The loader is closed and the page is not rebuilt; whatever the list showed
                    // before stays on screen.
                    Crashes.TrackError(ex);
                    Activity.RunOnUiThread(() =>
                    {
                        HideLoader();
                    });
                }
            });
        }

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setToolbarTitle("Online Orders");
            // The loader is shown in OnCreate, before the view exists. The load started in
            // OnViewCreated then updates its message and hides it when done.
            ShowLoader();
        }

        /// <summary>
        /// A single dialog is created lazily and reused, so calling this again only shows it again.
        /// It cannot be cancelled, so the user waits until HideLoader runs.
        /// </summary>
        private void ShowLoader()
        {
            if (progressBar == null)
            {
                progressBar = new ProgressDialog(Activity);
                // A new dialog starts with the generic wait message; the sync steps replace it
                // with their own text while they run.
                progressBar.SetMessage(GetString(Resource.String.pleaseWait));
                progressBar.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressBar.Indeterminate = true;
                progressBar.SetCancelable(false);
                progressBar.Show();
            }
            else
            {
                if (!progressBar.IsShowing)
                {
                    progressBar.Show();
                }
            }
        }

        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            return layoutInflater.Inflate(Resource.Layout.fragment_OnlineOrder, viewGroup, false);
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            // All views are looked up before the background task starts, because the task's
            // UI-thread blocks use listView, ll, emptyView and fabMoveToTop.
            emptyView = view.FindViewById<RelativeLayout>(Resource.Id.empty_view_layout);
            rlFullview = view.FindViewById<RelativeLayout>(Resource.Id.full_screen_view);
            rlWebControl = view.FindViewById<RelativeLayout>(Resource.Id.web_view_fragment);
            webView = view.FindViewById<WebView>(Resource.Id.wv_pdf);
            viewPager = view.FindViewById<ViewPager>(Resource.Id.wizard_pager);
            viewPager.Visibility = ViewStates.Visible;
            listView = view.FindViewById<ExpandableListView>(Resource.Id.listView);
            fabMoveToTop = view.FindViewById<FloatingActionButton>(Resource.Id.fabMoveToTop);
            var scrolllist = view.FindViewById<HorizontalScrollView>(Resource.Id.scrollLinearList);

            // The page-button strip is shown before any buttons exist; Btnfooter fills ll once the
            // load completes.
            scrolllist.Visibility = ViewStates.Visible;
            ll = view.FindViewById<LinearLayout>(Resource.Id.scrolllinear);


            // The whole sync runs off the UI thread, and every view or dialog change is posted
            // back with RunOnUiThread. Without a connection, the steps that need the network are
            // skipped, and local orders are still listed from the database.
            Task.Run(async () =>
            {
                // This try has a finally, unlike LoadOrderList, so the dialog is closed on every
                // path of the initial load, including success and the offline case.
                try
                {
                    // Collects the FSIDs of all listed orders so design numbers can be looked up
                    // in one call once the list is built.
                    List<int> FSIDs = new List<int>();

                    // The send and fetch steps below match those in LoadOrderList step for step,
                    // apart from the LastSyncDate sent; a change to one path needs the same change
                    // in the other.
                    if (Utilities.IsInternetConnection(Activity.ApplicationContext))
                    {
                        try
                        {
                            Activity.RunOnUiThread(() =>
                            {
                                progressBar.SetMessage("Sending offline order...");
                            });
                            var orderList = MainApplication.dataService.SendOrderToLive();
                            if (orderList != null)
                            {
                                foreach (var order in orderList)
                                {
                                    var request = new OrderRequest()
                                    {
                                        CustomerID = order.CustomerID,
                                        IsDraft = order.IsDraft,
                                        OrderGuid = order.OrderGuid,
                                        OrderNo = order.OrderNo,
                                        OrderStatusId = 18,
                                        Comment = order.Comment,
                                        IsExhibition = order.IsExhibition,
                                        list = new List<OrderItemRequest>(),
                                        imageDetail = new List<string>(),
                                        orderDetail = new OrderDetailRequest()
                                    };

                                    // Items are put into request form exactly as in LoadOrderList:
                                    // comment, FSID, type, three quantities, serial number and
                                    // three weights.
                                    var list = new List<OrderItemRequest>();
                                    var orderList1 = MainApplication.dataService.GetOrderItemListOrderWise(order.OrderGuid);
                                    if (orderList1 != null)
                                    {
                                        foreach (var item in orderList1)
                                        {
                                            list.Add(new OrderItemRequest()
                                            {
                                                Comment = item.Comment,
                                                FSID = item.FSID,
                                                ProductType = item.ProductType,
                                                Qty = item.Qty1,
                                                Qty2 = item.Qty2,
                                                Qty3 = item.Qty3,
                                                SrNo = item.SrNo,
                                                Weight = item.Weight,
                                                Weight2 = item.Weight2,
                                                Weight3 = item.Weight3,
                                            });
                                        }
                                    }
                                    request.list = list;
                                    // FirstOrDefault is applied straight to the detail lookup, so
                                    // GetOrderDetailListOrderWise must return a list here; a null
                                    // ends the send step in the catch below.
                                    var orderDetail = MainApplication.dataService.GetOrderDetailListOrderWise(order.OrderGuid).FirstOrDefault();
                                    var oDetail = new OrderDetailRequest();
                                    if (orderDetail != null)
                                    {
                                        try
                                        {
                                            // Each of the four files goes through its own try
                                            // block; the upload name is the last '/' segment of
                                            // the stream path, as in LoadOrderList.
                                            if (!string.IsNullOrEmpty(orderDetail.AttachedFile2))
                                            {
                                                using (var stream = File.Open(orderDetail.AttachedFile2, FileMode.Open))
                                                {
                                                    var filename = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                    if (filename != null && string.IsNullOrEmpty(filename.error))
                                                    {
                                                        orderDetail.AttachedFile2 = filename.Filename;
                                                    }
                                                }

                                            }

                                        }
                                        catch (Exception exception)
                                        {
                                            orderDetail.AttachedFile2 = string.Empty;
                                        }
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(orderDetail.AttachedFile))
                                            {
                                                using (var stream = File.Open(orderDetail.AttachedFile, FileMode.Open))
                                                {
                                                    var filename = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                    if (filename != null && string.IsNullOrEmpty(filename.error))
                                                    {
                                                        orderDetail.AttachedFile = filename.Filename;
                                                    }
                                                }

                                            }

                                        }
                                        catch (Exception exception)
                                        {
                                            orderDetail.AttachedFile = string.Empty;
                                        }
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(orderDetail.OPStampImageUrl))
                                            {

                                                using (var stream = File.Open(orderDetail.OPStampImageUrl, FileMode.Open))
                                                {
                                                    var filename = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                    if (filename != null && string.IsNullOrEmpty(filename.error))
                                                    {
                                                        orderDetail.OPStampImageUrl = filename.Filename;
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exception)
                                        {
                                            orderDetail.OPStampImageUrl = string.Empty;
                                        }
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(orderDetail.DallavelStampImageUrl))
                                            {
                                                using (var stream = File.Open(orderDetail.DallavelStampImageUrl, FileMode.Open))
                                                {
                                                    var filename = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                    if (filename != null && string.IsNullOrEmpty(filename.error))
                                                    {
                                                        orderDetail.DallavelStampImageUrl = filename.Filename;
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception exception)
                                        {
                                            orderDetail.DallavelStampImageUrl = string.Empty;
                                        }

                                        // Built only after the four uploads have run, so it
                                        // reflects their results field by field.
                                        oDetail = new OrderDetailRequest()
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
                                            OPStampImageUrl = orderDetail.OPStampImageUrl,
                                        };

                                    }
                                    request.orderDetail = oDetail;
                                    var ImageList = MainApplication.dataService.GetOrderImages(order.OrderGuid).Select(x => x.ImageUrl).ToList();

                                    var ImageList2 = new List<string>();
                                    foreach (var item in ImageList)
                                    {
                                        try
                                        {
                                            using (var stream = File.Open(item, FileMode.Open))
                                            {
                                                var filename = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                if (filename != null && string.IsNullOrEmpty(filename.error))
                                                {
                                                    ImageList2.Add(filename.Filename);
                                                }
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            ImageList2.Add(item);
                                        }
                                    }

                                    // Replaces the empty imageDetail list that the request
                                    // initializer set.
                                    request.imageDetail = ImageList2;
                                    var serializeOrderRequest = DataSerializer.Serialize<OrderRequest>(request);
                                    // The payload is written to the log before the call, so it is
                                    // on file even when the call throws.
                                    Utilities.WriteToFile(AppMethods.SaveOrder + "\n" + serializeOrderRequest, context);
                                    // Each queued order is sent and its reply handled before the
                                    // next order is read.
                                    var Orderresult = await GlobalVariable.ServiceCallOrder(AppMethods.SaveOrder, request);
                                    if (Orderresult != null && Orderresult.IsSuccess && Orderresult.Result != null)
                                    {
                                        foreach (var order1 in Orderresult.Result)
                                        {
                                            var orderNew = new Order()
                                            {
                                                Comment = order1.Comment,
                                                CustomerID = order1.CustomerID,
                                                IsDraft = order1.IsDraft,
                                                OrderDate = DateTime.Now,
                                                OrderGuid = order1.OrderGuid,
                                                OrderNo = order1.OrderNo,
                                                OrderStatusId = order1.OrderStatusId,
                                                UserID = order1.UserID,
                                                IsExhibition = order1.IsExhibition
                                            };

                                            var orderItemList = new List<OrderItem>();
                                            if (order1.list != null)
                                            {
                                                foreach (var item in order1.list)
                                                {
                                                    orderItemList.Add(new OrderItem()
                                                    {
                                                        Comment = item.Comment,
                                                        FSID = item.FSID,
                                                        OrderGuid = item.OrderGuid,
                                                        ProductType = item.ProductType,
                                                        Qty1 = item.Qty,
                                                        Qty2 = item.Qty2,
                                                        Qty3 = item.Qty3,
                                                        SrNo = item.SrNo,
                                                        Weight = item.Weight,
                                                        Weight2 = item.Weight2,
                                                        Weight3 = item.Weight3,
                                                    });
                                                }
                                            }

                                            // The detail row is saved below even when the reply
                                            // carried none, as an empty OrderDetail.
                                            var orderDetail1 = new OrderDetail();
                                            if (order1.orderDetail != null)
                                            {
                                                orderDetail1.PartyCode = order1.orderDetail.PartyCode;
                                                orderDetail1.Extra3 = order1.orderDetail.SubPartyCode;
                                                orderDetail1.PartyName = order1.orderDetail.PartyName;
                                                orderDetail1.PartyStamp = order1.orderDetail.PartyStamp;
                                                orderDetail1.DallavelStamp = order1.orderDetail.DallavelStamp;
                                                orderDetail1.PartyTouch = order1.orderDetail.PartyTouch;
                                                orderDetail1.DallavelTouch = order1.orderDetail.DallavelTouch;
                                                orderDetail1.OPStampImageUrl = order1.orderDetail.OPStampImageUrl;
                                                orderDetail1.DallavelStampImageUrl = order1.orderDetail.DallavelStampImageUrl;
                                                orderDetail1.PartyEmail = order1.orderDetail.PartyEmail;
                                                orderDetail1.PartyPhone = order1.orderDetail.PartyPhone;
                                                orderDetail1.ReferenceBy = order1.orderDetail.ReferenceBy;
                                                orderDetail1.JewellersName = order1.orderDetail.JewellersName;
                                                orderDetail1.PartyAddress = order1.orderDetail.PartyAddress;
                                                orderDetail1.City = order1.orderDetail.City;
                                                orderDetail1.State = order1.orderDetail.State;
                                                orderDetail1.AttachedFile = order1.orderDetail.AttachedFile;
                                                orderDetail1.AttachedFile2 = order1.orderDetail.AttachedFile2;
                                                orderDetail1.ReferenceBy = order1.orderDetail.ReferenceBy;
                                                orderDetail1.OrderDate = order1.orderDetail.OrderDate;
                                                orderDetail1.CashDate = order1.orderDetail.CashDate;
                                                orderDetail1.DeliveryDate = order1.orderDetail.DeliveryDate;
                                                orderDetail1.GRLength1 = order1.orderDetail.GRLength1;
                                                orderDetail1.LRLength1 = order1.orderDetail.LRLength1;
                                                orderDetail1.BLLength = order1.orderDetail.BLLength;
                                                orderDetail1.GBlLength = order1.orderDetail.GBlLength;
                                                orderDetail1.LatakanDetail = order1.orderDetail.LatakanDetail;
                                                orderDetail1.LoopDetail = order1.orderDetail.LoopDetail;
                                                orderDetail1.PatchBhungaliDetail = order1.orderDetail.PatchBhungaliDetail;
                                                orderDetail1.Kundan = order1.orderDetail.Kundan;
                                                orderDetail1.IsHm = order1.orderDetail.IsHm;
                                                orderDetail1.Override = order1.orderDetail.Override;
                                                orderDetail1.AdDetail = order1.orderDetail.AdDetail;
                                                orderDetail1.AdNana = order1.orderDetail.AdNana;
                                                orderDetail1.AdMotaColor = order1.orderDetail.AdMotaColor;
                                                orderDetail1.RohdiumType = order1.orderDetail.RohdiumType;
                                                orderDetail1.MinaDetail = order1.orderDetail.MinaDetail;
                                                orderDetail1.ImpNote = order1.orderDetail.ImpNote;
                                                orderDetail1.Note1 = order1.orderDetail.Note1;
                                                orderDetail1.PartyTouchMaster = order1.orderDetail.PartyTouch;
                                                orderDetail1.DallavelTouchMaster = order1.orderDetail.DallavelTouch;
                                                orderDetail1.PartyStampMaster = order1.orderDetail.PartyStamp;
                                                orderDetail1.DallavelStampMaster = order1.orderDetail.DallavelStamp;
                                                orderDetail1.CustomerPartyFormGUID = order1.orderDetail.CustomerPartyFormGUID;
                                                orderDetail1.OrderGuid = order1.orderDetail.OrderGuid;
                                            }

                                            MainApplication.dataService.RemoveOrderList(order.OrderGuid);
                                            MainApplication.dataService.SaveOrderList(orderNew);
                                            MainApplication.dataService.SaveOrderItemList(orderItemList);
                                            MainApplication.dataService.SaveOrderDetailList(orderDetail1);
                                            if (order1.orderDetail.CustomerPartyFormGUID != oDetail.CustomerPartyFormGUID)
                                            {
                                                MainApplication.dataService.UpdateOCustomerPartyForm(oDetail.CustomerPartyFormGUID, order1.orderDetail.CustomerPartyFormGUID);
                                            }

                                        }
                                    }
                                    else
                                    {
                                        if (Orderresult != null && !Orderresult.IsSuccess && Orderresult.Message != null)
                                        {
                                            // The message is lowercased before matching, so both
                                            // phrases here must stay in lower case to match at
                                            // all.
                                            if (Orderresult.Message.ToLower().Contains("order not created") || Orderresult.Message.ToLower().Contains("orderguid can not be duplicate"))
                                            {
                                                MainApplication.dataService.RemoveOrderList(order.OrderGuid);
                                            }
                                        }
                                    }
                                }
                            }

                            // Draft moves start only after the loop over queued orders has
                            // finished in this run.
                            var draft2cart = MainApplication.dataService.GetDraft2CartOrderList();
                            if (draft2cart != null)
                            {
                                foreach (var order in draft2cart)
                                {
                                    var request = new MoveDraftToCartRequest()
                                    {
                                        OrderGuid = order.OrderGuid,
                                    };
                                    var serializeOrderRequest = DataSerializer.Serialize<MoveDraftToCartRequest>(request);
                                    Utilities.WriteToFile(AppMethods.DraftToCart + "\n" + serializeOrderRequest, context);
                                    var Orderresult = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.DraftToCart, request);
                                    if (Orderresult != null && Orderresult.IsSuccess)
                                    {
                                        MainApplication.dataService.RemoveOrderList(order.OrderGuid);
                                    }
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            // The error is reported and the initial load continues with the list
                            // fetch.
                            Crashes.TrackError(exception);
                        }

                        Activity.RunOnUiThread(() =>
                        {
                            progressBar.SetMessage("Getting order data");
                        });
                        // This run sends only the sync date saved by the last successful list
                        // fetch, so the server can return just the newer orders. On first run the
                        // fallback is a date a hundred years back, which asks for everything. The
                        // stored text is parsed with Convert.ToDateTime, so it depends on the same
                        // culture that wrote it with ToString.
                        var req = new OrderListRequest() { LastSyncDate = Convert.ToDateTime(MainApplication.sharedPreferences.GetString(GlobalVariable.prefOrderSyncDate, DateTime.Now.AddYears(-100).ToString())) };
                        // This value becomes the next LastSyncDate only when the fetch below
                        // returns data and all four tables are written.
                        DateTime? lastSyncDate = DateTime.Now;
                        var serializePoOrderListRequest = DataSerializer.Serialize<OrderListRequest>(req);
                        Utilities.WriteToFile(AppMethods.OrderList + "\n" + serializePoOrderListRequest, Context);
                        OrderListResponse orderListResponse = await GlobalVariable.ServiceCalls<OrderListResponse>(AppMethods.OrderList, req);
                        // With a saved date, the response may hold only the orders changed since
                        // then; orders it leaves out stay in the database as they were and are
                        // still listed below.
                        if (orderListResponse != null && orderListResponse.IsSuccess)
                        {
                            if (orderListResponse.Result != null && orderListResponse.Result.aaData != null)
                            {
                                var orderList = new List<Order>();
                                var orderDetailList = new List<OrderDetail>();
                                var orderItemList = new List<OrderItem>();
                                var OrderImageList = new List<OrderImages>();
                                // As in LoadOrderList, item.list and item.imageDetail are
                                // enumerated below without null checks.
                                foreach (var item in orderListResponse.Result.aaData)
                                {
                                    var order = new Order()
                                    {
                                        Comment = item.Comment,
                                        CustomerID = item.CustomerID,
                                        IsDraft = item.IsDraft,
                                        OrderDate = item.OrderDate,
                                        OrderGuid = item.OrderGuid,
                                        WorkOrderNo = item.WorkOrderNo,
                                        OrderNo = item.OrderNo,
                                        OrderStatusId = item.OrderStatusId,
                                        UserID = GlobalVariable.commanRequest.UserID,
                                        IsExhibition = item.IsExhibition
                                    };
                                    orderList.Add(order);
                                    foreach (var itemDetail in item.list)
                                    {
                                        var orderItem = new OrderItem()
                                        {
                                            Comment = itemDetail.Comment,
                                            FSID = itemDetail.FSID,
                                            OrderGuid = itemDetail.OrderGuid,
                                            ProductType = itemDetail.ProductType,
                                            Qty1 = itemDetail.Qty,
                                            Qty2 = itemDetail.Qty2,
                                            Qty3 = itemDetail.Qty3,
                                            SrNo = itemDetail.SrNo,
                                            Weight = itemDetail.Weight1,
                                            Weight2 = itemDetail.Weight2,
                                            Weight3 = itemDetail.Weight3,
                                        };
                                        orderItemList.Add(orderItem);
                                    }

                                    foreach (var url in item.imageDetail)
                                    {
                                        var imagelist = new OrderImages()
                                        {
                                            ImageUrl = url,
                                            OrderGuid = order.OrderGuid
                                        };


                                        OrderImageList.Add(imagelist);

                                    }

                                    var orderDetail = new OrderDetail()
                                    {
                                        AdDetail = item.AdDetail,
                                        AdMotaColor = item.AdMotaColor,
                                        AdNana = item.AdNana,
                                        BLLength = item.BLLength,
                                        CashDate = item.CashDate,
                                        DeliveryDate = item.FormDeliveryDate,
                                        GBlLength = item.GBlLength,
                                        GRLength1 = item.GRLength1,
                                        GRLength2 = item.GRLength2,
                                        ImpNote = item.ImpNote,
                                        IsHm = item.IsHm,
                                        Kundan = item.Kundan,
                                        LatakanDetail = item.LatakanDetail,
                                        LoopDetail = item.LoopDetail,
                                        LRLength1 = item.LRLength1,
                                        LRLength2 = item.LRLength2,
                                        MinaDetail = item.MinaDetail,
                                        Note1 = item.Note1,
                                        OrderDate = item.OrderDate,
                                        OrderGuid = item.OrderGuid,
                                        PartyCode = item.PartyCode,
                                        Extra3 = item.SubPartyCode,
                                        PartyEmail = item.PartyEmail,
                                        PartyName = item.PartyName,
                                        PartyPhone = item.PartyPhone,
                                        PartyStamp = item.PartyStamp,
                                        PartyTouch = item.PartyTouch,
                                        DallavelStamp = item.DallavelStamp,
                                        DallavelTouch = item.DallavelTouch,
                                        PatchBhungaliDetail = item.PatchBhungaliDetail,
                                        RohdiumType = item.RohdiumType,
                                        AttachedFile = item.AttachedFile,
                                        AttachedFile2 = item.AttachedFile2,
                                        City = item.City,
                                        JewellersName = item.JewellersName,
                                        PartyAddress = item.PartyAddress,
                                        ReferenceBy = item.ReferenceBy,
                                        State = item.State,
                                        DallavelStampMaster = item.DallavelStampMaster,
                                        DallavelTouchMaster = item.DallavelTouchMaster,
                                        PartyStampMaster = item.PartyStampMaster,
                                        PartyTouchMaster = item.PartyTouchMaster,
                                        DallavelStampImageUrl = item.DallavelStampImageUrl,
                                        OPStampImageUrl = item.OPStampImageUrl,
                                    };
                                    orderDetailList.Add(orderDetail);
                                }
                                // Only orders in this response are removed and saved again; local
                                // orders the server did not return are kept.
                                foreach (var order in orderList)
                                {
                                    MainApplication.dataService.RemoveOrderListGuID(order.OrderGuid);
                                }

                                MainApplication.dataService.SaveOrderList(orderList);
                                MainApplication.dataService.SaveOrderItemList(orderItemList);
                                MainApplication.dataService.SaveOrderDetailList(orderDetailList);
                                MainApplication.dataService.SaveOrderImages(OrderImageList);

                                var settings = MainApplication.sharedPreferences.Edit();
                                settings.PutString(GlobalVariable.prefOrderSyncDate, lastSyncDate.ToString());
                                settings.Commit();
                            }

                        }
                        else if (orderListResponse != null && !string.IsNullOrEmpty(orderListResponse.Message))
                        {
                            // The toast shows the server's message, and the list is still rebuilt
                            // from local data after it.
                            Activity.RunOnUiThread(() =>
                            {
                                Android.Widget.Toast.MakeText(Context, "Something went wrong! " + orderListResponse.Message, ToastLength.Long).Show();
                            });
                        }
                    }

                    // This runs whether or not there was a connection, so offline users still see
                    // their locally stored orders.
                    Activity.RunOnUiThread(() =>
                    {
                        progressBar.SetMessage(GetString(Resource.String.pleaseWait));
                    });

                    AllOrderList = MainApplication.dataService.GetOnlineOrderList();
                    // The item map is rebuilt from scratch on each load.
                    AllOrderItemList = new Dictionary<string, List<OrderItem>>();

                    FilteredOrderList = new List<Order>(AllOrderList);

                    // Unlike LoadOrderList, no task is started per order here; FSIDs are only
                    // collected for one lookup later.
                    foreach (var order in AllOrderList)
                    {
                       var orderitemlist = MainApplication.dataService.GetOrderItemListOrderWise(order.OrderGuid);
                        if (orderitemlist != null)
                        {
                            if (AllOrderItemList.ContainsKey(order.OrderGuid))
                            {
                                AllOrderItemList[order.OrderGuid] = orderitemlist;
                            }
                            else
                            {
                                AllOrderItemList.Add(order.OrderGuid, orderitemlist);
                            }

                            // Duplicate FSIDs stay in the list; SetLocalData adds each key to
                            // IDCode only once.
                            FSIDs.AddRange(orderitemlist.Select(x => x.FSID).ToList());
                        }

                    }
                    // All FSIDs are collected first and looked up in one query, not one query per
                    // order. IDCode is filled in the background, so design-number search depends
                    // on this task having finished.
                    Task.Run(() =>
                    {
                        SetLocalData(FSIDs);
                    });

                    FilteredOrderItemList = new Dictionary<string, List<OrderItem>>(AllOrderItemList);

                    // TotalItems is set on the UI thread, just before the buttons that depend on
                    // it are built.
                    Activity.RunOnUiThread(() =>
                    {
                        TotalItems = FilteredOrderList.Count;
                        Btnfooter();
                        CurrentPageIndex = 0;
                        LoadOrders();

                        // The first button is highlighted after LoadOrders has built the first
                        // page.
                        CheckBtnBackGroud(0);
                    });
                }
                catch (Exception ex)
                {
                    // The error is only reported; the finally below still closes the dialog.
                    Crashes.TrackError(ex);
                }
                finally
                {
                    // On success this is posted after the page-building block, so it runs after
                    // LoadOrders has already dismissed the dialog.
                    Activity.RunOnUiThread(() =>
                    {
                        HideLoader();
                    });

                }
            });
           
            // The click and group handlers are attached right after the task starts, without
            // waiting for it to finish.
            fabMoveToTop.Click += (object sender, EventArgs e) =>
            {
                listView.SmoothScrollToPosition(0);
            };
            listView.ChildClick += (sender, e) =>
            {
            };
            // Only one group stays expanded. Opening a new group collapses the one stored in
            // SelectedGroup, which starts at -1 before any group has been opened.
            listView.GroupExpand += (sender, e) =>
            {
                if (e.GroupPosition != SelectedGroup)
                {
                    listView.CollapseGroup(SelectedGroup);
                }
                SelectedGroup = e.GroupPosition;
            };
            listView.GroupCollapse += (sender, e) =>
            {
            };
        }

        /// <summary>
        /// This maps each FSID to its design number, so a search can match items by design number.
        /// When an FSID occurs more than once, only its first match is stored.
        /// </summary>
        private void SetLocalData(List<int> FSIDs)
        {
            // The product list is fetched before taking the lock, so the lock is held only while
            // IDCode is written; filter takes the same lock while it reads.
            var ProductList = MainApplication.dataService.GetOProductGPDesignList(FSIDs);
            lock (IDCode)
            {
                foreach (var item in FSIDs)
                {
                    if (!IDCode.ContainsKey(item))
                    {
                        // Each FSID scans the whole product list, so 200 FSIDs against 500
                        // products means up to 100,000 comparisons. filter skips entries whose
                        // design number is null.
                        IDCode.Add(item, ProductList.Where(x => x.ID == item).FirstOrDefault()?.DesignNo);
                    }

                }
            }

        }

        /// <summary>
        /// This converts dp to pixels with the screen density, rounded. For example, 40 dp at
        /// density 2.75 gives 110 px.
        /// </summary>
        public int dpToPx(int dp)
        {
            float density = Context.Resources.DisplayMetrics.Density;
            // Math.Round rounds halves to the nearest even number, so 5 dp at density 0.5 gives
            // 2.5, which becomes 2 px, not 3.
            return Convert.ToInt32(Math.Round(dp * density));
        }
        /// <summary>
        /// Builds the page strip from TotalItems and ItemsPerPage. It touches views, so it must run
        /// on the UI thread, and it must run before LoadOrders or CheckBtnBackGroud read btns.
        /// </summary>
        private void Btnfooter()
        {
            // The page count rounds up. For example, 61 orders at 30 per page give 61 / 30 = 2
            // full pages plus 1 for the remainder of 1, so 3 buttons. With 60 orders the remainder
            // is 0, so there are exactly 2 buttons. With no orders there are no buttons at all.
            int val = TotalItems % ItemsPerPage;
            val = val == 0 ? 0 : 1;
            noOfBtns = TotalItems / ItemsPerPage + val;
            btns = new Button[noOfBtns];

            // The old buttons are removed first, so a new search or reload does not add to the
            // previous set.
            ll.RemoveAllViews();

            for (int i = 0; i < noOfBtns; i++)
            {
                btns[i] = new Button(Activity);
                // Buttons start transparent with the app's white text; CheckBtnBackGroud marks the
                // selected one afterwards.
                btns[i].SetBackgroundColor(Resources.GetColor(Android.Resource.Color.Transparent));
                btns[i].SetTextColor(Resources.GetColor(Resource.Color.white));
                // Labels are one-based: button 0 shows "1", while the index stored for the click
                // stays zero-based.
                btns[i].Text = (i + 1) + "";
                // Each button is 40 by 40 dp, turned into pixels by dpToPx so the size matches
                // across densities.
                var param = new LinearLayout.LayoutParams(dpToPx(40), dpToPx(40));
                btns[i].Gravity = GravityFlags.Center;
                btns[i].TextAlignment = TextAlignment.Center;
                ll.AddView(btns[i], param);
                int ivar = i;
                // ivar is copied inside the loop so that each handler captures its own page
                // number, not the final value of i.
                btns[ivar].Click += (s, e) =>
                {
                    CurrentPageIndex = ivar;
                    LoadOrders();
                    CheckBtnBackGroud(ivar);
                };
            }
        }

        /// <summary>
        /// Only the button for the current page gets the dark background. The index must be lower
        /// than noOfBtns, and with zero pages the loop does nothing.
        /// </summary>
        private void CheckBtnBackGroud(int index)
        {
            for (int i = 0; i < noOfBtns; i++)
            {
                if (i == index)
                {
                    // The selected button uses the framework's white text and the others the app's
                    // own white resource. Every button is set on each call, so the previous
                    // selection is cleared.
                    btns[index].SetBackgroundColor(Resources.GetColor(Resource.Color.darkGrey));
                    btns[i].SetTextColor(Resources.GetColor(Android.Resource.Color.White));
                }
                else
                {
                    btns[i].SetBackgroundColor(Resources.GetColor(Android.Resource.Color.Transparent));
                    btns[i].SetTextColor(Resources.GetColor(Resource.Color.white));
                }
            }
        }
        private void LoadOrders()
        {
            // ShowLoader and HideLoader bracket the page build in the same UI-thread call, so
            // after LoadOrders returns the dialog is dismissed whether or not it was open before.
            ShowLoader();
            try
            {
                // This takes the slice for the current page. CurrentPageIndex 2 with 30 per page
                // skips 60 orders and takes up to 30, so a last page with 61 orders holds just 1.
                // An index past the end gives an empty list, and the empty view is then shown.
                orderList = new List<Order>(FilteredOrderList.Skip(CurrentPageIndex * ItemsPerPage).Take(ItemsPerPage).ToList());
                Dictionary<string, List<OrderItem>> NewOrders = new Dictionary<string, List<OrderItem>>();
                foreach (var order in orderList)
                {
                    // Every order on the page must have a key in FilteredOrderItemList. Orders
                    // without locally stored items are never added to AllOrderItemList. When that
                    // lookup throws, the catch below records it and the page is left as it was.
                    var items = FilteredOrderItemList[order.OrderGuid].ToList();
                    if (items != null)
                    {
                        // The ContainsKey branch matters only if a page lists the same OrderGuid
                        // twice; the later item list then replaces the earlier one.
                        if (NewOrders.ContainsKey(order.OrderGuid))
                        {
                            NewOrders[order.OrderGuid] = items;
                        }
                        else
                        {
                            NewOrders.Add(order.OrderGuid, items);
                        }
                    }
                }
                // The adapter is rebuilt for every page, so expansion state does not carry over
                // between pages.
                orderItemList = new Dictionary<string, List<OrderItem>>(NewOrders);
                // The adapter gets this fragment, the activity, the list view and the page's
                // orders with their items, tagged with OrderType.StockOrder.
                onlineAdapter = new OrderListAdapter(this, Activity, listView, orderList, orderItemList, OrderType.StockOrder);
                listView.SetAdapter(onlineAdapter);
                // An empty page hides the list and shows the empty view. The move-to-top button is
                // hidden in both branches.
                if (onlineAdapter.GroupCount == 0)
                {
                    fabMoveToTop.Visibility = ViewStates.Gone;
                    emptyView.Visibility = ViewStates.Visible;
                    listView.Visibility = ViewStates.Gone;
                }
                else
                {
                    fabMoveToTop.Visibility = ViewStates.Gone;
                    emptyView.Visibility = ViewStates.Gone;
                    listView.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }

            // The loader is dismissed even when building the page failed.
            HideLoader();
        }

        /// <summary>
        /// Dismiss is called only when the dialog exists. It is safe to call from OnDestroy before
        /// any load has started.
        /// </summary>
        private void HideLoader()
        {
            if (progressBar != null)
            {
                // Dismiss is called even when the dialog is not showing; the object itself is kept
                // so ShowLoader can show it again.
                progressBar.Dismiss();
            }
        }

        public override void OnDestroy()
        {
            // The dialog is dismissed before base.OnDestroy, since a background load may still be
            // holding it open.
            HideLoader();
            base.OnDestroy();
        }

        /// <summary>
        /// This closes both the image pager and the PDF view, and clears the zoom flag set when
        /// either one was opened.
        /// </summary>
        public void HideFullScreen()
        {
            // Both overlays are hidden whichever one is open. The WebView keeps its loaded page
            // and the pager keeps its adapter until the next open replaces them.
            rlFullview.Visibility = ViewStates.Gone;
            rlWebControl.Visibility = ViewStates.Gone;
            Utilities.IsImageZoom = false;
        }

        /// <summary>
        /// This is the entry point for the search box, and it goes straight to filter.
        /// </summary>
        internal void FilterEvent(string query)
        {
            filter(query);
        }
        /// <summary>
        /// A search matches orders whose work order number or order number contains the text,
        /// ignoring case. Such orders keep all of their items. Any other order is included only
        /// when at least one item's design number contains the text, and then it shows only those
        /// items. An empty query restores the full list. Every search goes back to page 1.
        /// </summary>
        public void filter(string SearchText)
        {
            try
            {
                // The old filtered collections are cleared before being rebuilt. Clearing
                // FilteredOrderList also clears the list handed to the adapter by reference only
                // if they are the same instance, and LoadOrders below always builds a new one.
                FilteredOrderList.Clear();
                FilteredOrderItemList.Clear();
                if (string.IsNullOrEmpty(SearchText))
                {
                    FilteredOrderList = new List<Order>(AllOrderList);
                }
                else
                {
                    // WorkOrderNo is checked for null before lowercasing, but OrderNo is not, so
                    // each order needs a non-null OrderNo or the search ends in the catch at the
                    // end.
                    FilteredOrderList = new List<Order>(AllOrderList.Where(x => (x.WorkOrderNo != null && x.WorkOrderNo.ToLower().Contains(SearchText.ToLower())) || x.OrderNo.ToLower().Contains(SearchText.ToLower())).ToList());
                }
                if (string.IsNullOrEmpty(SearchText))
                {
                    FilteredOrderList = new List<Order>(AllOrderList);
                    // An empty query copies the full item map back, with keys for all orders that
                    // have items.
                    FilteredOrderItemList = new Dictionary<string, List<OrderItem>>(AllOrderItemList);
                }
                else
                {
                    FilteredOrderList = new List<Order>(AllOrderList.Where(x => (x.WorkOrderNo != null && x.WorkOrderNo.ToLower().Contains(SearchText.ToLower())) || x.OrderNo.ToLower().Contains(SearchText.ToLower())).ToList());
                    var NewOrders = new Dictionary<string, List<OrderItem>>();
                    // Keys come from AllOrderItemList, so an order without local items is never
                    // matched by design number, and with a non-empty query it gets no entry in the
                    // new map at all.
                    foreach (var order in AllOrderItemList.Keys)
                    {
                        // Orders already matched by number are kept whole in the else branch. Only
                        // orders that did not match by number are searched by design number.
                        if (FilteredOrderList.Count(x => x.OrderGuid.ToLower() == order.ToLower()) == 0)
                        {
                            List<OrderItem> list;
                            lock (IDCode)
                            {
                                // The lock keeps SetLocalData and the per-order tasks from writing
                                // IDCode while this query reads it. An FSID not yet in IDCode
                                // simply does not match. For example, the query "ab" matches the
                                // design "XAB-12" once both are lowercased.
                                list = AllOrderItemList[order].Where(x => IDCode.TryGetValue(x.FSID, out var code) && code != null && code.ToLower().Contains(SearchText.ToLower())).ToList();
                            }
                            if (list != null && list.Count > 0)
                            {
                                // NewOrders starts empty on each search, so this key is added the
                                // first time an order is seen.
                                if (!NewOrders.ContainsKey(order))
                                {
                                    NewOrders.Add(order, new List<OrderItem>());
                                }
                                NewOrders[order].AddRange(list);
                                // OrderGuid values are compared lowercased, so the lookup in
                                // AllOrderList finds the order even when the key's case differs
                                // from the list's.
                                if (FilteredOrderList.Count(x => x.OrderGuid.ToLower() == order.ToLower()) == 0)
                                {
                                    // An order matched only by design number is added after the
                                    // number matches. Its place in the list depends on the order
                                    // of the dictionary keys, not the server order.
                                    FilteredOrderList.Add(AllOrderList.Where(x => x.OrderGuid.ToLower() == order.ToLower()).FirstOrDefault());
                                }
                            }
                        }
                        else
                        {
                            // Orders matched by number get an entry even when their item list is
                            // empty, so LoadOrders can still find their key.
                            if (!NewOrders.ContainsKey(order))
                            {
                                NewOrders.Add(order, new List<OrderItem>());
                            }
                            var itemList = AllOrderItemList[order];
                            if (itemList != null && itemList.Count > 0)
                            {
                                NewOrders[order].AddRange(itemList);
                            }
                        }


                    }
                    FilteredOrderItemList = new Dictionary<string, List<OrderItem>>(NewOrders);
                }

                if (FilteredOrderList == null)
                {
                    FilteredOrderList = new List<Order>();
                }
                if (FilteredOrderItemList == null)
                {
                    FilteredOrderItemList = new Dictionary<string, List<OrderItem>>();
                }

                // TotalItems must be reset before Btnfooter, because the button count comes from
                // it.
                TotalItems = FilteredOrderList.Count;
                // The buttons are rebuilt before LoadOrders and CheckBtnBackGroud, because both
                // read noOfBtns and btns.
                Btnfooter();
                CurrentPageIndex = 0;
                LoadOrders();

                CheckBtnBackGroud(0);
            }
            catch (Exception ex)
            {
                // The error is only reported. The page on screen stays as it was, though the
                // filtered collections may already have been emptied by Clear.
                Crashes.TrackError(ex);
            }
        }
    }
}
