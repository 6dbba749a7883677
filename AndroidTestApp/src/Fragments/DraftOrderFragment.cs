/*
 * Shows the user's draft orders in an expandable list, syncing with the server first when a
 * connection is available. OnCreate puts up a progress dialog that can't be cancelled.
 * OnViewCreated then starts a background task that uploads pending local orders with their
 * attachments and images, sends drafts marked for the cart, and downloads the server's draft list,
 * replacing the matching local rows. After the network steps, or straight away when offline, the
 * drafts are read back from the local store and given to a new OrderListAdapter on the UI thread,
 * and the dialog is dismissed. ShowLargeImage and HideFullScreen open and close a full-screen
 * image pager, and FilterEvent passes a search query to the adapter once it exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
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
    /// The fields are shared by the lifecycle methods, the background load started in OnViewCreated
    /// and the list event handlers. The view fields stay null until OnViewCreated has looked them
    /// up, so nothing that touches them may run earlier.
    /// </summary>
    public class DraftOrderFragment : SettingFragment
    {
        /// <summary>
        /// Passed to Utilities.WriteToFile when the order save and draft-to-cart requests are
        /// logged. The draft list request is logged with the fragment's Context property instead.
        /// </summary>
        Context context;
        /// <summary>
        /// Created in OnCreate. Its message changes as the sync moves between stages, and
        /// HideLoader dismisses it when loading ends, fails or the fragment is destroyed.
        /// </summary>
        ProgressDialog progressBar;

        /// <summary>
        /// Holds one group per draft order. It gets an adapter only at the end of the background
        /// load, and the expand handler below keeps at most one group open at a time.
        /// </summary>
        public ExpandableListView listView;
        /// <summary>
        /// The overlay that holds viewPager. ShowLargeImage makes it visible and HideFullScreen
        /// sets it to Gone.
        /// </summary>
        RelativeLayout rlFullview;

        ViewPager viewPager;
        /// <summary>
        /// Position of the group expanded most recently, or -1 before any expansion. Only the
        /// GroupExpand handler changes it, and collapsing a group leaves it as it was.
        /// </summary>
        public int SelectedGroup = -1;
        RelativeLayout emptyView;
        /// <summary>
        /// Null until the background load assigns it on the UI thread. A fresh instance replaces it
        /// on every load, and FilterEvent calls into it.
        /// </summary>
        OrderListAdapter draftAdapter;
        /// <summary>
        /// Shown only when the list has at least one group. A click scrolls the list back to its
        /// first row.
        /// </summary>
        FloatingActionButton fabMoveToTop;

        /// <summary>
        /// Only forwards to the base class. The host activity is read later through the Activity
        /// property instead of being stored here.
        /// </summary>
        public override void OnAttach(Activity paramActivity)
        {
            base.OnAttach(paramActivity);
        }

        /// <summary>
        /// Opens the full-screen pager at the given image. Utilities.IsImageZoom records that the
        /// overlay is open, and HideFullScreen clears it.
        /// </summary>
        public void ShowLargeImage(string[] imageList, int position, int Reference)
        {
            // Every exception is swallowed. A failure before the visibility step leaves the
            // overlay hidden and Utilities.IsImageZoom as it was.
            try
            {
                // A new adapter is built on each call from the given image array, with Reference
                // passed through unchanged. The position is zero-based, so 2 opens the third
                // image, with a smooth scroll.
                viewPager.Adapter = new WizardPagerAdapter(Context, imageList, Reference);
                viewPager.SetCurrentItem(position, true);
                rlFullview.Visibility = ViewStates.Visible;
                Utilities.IsImageZoom = true;

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Runs before the view exists, so the dialog is already up while the layout is inflated
        /// and the sync is started in OnViewCreated.
        /// </summary>
        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setToolbarTitle("Drafted Orders");
            // The dialog is created once and reshown if hidden. It can't be cancelled, so it stays
            // up until HideLoader runs when loading ends or fails.
            if (progressBar == null)
            {
                // The dialog is built against the host Activity, which is available here because
                // OnAttach runs before OnCreate in the fragment lifecycle.
                progressBar = new ProgressDialog(Activity);
                progressBar.SetMessage(GetString(Resource.String.message_Wait));
                progressBar.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressBar.Indeterminate = true;
                progressBar.SetCancelable(false);
                progressBar.Show();
            }
            else
            {
                if (!progressBar.IsShowing)
                    progressBar.Show();
            }
        }

        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            // attachToRoot is false, so the inflated layout is returned without being added to the
            // container. The fragment manager adds it itself.
            return layoutInflater.Inflate(Resource.Layout.fragmentdraftorder, viewGroup, false);
        }

        /// <summary>
        /// Looks up the views, starts the background load without waiting for it, and then attaches
        /// the list and button handlers. The handlers are therefore live while the load may still
        /// be running and before the list has an adapter.
        /// </summary>
        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            // This try covers only the view lookups and the wiring of handlers. Exceptions thrown
            // inside the background task don't come back here, so the task has its own try.
            try
            {
                // The views are looked up before the task starts, because the task's UI callbacks
                // and the handlers below all read these fields.
                emptyView = (RelativeLayout)view.FindViewById(Resource.Id.emptyView);

                rlFullview = (RelativeLayout)view.FindViewById(Resource.Id.rlFullview);
                viewPager = (ViewPager)view.FindViewById(Resource.Id.viewPager);

                fabMoveToTop = view.FindViewById<FloatingActionButton>(Resource.Id.fabMovetoTop);

                listView = view.FindViewById<ExpandableListView>(Resource.Id.expandableListView);

                // Network and database work run off the UI thread. Every view change inside goes
                // back through RunOnUiThread.
                Task.Run(async () =>
                {
                    // Catches anything the inner stages let through, including the download stage,
                    // which has no try of its own. When that happens the list isn't rebuilt, and
                    // the catch at the end dismisses the dialog.
                    try
                    {
                        // Without a connection, upload and download are both skipped, and the list
                        // is built only from the local store.
                        if (Utilities.IsInternetConnection(Activity.ApplicationContext))
                        {
                            #region Save Order stage 2

                            // This try covers both the order upload and the draft-to-cart step. An
                            // exception in either one ends the stage early, but the download below
                            // still runs.
                            try
                            {
                                // The progress dialog is a view, so its message is only changed on
                                // the UI thread.
                                Activity.RunOnUiThread(() =>
                                {
                                    progressBar.SetMessage("Sending offline order...");
                                });

                                // Each order returned here is sent on its own. It is rebuilt into
                                // an OrderRequest from its stored items, its first detail row and
                                // its stored image paths.
                                List<Order> stage2Orders = MainApplication.dataService.SendOrderToLive();
                                if (stage2Orders != null)
                                {
                                    foreach (var order in stage2Orders)
                                    {
                                        // The request always carries OrderStatusId 18, whatever
                                        // status the stored order has. Its list, imageDetail and
                                        // orderDetail start empty and are filled in below.
                                        OrderRequest request = new OrderRequest()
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

                                        // The stored items are copied field by field, except that
                                        // the stored Qty1 goes out as Qty. The server's reply is
                                        // mapped back the other way when it is saved.
                                        List<OrderItemRequest> requestList = new List<OrderItemRequest>();
                                        List<OrderItem> orderItemList = MainApplication.dataService.GetOrderItemListOrderWise(order.OrderGuid);
                                        if (orderItemList != null)
                                        {
                                            foreach (OrderItem obj in orderItemList)
                                            {
                                                requestList.Add(new OrderItemRequest()
                                                {
                                                    Comment = obj.Comment,
                                                    FSID = obj.FSID,
                                                    ProductType = obj.ProductType,
                                                    Qty = obj.Qty1,
                                                    Qty2 = obj.Qty2,
                                                    Qty3 = obj.Qty3,
                                                    SrNo = obj.SrNo,
                                                    Weight = obj.Weight,
                                                    Weight2 = obj.Weight2,
                                                    Weight3 = obj.Weight3
                                                });
                                            }
                                        }

                                        // Replaces the empty list from the initializer, even when
                                        // no stored items were found. In that case the order is
                                        // sent with an empty item list.
                                        request.list = requestList;

                                        // Reset for each order. It becomes true when an attachment
                                        // upload throws or when an image upload returns an error,
                                        // and the order is then not sent on this visit.
                                        bool uploadFailed = false;

                                        // If no detail row exists, oDetail stays an empty request,
                                        // and nothing is uploaded for the attachment or stamp
                                        // fields.
                                        OrderDetail orderDetail = MainApplication.dataService.GetOrderDetailListOrderWise(order.OrderGuid).FirstOrDefault();

                                        // Created again for each order, so one order's detail
                                        // never carries over to the next. It is read again after
                                        // the save to compare CustomerPartyFormGUID.
                                        OrderDetailRequest oDetail = new OrderDetailRequest();

                                        // The attachment and stamp uploads run only when the order
                                        // has a detail row. Each of the four fields is uploaded
                                        // only when it holds a non-empty path.
                                        if (orderDetail != null)
                                        {
                                            #region Upload Files

                                            try
                                            {
                                                if (!string.IsNullOrEmpty(orderDetail.AttachedFile2))
                                                {
                                                    // File.Open throws when the path no longer exists.
                                                    // That lands in this block's catch and marks the
                                                    // order as failed. The upload address is
                                                    // AppMethods.UploadImage with the file name added to
                                                    // the end.
                                                    using (var stream = File.Open(orderDetail.AttachedFile2, FileMode.Open))
                                                    {
                                                        // The server file name is the part of the path after
                                                        // the last '/'. For example, "/storage/x/img1.jpg"
                                                        // is uploaded as "img1.jpg".
                                                        var uploadImageModel = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);

                                                        // The field is rewritten to the server file name
                                                        // only when the upload reports no error. Otherwise
                                                        // the local path stays and is sent as it is. Each
                                                        // attachment has its own try, so one failed upload
                                                        // doesn't stop the others.
                                                        if (uploadImageModel != null && string.IsNullOrEmpty(uploadImageModel.error))
                                                        { orderDetail.AttachedFile2 = uploadImageModel.Filename; }
                                                    }

                                                }
                                            }
                                            catch (Exception) { uploadFailed = true; }

                                            // The same steps for AttachedFile. An exception marks
                                            // the order as failed, while an upload that returns an
                                            // error keeps the local path in the field.
                                            try
                                            {
                                                if (!string.IsNullOrEmpty(orderDetail.AttachedFile))
                                                {
                                                    using (var stream = File.Open(orderDetail.AttachedFile, FileMode.Open))
                                                    {
                                                        var uploadImageModel = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);

                                                        if (uploadImageModel != null && string.IsNullOrEmpty(uploadImageModel.error))
                                                        { orderDetail.AttachedFile = uploadImageModel.Filename; }
                                                    }

                                                }
                                            }
                                            catch (Exception) { uploadFailed = true; }

                                            // The same steps for the OP stamp image path.
                                            try
                                            {
                                                if (!string.IsNullOrEmpty(orderDetail.OPStampImageUrl))
                                                {
                                                    using (var stream = File.Open(orderDetail.OPStampImageUrl, FileMode.Open))
                                                    {
                                                        var uploadImageModel = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);

                                                        if (uploadImageModel != null && string.IsNullOrEmpty(uploadImageModel.error))
                                                        { orderDetail.OPStampImageUrl = uploadImageModel.Filename; }
                                                    }

                                                }
                                            }
                                            catch (Exception) { uploadFailed = true; }

                                            // The same steps for the Dallavel stamp image path,
                                            // the last of the four detail fields to be uploaded.
                                            try
                                            {
                                                if (!string.IsNullOrEmpty(orderDetail.DallavelStampImageUrl))
                                                {
                                                    using (var stream = File.Open(orderDetail.DallavelStampImageUrl, FileMode.Open))
                                                    {
                                                        var uploadImageModel = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);

                                                        if (uploadImageModel != null && string.IsNullOrEmpty(uploadImageModel.error))
                                                        { orderDetail.DallavelStampImageUrl = uploadImageModel.Filename; }
                                                    }


                                                }
                                            }
                                            catch (Exception) { uploadFailed = true; }

                                            #endregion



                                            // Built after the four uploads, so the request carries
                                            // server file names wherever an upload succeeded.
                                            // Extra3 is sent as SubPartyCode, and the save path
                                            // below maps SubPartyCode back into Extra3.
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
                                                OPStampImageUrl = orderDetail.OPStampImageUrl
                                            };

                                        }

                                        // When no detail row was found, this is the empty request
                                        // created for the order above.
                                        request.orderDetail = oDetail;

                                        // The image paths come from the local store. ImageList
                                        // keeps their order and holds the server file name for
                                        // each successful upload, or the local path for each file
                                        // that threw.
                                        var imageList = MainApplication.dataService.GetOrderImages(order.OrderGuid).Select(x => x.ImageUrl).ToList();

                                        List<string> ImageList = new List<string>();

                                        foreach (var item in imageList)
                                        {
                                            try
                                            {
                                                // Each image opens its own stream, and the using
                                                // block closes it before the next image is read.
                                                using (var stream = File.Open(item, FileMode.Open))
                                                {
                                                    var uploadImageModel = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);

                                                    if (uploadImageModel != null && string.IsNullOrEmpty(uploadImageModel.error))
                                                    { ImageList.Add(uploadImageModel.Filename); }
                                                    else
                                                    { uploadFailed = true; }
                                                }

                                            }
                                            catch (Exception)
                                            {
                                                // If the local image can't be opened or uploaded,
                                                // its local path goes into the request as it is. An
                                                // upload that returns an error holds the order back
                                                // for a later retry.
                                                ImageList.Add(item);
                                            }
                                        }
                                        request.imageDetail = ImageList;

                                        // Skipping here leaves the order, its items, its detail
                                        // and its images untouched in the local store. The whole
                                        // order, uploads included, is tried again on a later
                                        // online visit.
                                        if (uploadFailed)
                                            continue;

                                        // The request is written to the log file before it is
                                        // sent, so it is recorded even if the call fails.
                                        var customerJson = DataSerializer.Serialize(request);
                                        Utilities.WriteToFile(AppMethods.SaveOrder + "\n" + customerJson, context);
                                        // This call is what the rest of the loop depends on. A
                                        // null or failed response leaves the local order for a
                                        // later retry, apart from the two messages handled below.
                                        OrderResponseList orderResponseList = await GlobalVariable.ServiceCallOrder(AppMethods.SaveOrder, request);
                                        if (orderResponseList != null && orderResponseList.IsSuccess && orderResponseList.Result != null)
                                        {
                                            // Result can hold more than one order. Each one is
                                            // turned into store rows and saved in turn, with the
                                            // pending local order removed first.
                                            foreach (OrderRequest obj in orderResponseList.Result)
                                            {
                                                // The stored OrderDate is the device time at this
                                                // save, not a value from the reply.
                                                Order orderDatabase = new Order()
                                                {
                                                    Comment = obj.Comment,
                                                    CustomerID = obj.CustomerID,
                                                    IsDraft = obj.IsDraft,
                                                    OrderDate = DateTime.Now,
                                                    OrderGuid = obj.OrderGuid,
                                                    OrderNo = obj.OrderNo,
                                                    OrderStatusId = obj.OrderStatusId,
                                                    UserID = obj.UserID,
                                                    IsExhibition = obj.IsExhibition
                                                };

                                                // A reply order whose list is null is still saved,
                                                // with an empty item list.
                                                List<OrderItem> orderItemsListDatabase = new List<OrderItem>();
                                                if (obj.list != null)
                                                {
                                                    foreach (OrderItemRequest orderItem in obj.list)
                                                    {
                                                        orderItemsListDatabase.Add(new OrderItem()
                                                        {
                                                            Comment = orderItem.Comment,
                                                            FSID = orderItem.FSID,
                                                            OrderGuid = orderItem.OrderGuid,
                                                            ProductType = orderItem.ProductType,
                                                            Qty1 = orderItem.Qty,
                                                            Qty2 = orderItem.Qty2,
                                                            Qty3 = orderItem.Qty3,
                                                            SrNo = orderItem.SrNo,
                                                            Weight = orderItem.Weight,
                                                            Weight2 = orderItem.Weight2,
                                                            Weight3 = orderItem.Weight3
                                                        });
                                                    }
                                                }

                                                // When the reply carries no detail, a blank
                                                // OrderDetail is still saved for the order.
                                                OrderDetail obj3 = new OrderDetail();

                                                if (obj.orderDetail != null)
                                                {
                                                    obj3.PartyCode = obj.orderDetail.PartyCode;
                                                    obj3.Extra3 = obj.orderDetail.SubPartyCode;
                                                    obj3.PartyName = obj.orderDetail.PartyName;
                                                    obj3.PartyStamp = obj.orderDetail.PartyStamp;
                                                    obj3.DallavelStamp = obj.orderDetail.DallavelStamp;
                                                    obj3.PartyTouch = obj.orderDetail.PartyTouch;
                                                    obj3.DallavelTouch = obj.orderDetail.DallavelTouch;
                                                    obj3.OPStampImageUrl = obj.orderDetail.OPStampImageUrl;
                                                    obj3.DallavelStampImageUrl = obj.orderDetail.DallavelStampImageUrl;
                                                    obj3.PartyEmail = obj.orderDetail.PartyEmail;
                                                    obj3.PartyPhone = obj.orderDetail.PartyPhone;
                                                    obj3.ReferenceBy = obj.orderDetail.ReferenceBy;
                                                    obj3.JewellersName = obj.orderDetail.JewellersName;
                                                    obj3.PartyAddress = obj.orderDetail.PartyAddress;
                                                    obj3.City = obj.orderDetail.City;
                                                    obj3.State = obj.orderDetail.State;
                                                    obj3.AttachedFile = obj.orderDetail.AttachedFile;
                                                    obj3.AttachedFile2 = obj.orderDetail.AttachedFile2;
                                                    obj3.ReferenceBy = obj.orderDetail.ReferenceBy;
                                                    obj3.OrderDate = obj.orderDetail.OrderDate;
                                                    obj3.CashDate = obj.orderDetail.CashDate;
                                                    obj3.DeliveryDate = obj.orderDetail.DeliveryDate;
                                                    obj3.GRLength1 = obj.orderDetail.GRLength1;
                                                    obj3.LRLength1 = obj.orderDetail.LRLength1;
                                                    obj3.BLLength = obj.orderDetail.BLLength;
                                                    obj3.GBlLength = obj.orderDetail.GBlLength;
                                                    obj3.LatakanDetail = obj.orderDetail.LatakanDetail;
                                                    obj3.LoopDetail = obj.orderDetail.LoopDetail;
                                                    obj3.PatchBhungaliDetail = obj.orderDetail.PatchBhungaliDetail;
                                                    obj3.Kundan = obj.orderDetail.Kundan;
                                                    obj3.IsHm = obj.orderDetail.IsHm;
                                                    obj3.Override = obj.orderDetail.Override;
                                                    obj3.AdDetail = obj.orderDetail.AdDetail;
                                                    obj3.AdNana = obj.orderDetail.AdNana;
                                                    obj3.AdMotaColor = obj.orderDetail.AdMotaColor;
                                                    obj3.RohdiumType = obj.orderDetail.RohdiumType;
                                                    obj3.MinaDetail = obj.orderDetail.MinaDetail;
                                                    obj3.ImpNote = obj.orderDetail.ImpNote;
                                                    obj3.Note1 = obj.orderDetail.Note1;
                                                    // The master fields are filled from the same touch
                                                    // and stamp values as the plain fields.
                                                    obj3.PartyTouchMaster = obj.orderDetail.PartyTouch;
                                                    obj3.DallavelTouchMaster = obj.orderDetail.DallavelTouch;
                                                    obj3.PartyStampMaster = obj.orderDetail.PartyStamp;
                                                    obj3.DallavelStampMaster = obj.orderDetail.DallavelStamp;
                                                    obj3.CustomerPartyFormGUID = obj.orderDetail.CustomerPartyFormGUID;
                                                    // The detail row takes its guid from the reply's
                                                    // detail, while the order row above takes the guid
                                                    // of the reply's order.
                                                    obj3.OrderGuid = obj.orderDetail.OrderGuid;
                                                }

                                                // The pending local order is removed by its own guid
                                                // before the server's rows are saved. The server may
                                                // return a different guid, and saving first could
                                                // leave both copies side by side.
                                                MainApplication.dataService.RemoveOrderList(order.OrderGuid);
                                                // These calls save one reply order at a time with
                                                // single-object overloads, while the download stage
                                                // below saves its rows as whole lists.
                                                MainApplication.dataService.SaveOrderList(orderDatabase);
                                                MainApplication.dataService.SaveOrderItemList(orderItemsListDatabase);
                                                MainApplication.dataService.SaveOrderDetailList(obj3);

                                                // When the server returns a different customer party
                                                // form guid, the local form is pointed at the new
                                                // one. The comparison uses oDetail, which holds the
                                                // value sent in the request.
                                                if (obj.orderDetail != null && obj.orderDetail.CustomerPartyFormGUID != oDetail.CustomerPartyFormGUID)
                                                {
                                                    MainApplication.dataService.UpdateOCustomerPartyForm(oDetail.CustomerPartyFormGUID, obj.orderDetail.CustomerPartyFormGUID);
                                                }

                                            }
                                            // A successful save skips the failure check below and
                                            // moves straight to the next pending order, so that
                                            // order's local rows stay replaced by the server's
                                            // copy.
                                            continue;
                                        }

                                        // Reached only when the save did not succeed. A null
                                        // response, or a failed one with no message, moves on to
                                        // the next order and changes nothing.
                                        if (orderResponseList != null && !orderResponseList.IsSuccess && orderResponseList.Message != null)
                                        {
                                            // Only these two server messages remove the local
                                            // order. Any other failure, a null response or a
                                            // thrown exception leaves the order stored, so it is
                                            // sent again on the next online visit.
                                            if (orderResponseList.Message.ToLower().Contains("order not created") || orderResponseList.Message.ToLower().Contains("orderguid can not be duplicate"))
                                            {
                                                // Both checks lower-case the message and look for a
                                                // substring, so a message like "Order Not Created
                                                // for this party" also matches.
                                                MainApplication.dataService.RemoveOrderList(order.OrderGuid);
                                            }
                                        }
                                    }
                                }

                                // Drafts marked locally for the cart are sent one by one. Only
                                // those the server accepts are removed, and the rest are retried
                                // on a later visit.
                                List<Order> convertDraft2CartOrders = MainApplication.dataService.GetDraft2CartOrderList();
                                // When the store returns null, this step is skipped and the stage
                                // ends.
                                if (convertDraft2CartOrders != null)
                                {
                                    foreach (var order in convertDraft2CartOrders)
                                    {
                                        // The request carries only the order guid, and the server
                                        // does the move itself.
                                        var model = new MoveDraftToCartRequest()
                                        {
                                            OrderGuid = order.OrderGuid
                                        };

                                        var customerJson = DataSerializer.Serialize(model);
                                        // Logged before the call, as with the order save, so the
                                        // attempt is recorded even if the call throws.
                                        Utilities.WriteToFile(AppMethods.DraftToCart + "\n" + customerJson, context);
                                        BaseResponse baseModel = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.DraftToCart, model);
                                        // A null or failed reply leaves the draft in the local
                                        // store, so it is sent again on the next online visit.
                                        if (baseModel != null && baseModel.IsSuccess)
                                        {
                                            // The local order is removed by the same guid that was
                                            // sent.
                                            MainApplication.dataService.RemoveOrderList(order.OrderGuid);
                                        }
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                // The error is reported to App Center and not shown to the user.
                                // The code goes on to the download step.
                                Crashes.TrackError(ex);
                            }

                            #endregion


                            // The message changes to show that sending has ended and fetching has
                            // begun.
                            Activity.RunOnUiThread(() =>
                            {
                                progressBar.SetMessage("Getting order data");
                            });

                            // No stored sync time is used. Each visit sends a date 100 years
                            // before the current moment.
                            OrderListRequest requestModel = new OrderListRequest()
                            {
                                LastSyncDate = DateTime.Now.AddYears(-100)
                            };

                            var customerJson1 = DataSerializer.Serialize(requestModel);
                            // The draft list request is logged before the call, here with the
                            // fragment's Context property.
                            Utilities.WriteToFile(AppMethods.DraftList + "\n" + customerJson1, Context);
                            var orderListResponse = await GlobalVariable.ServiceCalls<OrderListResponse>(AppMethods.DraftList, requestModel);
                            // Local rows change only when IsSuccess is true and both Result and
                            // aaData are present. In every other case the local store is left as
                            // it was.
                            if (orderListResponse != null && orderListResponse.IsSuccess)
                            {
                                if (orderListResponse.Result != null && orderListResponse.Result.aaData != null)
                                {
                                    // Four lists gather the rows of every downloaded order, so the
                                    // whole batch can be saved at once after the old rows are
                                    // removed.
                                    List<Order> orderList = new List<Order>();
                                    List<OrderDetail> orderDetailList = new List<OrderDetail>();
                                    List<OrderItem> orderItemList = new List<OrderItem>();
                                    List<OrderImages> orderimagelist = new List<OrderImages>();
                                    // Each aaData entry holds an order, its items, its image names
                                    // and its detail fields in one object, and each is split into
                                    // the four row types.
                                    foreach (OrderDetailResponse obj in orderListResponse.Result.aaData)
                                    {
                                        // UserID comes from the current session's request data,
                                        // not from the reply. WorkOrderNo is set only on this
                                        // download path.
                                        Order orderDatabase = new Order()
                                        {
                                            Comment = obj.Comment,
                                            CustomerID = obj.CustomerID,
                                            IsDraft = obj.IsDraft,
                                            OrderDate = obj.OrderDate,
                                            OrderGuid = obj.OrderGuid,
                                            WorkOrderNo = obj.WorkOrderNo,
                                            OrderNo = obj.OrderNo,
                                            OrderStatusId = obj.OrderStatusId,
                                            UserID = GlobalVariable.commanRequest.UserID,
                                            IsExhibition = obj.IsExhibition
                                        };
                                        orderList.Add(orderDatabase);

                                        // obj.list and obj.imageDetail are enumerated without a
                                        // null check. A null here throws, and the outer catch then
                                        // skips saving the whole batch.
                                        foreach (OrderItemResponse orderItem in obj.list)
                                        {
                                            // The reply's Qty is stored as Qty1 and its Weight1 as
                                            // Weight, to match the field names the store uses.
                                            OrderItem orderItemDateBase = new OrderItem()
                                            {
                                                Comment = orderItem.Comment,
                                                FSID = orderItem.FSID,
                                                OrderGuid = orderItem.OrderGuid,
                                                ProductType = orderItem.ProductType,
                                                Qty1 = orderItem.Qty,
                                                Qty2 = orderItem.Qty2,
                                                Qty3 = orderItem.Qty3,
                                                SrNo = orderItem.SrNo,
                                                Weight = orderItem.Weight1,
                                                Weight2 = orderItem.Weight2,
                                                Weight3 = orderItem.Weight3
                                            };
                                            orderItemList.Add(orderItemDateBase);
                                        }

                                        foreach (var image in obj.imageDetail)
                                        {
                                            // Images are linked to the order through the order's
                                            // guid, while each item above keeps the guid the reply
                                            // gave for that item.
                                            OrderImages orderImg = new OrderImages()
                                            {
                                                ImageUrl = image,
                                                OrderGuid = orderDatabase.OrderGuid
                                            };

                                            orderimagelist.Add(orderImg);
                                        }

                                        // Unlike the upload path, the delivery date comes from
                                        // FormDeliveryDate, and the four master fields come from
                                        // the reply's own master values, not from the plain touch
                                        // and stamp fields.
                                        OrderDetail obj3 = new OrderDetail()
                                        {
                                            AdDetail = obj.AdDetail,
                                            AdMotaColor = obj.AdMotaColor,
                                            AdNana = obj.AdNana,
                                            BLLength = obj.BLLength,
                                            CashDate = obj.CashDate,
                                            DeliveryDate = obj.FormDeliveryDate,
                                            GBlLength = obj.GBlLength,
                                            GRLength1 = obj.GRLength1,
                                            GRLength2 = obj.GRLength2,
                                            ImpNote = obj.ImpNote,
                                            IsHm = obj.IsHm,
                                            Kundan = obj.Kundan,
                                            LatakanDetail = obj.LatakanDetail,
                                            LoopDetail = obj.LoopDetail,
                                            LRLength1 = obj.LRLength1,
                                            LRLength2 = obj.LRLength2,
                                            MinaDetail = obj.MinaDetail,
                                            Note1 = obj.Note1,
                                            OrderDate = obj.OrderDate,
                                            OrderGuid = obj.OrderGuid,
                                            PartyCode = obj.PartyCode,
                                            Extra3 = obj.SubPartyCode,
                                            PartyEmail = obj.PartyEmail,
                                            PartyName = obj.PartyName,
                                            PartyPhone = obj.PartyPhone,
                                            PartyStamp = obj.PartyStamp,
                                            PartyTouch = obj.PartyTouch,
                                            DallavelStamp = obj.DallavelStamp,
                                            DallavelTouch = obj.DallavelTouch,
                                            PatchBhungaliDetail = obj.PatchBhungaliDetail,
                                            RohdiumType = obj.RohdiumType,
                                            AttachedFile = obj.AttachedFile,
                                            AttachedFile2 = obj.AttachedFile2,
                                            City = obj.City,
                                            JewellersName = obj.JewellersName,
                                            PartyAddress = obj.PartyAddress,
                                            ReferenceBy = obj.ReferenceBy,
                                            State = obj.State,
                                            DallavelStampMaster = obj.DallavelStampMaster,
                                            DallavelTouchMaster = obj.DallavelTouchMaster,
                                            PartyStampMaster = obj.PartyStampMaster,
                                            PartyTouchMaster = obj.PartyTouchMaster,
                                            DallavelStampImageUrl = obj.DallavelStampImageUrl,
                                            OPStampImageUrl = obj.OPStampImageUrl
                                        };

                                        orderDetailList.Add(obj3);

                                    }

                                    // Each downloaded order's local rows are removed by guid
                                    // before the batch is saved, so a refresh replaces those
                                    // drafts instead of duplicating them.
                                    foreach (var order in orderList)
                                    {
                                        // Only guids that came back from the server are removed.
                                        // Local drafts missing from the response stay in the
                                        // store.
                                        MainApplication.dataService.RemoveOrderListGuID(order.OrderGuid);
                                    }

                                    // Saving starts only after every removal above has run, so a
                                    // guid that appears twice in the batch can't remove rows that
                                    // were just saved.
                                    MainApplication.dataService.SaveOrderList(orderList);
                                    MainApplication.dataService.SaveOrderItemList(orderItemList);
                                    MainApplication.dataService.SaveOrderDetailList(orderDetailList);
                                    // The image rows hold the names exactly as the reply gave
                                    // them.
                                    MainApplication.dataService.SaveOrderImages(orderimagelist);
                                }


                            }
                            else if (orderListResponse != null && !string.IsNullOrEmpty(orderListResponse.Message))
                                Activity.RunOnUiThread(() =>
                                {
                                    // A null reply, or a failed one with no message, shows
                                    // nothing. In every case the list is still built from local
                                    // data below.
                                    Toast.MakeText(Activity, "Something went wrong! " + orderListResponse.Message, ToastLength.Long).Show();
                                });
                        }

                        // Puts back the default wait message while the local store is read.
                        Activity.RunOnUiThread(() =>
                        {
                            progressBar.SetMessage(GetString(Resource.String.message_Wait));
                        });

                        // The list is always built from the local store, after any sync, so
                        // offline and online show the same data source.
                        List<Order> draftOrderList = MainApplication.dataService.GetDraftOrderList();
                        // Keyed by order guid. It gives the adapter each draft's items, looked up
                        // by the group's order.
                        Dictionary<string, List<OrderItem>> draftOrderItemList = new Dictionary<string, List<OrderItem>>();

                        // Items are fetched with one store query per draft.
                        foreach (Order order in draftOrderList)
                        {
                            List<OrderItem> orderItem = MainApplication.dataService.GetOrderItemListOrderWise(order.OrderGuid);
                            // An order whose item lookup returns null gets no entry, so the
                            // dictionary can hold fewer keys than there are drafts.
                            if (orderItem != null)
                            {
                                // Replacing the entry on a repeated guid keeps the dictionary from
                                // throwing on a duplicate key.
                                if (draftOrderItemList.ContainsKey(order.OrderGuid))
                                    draftOrderItemList[order.OrderGuid] = orderItem;
                                else
                                    draftOrderItemList.Add(order.OrderGuid, orderItem);
                            }
                        }

                        Activity.RunOnUiThread(() =>
                        {
                            // The adapter is rebuilt from scratch on every load. It is given this
                            // fragment, the host activity, the list view, the drafts and the items
                            // keyed by guid.
                            draftAdapter = new OrderListAdapter(this, Activity, listView, draftOrderList, draftOrderItemList, OrderType.DraftOrder);
                            listView.SetAdapter(draftAdapter);

                            // With no groups, the empty view replaces both the list and the
                            // scroll-to-top button.
                            if (draftAdapter.GroupCount == 0)
                            {
                                // Gone, not Invisible, so the list and the button take up no
                                // layout space while the empty view shows.
                                emptyView.Visibility = ViewStates.Visible;
                                listView.Visibility = ViewStates.Gone;
                                fabMoveToTop.Visibility = ViewStates.Gone;

                            }
                            else
                            {
                                fabMoveToTop.Visibility = ViewStates.Visible;
                                emptyView.Visibility = ViewStates.Gone;
                                listView.Visibility = ViewStates.Visible;

                            }
                            // The dialog is dismissed only after the adapter and the visibility
                            // are set, so it covers the whole load.
                            HideLoader();
                        });
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the task is reported and the dialog is dismissed. The
                        // list keeps whatever adapter it had before, which on the first load is
                        // none.
                        Crashes.TrackError(ex);
                        HideLoader();
                    }

                });

                listView.ChildClick += (sender, e) =>
                {
                };

                // Scrolls smoothly back to the first row of the list.
                fabMoveToTop.Click += (a, b) => { listView.SmoothScrollToPosition(0); };

                // Only one group stays open. Expanding another collapses the one opened before,
                // and SelectedGroup starts at -1 before any expansion.
                listView.GroupExpand += (sender, e) =>
                {
                    // Trace: with SelectedGroup at -1, expanding group 2 calls CollapseGroup(-1)
                    // and stores 2. Expanding group 5 then collapses group 2 and stores 5.
                    if (e.GroupPosition != SelectedGroup)
                    {
                        listView.CollapseGroup(SelectedGroup);
                    }
                    SelectedGroup = e.GroupPosition;
                };

                // Collapsing leaves SelectedGroup as it was. Re-expanding the group that was just
                // collapsed therefore skips CollapseGroup and stores the same value again.
                listView.GroupCollapse += (sender, e) =>
                {

                };
            }
            catch (Exception ex)
            {
                // Only setup failures get here. Any handler wired after the step that threw stays
                // unattached.
                Crashes.TrackError(ex);
            }
        }

        private void ListView_HeaderClick(object sender, StickyListHeaders.StickyListHeadersListView.HeaderClickEventArgs e)
        {

        }

        public override void OnResume()
        {
            base.OnResume();
            // Records this screen as the current one before the options menu is rebuilt.
            BaseFragmentActivity.fragmentName = "DraftOrderFragment";
            Activity.InvalidateOptionsMenu();
        }
        /// <summary>
        /// Dismiss is safe to repeat, so this is called both when loading ends and in OnDestroy.
        /// </summary>
        private void HideLoader()
        {
            // The null check covers calls made before OnCreate has created the dialog.
            if (progressBar != null)
                progressBar.Dismiss();
        }

        /// <summary>
        /// Dismissing here keeps the dialog from outliving the fragment when the fragment is
        /// destroyed mid-load.
        /// </summary>
        public override void OnDestroy()
        {
            HideLoader();
            base.OnDestroy();
        }


        /// <summary>
        /// Closes the overlay opened by ShowLargeImage and clears the shared zoom flag.
        /// </summary>
        public void HideFullScreen()
        {
            rlFullview.Visibility = ViewStates.Gone;
            Utilities.IsImageZoom = false;

        }

        /// <summary>
        /// draftAdapter is set only after the load finishes, so filtering before then has no
        /// adapter to use.
        /// </summary>
        internal void FilterEvent(string query)
        {
            draftAdapter.filter(query);
        }
    }
}
