/*
 * Uploads offline data to the server whenever a broadcast with the matching action arrives, and
 * then refreshes the device location. OnReceive first rebuilds the shared
 * GlobalVariable.commanRequest from preferences. It then uploads each stored order with its
 * attachments and images, sends pending draft-to-cart moves, and runs a sync call whose reply can
 * start resets, log uploads, order deletions or an app exit. Local data is reached through
 * MainApplication.dataService and MainApplication.sharedPreferences, and server calls go through
 * GlobalVariable. The order of steps matters: attachments are uploaded before the detail request
 * is built, and the completion report in the last finally block reads the commanRequest built at
 * the start of the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using Microsoft.AppCenter.Crashes;
using Environment = Android.OS.Environment;

namespace AndroidTestApp.Helper
{
    /// <summary>
    /// The filter registers the receiver for one action string, and OnReceive checks the action
    /// again through ACTION before doing any work.
    /// </summary>
    [BroadcastReceiver, IntentFilter(new[] { "com.wakeup.alarm.offlineorder.ACTION" })]
    public class AlarmReceiver : BroadcastReceiver
    {
        // Public and static, and not read anywhere inside this class.
        public static int REQUEST_CODE = 12345;
        // Must stay equal to the literal in the IntentFilter attribute above. An attribute
        // argument needs a constant and this field is not const, so the value is written twice. If
        // the two drift apart, broadcasts delivered by the filter fail the check in OnReceive and
        // do nothing.
        public static string ACTION = "com.wakeup.alarm.offlineorder.ACTION";

        // Static, so one value is shared by every receiver instance and every run of OnReceive.
        // Any server-requested action in the sync reply sets it to true, and the finally block of
        // that sync clears it. While it is true, a run that reaches the sync step skips that step
        // entirely.
        public static bool ResetInProgress;

        // Because the method is async void, it returns to Android at the first await that does not
        // finish at once, and the rest of the run continues after that. A later alarm can
        // therefore start while an earlier run is still uploading. Exceptions from awaited calls
        // surface inside the outer try and are tracked there instead of reaching the caller.
        public override async void OnReceive(Context context, Intent intent)
        {
            // intent.Action can be null, for example for an explicit intent with no action set.
            // ACTION.Equals(null) returns false, so such an intent is ignored and not even the
            // location refresh runs.
            string action = intent.Action;
            if (ACTION.Equals(action))
            {
                try
                {
                    // Both a live connection and the stored registration flag are needed for any
                    // upload or sync. When either is missing, the run skips to the location
                    // refresh at the end of the outer try.
                    if (Utilities.IsInternetConnection(context) && MainApplication.sharedPreferences.GetBoolean(GlobalVariable.prefIsRegistered, false))
                    {
                        try
                        {
                            // Flags of zero ask for no extra package data, because only the
                            // version name and code are read. The name is later sent as Version in
                            // both commanRequest and the sync request.
                            var packageInfo = context.PackageManager.GetPackageInfo(context.PackageName, (PackageInfoFlags)0);
                            Utilities.VersionName = packageInfo.VersionName;
                            Utilities.VersionCode = packageInfo.VersionCode;

                            // The telephony identifiers are read only while the device ID key is
                            // absent from preferences. Once a device ID has been stored, this
                            // whole block is skipped on every later alarm.
                            if (!MainApplication.sharedPreferences.Contains(GlobalVariable.prefDeviceID))
                            {
                                ISharedPreferencesEditor editor = MainApplication.sharedPreferences.Edit();
                                // When TelephonyManager is null, Commit still runs with no
                                // changes, and the next alarm tries again.
                                TelephonyManager telephonyManager = (TelephonyManager)context.GetSystemService(Context.TelephonyService);
                                if (telephonyManager != null)
                                {
                                    // A null or empty device ID is not written, so the key stays
                                    // absent and this block runs again on the next alarm.
                                    if (!String.IsNullOrEmpty(telephonyManager.DeviceId))
                                        editor.PutString(GlobalVariable.prefDeviceID, telephonyManager.DeviceId);

                                    // The SIM serial number is stored under the prefIMEI1 key, and
                                    // that key is what fills DeviceInfo.IMEI1 when commanRequest
                                    // is built below.
                                    if (!string.IsNullOrEmpty(telephonyManager.SimSerialNumber))
                                        editor.PutString(GlobalVariable.prefIMEI1, telephonyManager.SimSerialNumber);
                                }
                                // Commit writes synchronously, so the values are on disk before
                                // this method goes on to build commanRequest.
                                editor.Commit();
                            }

                            // This reads the named preference file "pref", which is a different
                            // instance from MainApplication.sharedPreferences. It may be a
                            // different file, so values written above are not guaranteed to show
                            // up here.
                            ISharedPreferences sharedPreferences = context.GetSharedPreferences(GlobalVariable.pref, FileCreationMode.Private);
                            // GlobalVariable.commanRequest is rebuilt on every alarm. If
                            // GetPackageInfo or anything below throws, the previous request (or
                            // null) is left in place. The finally block near the end reads its
                            // fields, so a null here makes that block throw.
                            GlobalVariable.commanRequest = new CommanRequest()
                            {
                                AppToken = sharedPreferences.GetString(GlobalVariable.prefAppToken, "00000000-0000-0000-0000-000000000000"),
                                AppUsername = sharedPreferences.GetString(GlobalVariable.prefAppUsername, ""),
                                ClientDeviceUniqueID = sharedPreferences.GetString(GlobalVariable.prefDeviceID, "651071E5 -0B2C-4941-853F-BA1B73C4F4E4"),
                                DeviceInfo = new SharedData.Models.Request.DeviceInfo()
                                {
                                    IMEI1 = sharedPreferences.GetString(GlobalVariable.prefIMEI1, "123123123444"),
                                    IMEI2 = "123123123444"
                                },
                                FCMKey = sharedPreferences.GetString(GlobalVariable.prefFCMKey, "651071E5-0B2C-4941-853F-BA1B73C4F4E4"),
                                LastLocation = sharedPreferences.GetString(GlobalVariable.prefLocation, "0.0,0.0"),
                                PlatformType = "1",//Android
                                Version = Utilities.VersionName,
                                SessionID =sharedPreferences.GetString(GlobalVariable.prefSessionID, Guid.NewGuid().ToString()),
                                UserID = sharedPreferences.GetInt(GlobalVariable.prefUserID, -1)
                            };
                        }
                        catch (PackageManager.NameNotFoundException e)
                        {
                        }
                        catch (Exception e)
                        {
                        }

                        // Each order returned here is uploaded on its own. One order's failure
                        // does not stop the rest of the loop.
                        List<SharedData.Models.Order> list = MainApplication.dataService.SendOrderToLive();

                        // A null list skips every order upload, but the draft-to-cart step and the
                        // sync step that follow still run.
                        if (list != null)
                        {
                            // Orders are handled one after another. Each order's attachment
                            // uploads, image uploads, save call and local database changes are
                            // awaited before the next order starts.
                            foreach (SharedData.Models.Order order in list)
                            {
                                // OrderStatusId is fixed at 18 for every uploaded order and is not
                                // taken from the local order. The empty list, imageDetail and
                                // orderDetail set here are placeholders that are replaced further
                                // down once the items, images and detail row have been gathered.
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
                                    orderDetail = new SharedData.Models.OrderDetailRequest()
                                };

                                // Filled separately and assigned to request.list once all items
                                // are mapped.
                                List<OrderItemRequest> itemList = new List<OrderItemRequest>();

                                // Items are looked up by the order's GUID. A null result leaves
                                // itemList empty, and the order is still sent with no items.
                                List<OrderItem> orderItem = MainApplication.dataService.GetOrderItemListOrderWise(order.OrderGuid);
                                if (orderItem != null)
                                {
                                    foreach (OrderItem item in orderItem)
                                    {
                                        // The local Qty1 is sent as Qty, while Qty2 and Qty3 keep
                                        // their names. The reply mapping further down turns Qty
                                        // back into Qty1.
                                        itemList.Add(new OrderItemRequest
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

                                // The request now holds the same list instance built above.
                                request.list = itemList;

                                // Only the first detail row is uploaded. With no rows, an empty
                                // OrderDetailRequest is sent instead.
                                SharedData.Models.OrderDetail orderDetail = MainApplication.dataService.GetOrderDetailListOrderWise(order.OrderGuid).FirstOrDefault();
                                // This stays the empty request when the order has no detail row,
                                // and in that case no attachment upload is tried.
                                OrderDetailRequest oDetail = new SharedData.Models.OrderDetailRequest();
                                if (orderDetail != null)
                                {
                                    // The four attachment uploads share one try block. If one file
                                    // is missing or unreadable, the uploads after it are skipped.
                                    // Fields already replaced keep their server filename, and the
                                    // rest keep their local path.
                                    try
                                    {
                                        // The attachments are uploaded in this order:
                                        // AttachedFile2, AttachedFile, OPStampImageUrl, then
                                        // DallavelStampImageUrl. A null or empty field is skipped
                                        // without opening any file, so an order with no
                                        // attachments makes no upload calls here.
                                        if (!string.IsNullOrEmpty(orderDetail.AttachedFile2))
                                        {
                                            // The upload URL is UploadImage followed by the last
                                            // '/'-separated segment of the path. For
                                            // "/sdcard/a/b.jpg" the suffix is "b.jpg".
                                            using (var stream = System.IO.File.Open(orderDetail.AttachedFile2, FileMode.Open))
                                            {
                                                // The stream stays open while the upload is awaited
                                                // and is disposed when the using block ends, after
                                                // the reply has arrived. FileMode.Open throws when
                                                // the path does not exist, and that exception jumps
                                                // straight to the shared catch.
                                                var result = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                // A null reply is handled like a reply that carries
                                                // an error text: in both cases the field is left as
                                                // it was.
                                                if (result != null && string.IsNullOrEmpty(result.error))
                                                {
                                                    // On an upload error the field keeps its local path,
                                                    // and that path is what the order request carries.
                                                    orderDetail.AttachedFile2 = result.Filename;
                                                }
                                            }
                                        }

                                        if (!string.IsNullOrEmpty(orderDetail.AttachedFile))
                                        {
                                            // The same open, upload and replace steps as for
                                            // AttachedFile2, with the same last-segment rule for
                                            // building the upload URL.
                                            using (var stream = System.IO.File.Open(orderDetail.AttachedFile, FileMode.Open))
                                            {
                                                var result = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                if (result != null && string.IsNullOrEmpty(result.error))
                                                {
                                                    // The server filename replaces the local path only
                                                    // in this in-memory row. The value reaches the
                                                    // server through oDetail, which is built after the
                                                    // uploads.
                                                    orderDetail.AttachedFile = result.Filename;
                                                }
                                            }
                                        }

                                        // The stamp image fields go through the same upload as the
                                        // attachment fields. After a successful upload they hold
                                        // the server filename instead of the device path.
                                        if (!string.IsNullOrEmpty(orderDetail.OPStampImageUrl))
                                        {
                                            using (var stream = System.IO.File.Open(orderDetail.OPStampImageUrl, FileMode.Open))
                                            {
                                                var result = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                if (result != null && string.IsNullOrEmpty(result.error))
                                                {
                                                    // As with the attachments, this method makes no call
                                                    // that stores the new value back into local storage.
                                                    // The value is carried only into oDetail below.
                                                    orderDetail.OPStampImageUrl = result.Filename;
                                                }
                                            }
                                        }

                                        // This is the last upload in the shared try, so it runs
                                        // only if none of the three uploads before it threw.
                                        if (!string.IsNullOrEmpty(orderDetail.DallavelStampImageUrl))
                                        {
                                            using (var stream = System.IO.File.Open(orderDetail.DallavelStampImageUrl, FileMode.Open))
                                            {
                                                var result = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                if (result != null && string.IsNullOrEmpty(result.error))
                                                {
                                                    orderDetail.DallavelStampImageUrl = result.Filename;
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The exception is recorded and the order still goes
                                        // ahead. oDetail is then built from whatever mix of
                                        // uploaded names and local paths the row holds at this
                                        // point.
                                        Crashes.TrackError(ex);
                                    }
                                    // The detail request is built after the uploads, so
                                    // successfully uploaded attachments are sent as server
                                    // filenames and not as device paths.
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

                                // An order without a detail row carries the empty
                                // OrderDetailRequest created earlier.
                                request.orderDetail = oDetail;
                                // GetOrderImages must not return null, because Select is called on
                                // it directly.
                                var ImageListWithPath = MainApplication.dataService.GetOrderImages(order.OrderGuid).Select(x => x.ImageUrl).ToList();

                                // Collects one entry per image: the server filename after a
                                // successful upload, or the local path when the upload threw.
                                List<string> ImageList = new List<string>();

                                // Images are uploaded one at a time, in the order GetOrderImages
                                // returned them, and each upload is awaited before the next.
                                foreach (var item in ImageListWithPath)
                                {
                                    try
                                    {
                                        // Each image has its own try block, so one failed image
                                        // does not stop the others.
                                        using (var stream = System.IO.File.Open(item, FileMode.Open))
                                        {
                                            // The upload URL suffix is the last '/'-separated
                                            // segment of the stream's name, as for the
                                            // attachments.
                                            var result = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                            // When the server answers with an error, the image is
                                            // dropped from imageDetail. Only an exception keeps
                                            // the local path.
                                            if (result != null && string.IsNullOrEmpty(result.error))
                                            {
                                                // Only the server's filename is kept for an uploaded
                                                // image. The local path is not sent in this case.
                                                ImageList.Add(result.Filename);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // On an exception the local device path is sent in place
                                        // of a server filename.
                                        ImageList.Add(item);
                                    }
                                }
                                // Replaces the empty list set when the request was created, and
                                // keeps the order in which the images were uploaded.
                                request.imageDetail = ImageList;

                                // The request is serialized here only for the log line. The
                                // service call below is handed the request object itself.
                                var jsonData = DataSerializer.Serialize(request);
                                // Writes the exact payload to the app's log file before sending,
                                // so the request can be inspected even when the call fails.
                                Utilities.WriteToFile(AppMethods.SaveOrder + "\n" + jsonData, context);
                                // The outcome is decided by the branches below: a successful reply
                                // with a result, a failed reply carrying one of two known
                                // messages, or anything else, which leaves the local order in
                                // place.
                                OrderResponseList response = await GlobalVariable.ServiceCallOrder(AppMethods.SaveOrder, request);

                                // Success replaces the local order with every order in
                                // response.Result. The GUIDs may differ from the local one, so the
                                // old record is removed by the local OrderGuid.
                                if (response != null && response.IsSuccess && response.Result != null)
                                {
                                    // One uploaded order can come back as several orders. Each
                                    // returned order is saved locally as a new order with its own
                                    // items and detail row.
                                    foreach (OrderRequest item in response.Result)
                                    {
                                        // OrderDate is the device clock at the time the reply is
                                        // handled, not a date from the server. The other fields
                                        // are copied from the returned order.
                                        SharedData.Models.Order order1 = new SharedData.Models.Order
                                        {
                                            Comment = item.Comment,
                                            CustomerID = item.CustomerID,
                                            IsDraft = item.IsDraft,
                                            OrderDate = DateTime.Now,
                                            OrderGuid = item.OrderGuid,
                                            OrderNo = item.OrderNo,
                                            OrderStatusId = item.OrderStatusId,
                                            UserID = item.UserID,
                                            IsExhibition = item.IsExhibition
                                        };

                                        List<OrderItem> itemList1 = new List<OrderItem>();

                                        // A returned order with no item list is saved with an
                                        // empty item list.
                                        if (item.list != null)
                                        {
                                            foreach (OrderItemRequest request1 in item.list)
                                            {
                                                // Each saved item takes its OrderGuid from the
                                                // returned item, not from order1. Qty goes back into
                                                // Qty1, the reverse of the upload mapping.
                                                itemList1.Add(new OrderItem
                                                {
                                                    Comment = request1.Comment,
                                                    FSID = request1.FSID,
                                                    OrderGuid = request1.OrderGuid,
                                                    ProductType = request1.ProductType,
                                                    Qty1 = request1.Qty,
                                                    Qty2 = request1.Qty2,
                                                    Qty3 = request1.Qty3,
                                                    SrNo = request1.SrNo,
                                                    Weight = request1.Weight,
                                                    Weight2 = request1.Weight2,
                                                    Weight3 = request1.Weight3
                                                });
                                            }
                                        }

                                        // With no orderDetail in the reply, an empty detail row is
                                        // still saved. Its OrderGuid is unset, so it is not linked
                                        // to the order.
                                        SharedData.Models.OrderDetail orderDetail1 = new SharedData.Models.OrderDetail();
                                        if (item.orderDetail != null)
                                        {
                                            orderDetail1.PartyCode = item.orderDetail.PartyCode;
                                            // SubPartyCode goes back into Extra3, the reverse of
                                            // the request mapping, where Extra3 was sent as
                                            // SubPartyCode.
                                            orderDetail1.Extra3 = item.orderDetail.SubPartyCode;
                                            orderDetail1.PartyName = item.orderDetail.PartyName;
                                            orderDetail1.PartyStamp = item.orderDetail.PartyStamp;
                                            orderDetail1.DallavelStamp = item.orderDetail.DallavelStamp;
                                            orderDetail1.PartyTouch = item.orderDetail.PartyTouch;
                                            orderDetail1.DallavelTouch = item.orderDetail.DallavelTouch;
                                            orderDetail1.OPStampImageUrl = item.orderDetail.OPStampImageUrl;
                                            orderDetail1.DallavelStampImageUrl = item.orderDetail.DallavelStampImageUrl;
                                            orderDetail1.PartyEmail = item.orderDetail.PartyEmail;
                                            orderDetail1.PartyPhone = item.orderDetail.PartyPhone;
                                            orderDetail1.ReferenceBy = item.orderDetail.ReferenceBy;
                                            orderDetail1.JewellersName = item.orderDetail.JewellersName;
                                            orderDetail1.PartyAddress = item.orderDetail.PartyAddress;
                                            orderDetail1.City = item.orderDetail.City;
                                            orderDetail1.State = item.orderDetail.State;
                                            orderDetail1.AttachedFile = item.orderDetail.AttachedFile;
                                            orderDetail1.AttachedFile2 = item.orderDetail.AttachedFile2;
                                            orderDetail1.ReferenceBy = item.orderDetail.ReferenceBy;
                                            // The three dates are copied as the server returned
                                            // them, unlike the order row, whose OrderDate is set
                                            // from the device clock.
                                            orderDetail1.OrderDate = item.orderDetail.OrderDate;
                                            orderDetail1.CashDate = item.orderDetail.CashDate;
                                            orderDetail1.DeliveryDate = item.orderDetail.DeliveryDate;
                                            orderDetail1.GRLength1 = item.orderDetail.GRLength1;
                                            orderDetail1.LRLength1 = item.orderDetail.LRLength1;
                                            orderDetail1.BLLength = item.orderDetail.BLLength;
                                            orderDetail1.GBlLength = item.orderDetail.GBlLength;
                                            orderDetail1.LatakanDetail = item.orderDetail.LatakanDetail;
                                            orderDetail1.LoopDetail = item.orderDetail.LoopDetail;
                                            orderDetail1.PatchBhungaliDetail = item.orderDetail.PatchBhungaliDetail;
                                            orderDetail1.Kundan = item.orderDetail.Kundan;
                                            orderDetail1.IsHm = item.orderDetail.IsHm;
                                            orderDetail1.Override = item.orderDetail.Override;
                                            orderDetail1.AdDetail = item.orderDetail.AdDetail;
                                            orderDetail1.AdNana = item.orderDetail.AdNana;
                                            orderDetail1.AdMotaColor = item.orderDetail.AdMotaColor;
                                            orderDetail1.RohdiumType = item.orderDetail.RohdiumType;
                                            orderDetail1.MinaDetail = item.orderDetail.MinaDetail;
                                            orderDetail1.ImpNote = item.orderDetail.ImpNote;
                                            orderDetail1.Note1 = item.orderDetail.Note1;
                                            // The Master fields are seeded from the same touch and
                                            // stamp values the server returned.
                                            orderDetail1.PartyTouchMaster = item.orderDetail.PartyTouch;
                                            orderDetail1.DallavelTouchMaster = item.orderDetail.DallavelTouch;
                                            orderDetail1.PartyStampMaster = item.orderDetail.PartyStamp;
                                            orderDetail1.DallavelStampMaster = item.orderDetail.DallavelStamp;
                                            orderDetail1.CustomerPartyFormGUID = item.orderDetail.CustomerPartyFormGUID;
                                            // The detail's OrderGuid comes from the server's
                                            // detail, and it is what links the saved detail row to
                                            // its order.
                                            orderDetail1.OrderGuid = item.orderDetail.OrderGuid;
                                        }

                                        // Remove runs before the saves. If the returned GUID
                                        // equals the local one, the fresh rows are not deleted
                                        // afterwards.
                                        MainApplication.dataService.RemoveOrderList(order.OrderGuid);
                                        // The order, its items and its detail are saved through
                                        // three separate calls, in that order, after the local
                                        // rows were removed.
                                        MainApplication.dataService.SaveOrderList(order1);
                                        MainApplication.dataService.SaveOrderItemList(itemList1);
                                        MainApplication.dataService.SaveOrderDetailList(orderDetail1);

                                        // When the server assigned a different customer party form
                                        // GUID, local references to the old GUID are moved to the
                                        // new one. oDetail here is the request detail; if no local
                                        // detail row existed its GUID is unset.
                                        if (item.orderDetail != null && item.orderDetail.CustomerPartyFormGUID != oDetail.CustomerPartyFormGUID)
                                        {
                                            // The first argument is the GUID sent in the request
                                            // and the second is the one the server returned, so
                                            // local references move from the old form GUID to the
                                            // server's GUID.
                                            MainApplication.dataService.UpdateOCustomerPartyForm(oDetail.CustomerPartyFormGUID, item.orderDetail.CustomerPartyFormGUID);
                                        }
                                    }
                                }
                                else if (response != null && !response.IsSuccess && response.Message != null)
                                {
                                    // Only these two messages drop the local order. For any other
                                    // failure, or a null response, the order stays and is retried
                                    // on the next alarm.
                                    if (response.Message.ToLower().Contains("order not created") ||
                                        response.Message.ToLower().Contains("orderguid can not be duplicate"))
                                    {
                                        // A duplicate-GUID reply is treated as the server already
                                        // holding this order, so the local copy is discarded.
                                        MainApplication.dataService.RemoveOrderList(order.OrderGuid);
                                    }
                                }
                            }
                        }

                        // Runs after the order upload, even if some uploads failed.
                        var draftToCartOrderList = MainApplication.dataService.GetDraft2CartOrderList();
                        // A null list skips this step, and the run goes on to the sync step.
                        if (draftToCartOrderList != null)
                        {
                            foreach (SharedData.Models.Order order in draftToCartOrderList)
                            {
                                // The request carries only the order GUID.
                                MoveDraftToCartRequest request = new MoveDraftToCartRequest()
                                {
                                    OrderGuid = order.OrderGuid
                                };

                                var jsonData1 = DataSerializer.Serialize(request);
                                // Logged through the same helper as the order upload, before the
                                // call is made.
                                Utilities.WriteToFile(AppMethods.DraftToCart + "\n" + jsonData1, context);
                                // Each draft move is awaited before the next one starts, so these
                                // calls are made one after another.
                                BaseResponse response = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.DraftToCart, request);
                                // Drafts stay queued until the server confirms. Failed ones are
                                // retried on later alarms.
                                if (response != null && response.IsSuccess)
                                {
                                    // On success the whole local order is removed by its GUID. A
                                    // failed or null reply leaves it for a later alarm.
                                    MainApplication.dataService.RemoveOrderList(order.OrderGuid);
                                }
                            }
                        }

                        // Skipped while a previous run is still carrying out server-requested
                        // resets. OnReceive is async void, so alarms can overlap.
                        if (!ResetInProgress)
                        {
                            // Built and sent only when no reset from an earlier run is still in
                            // progress.
                            SyncDataRequest request1 = new SyncDataRequest();
                            var favouriteData = new List<FavouriteData>();
                            // Favourites are sent only when flagged as changed. Otherwise the
                            // empty list gives FavouriteIDs = "".
                            if (MainApplication.sharedPreferences.GetBoolean(GlobalVariable.prefIsFavouriteUpdated, false))
                                favouriteData = MainApplication.dataService.GetFavouriteData();
                            // Cart items are sent as the data service returns them, with no
                            // filtering in this method.
                            var cartItemList = MainApplication.dataService.GetCartItemListToSync();
                            // GetFailedImages must return a list and not null, because Select is
                            // called on it directly below.
                            var failedImages = MainApplication.dataService.GetFailedImages();

                            // For example, product IDs 4, 9 and 12 are sent as "4,9,12".
                            request1.FavouriteIDs = string.Join(",", favouriteData.Select(x => x.ProductID).ToList());
                            request1.cartItems = cartItemList;
                            // Only the image names are sent, not the images themselves.
                            request1.failedImages = failedImages.Select(x => x.ImageName).ToList();
                            // A diagonal of 6 inches or more counts as a tablet, so IsMobileDevice
                            // is false on tablets.
                            request1.IsMobileDevice = !IsTablet(context);
                            // This is the version name read at the start of this run. If that read
                            // threw, Utilities.VersionName keeps whatever value it already held.
                            request1.Version = Utilities.VersionName;

                            var jData = DataSerializer.Serialize(request1);
                            // Logged with SyncAppWriteToFile, a different helper from the
                            // WriteToFile used for the order and draft calls.
                            Utilities.SyncAppWriteToFile(AppMethods.SyncAppData + "\n" + jData, context);
                            SyncDataResponse response1 = await GlobalVariable.ServiceCalls<SyncDataResponse>(AppMethods.SyncAppData, request1);
                            // A failed or null sync reply skips both the server actions and the
                            // clearing of the favourite flag, so changed favourites are sent again
                            // on the next alarm.
                            if (response1 != null && response1.IsSuccess)
                            {
                                // With a successful reply but no Result, no action runs and no
                                // completion report is sent, but the favourite flag is still
                                // cleared below.
                                if (response1.Result != null)
                                {
                                    try
                                    {
                                        // Each server flag below is checked on its own, so one
                                        // reply can trigger several actions in this order. The
                                        // first exception skips the remaining actions but still
                                        // reports completion.
                                        if (response1.Result.IsAppDataReset)
                                        {
                                            // Each action sets the flag before doing its work, so
                                            // a run that starts in the meantime skips its own sync
                                            // step.
                                            ResetInProgress = true;
                                            // The reset runs through the main activity only while
                                            // it is marked current. Otherwise the base fragment
                                            // activity is used. If neither exists, nothing is
                                            // reset, yet the flag stays set until finally.
                                            if (Utilities.mainActivity != null && Utilities.IsMainActivity)
                                                await Utilities.mainActivity.ResetAppData();
                                            else if (Utilities.baseFragmentActivity != null)
                                                await Utilities.baseFragmentActivity.ResetAppData();
                                        }

                                        // A product reset takes the same route as the app data
                                        // reset: the main activity when it is marked current,
                                        // otherwise the base fragment activity.
                                        if (response1.Result.IsProductReset)
                                        {
                                            ResetInProgress = true;
                                            if (Utilities.mainActivity != null && Utilities.IsMainActivity)
                                                await Utilities.mainActivity.ResetProductData();
                                            else if (Utilities.baseFragmentActivity != null)
                                                await Utilities.baseFragmentActivity.ResetProductData();
                                        }

                                        // The order data reset is awaited before the product
                                        // design step below can start.
                                        if (response1.Result.IsStockOrderDataReset)
                                        {
                                            ResetInProgress = true;
                                            if (Utilities.mainActivity != null && Utilities.IsMainActivity)
                                                await Utilities.mainActivity.ResetOrderData();
                                            else if (Utilities.baseFragmentActivity != null)
                                                await Utilities.baseFragmentActivity.ResetOrderData();
                                        }

                                        // Sends the locally stored product design numbers to the
                                        // server when the reply asks for them.
                                        if (response1.Result.SendProductData)
                                        {
                                            ResetInProgress = true;
                                            SendAppProductDesignData request2 = new SendAppProductDesignData();

                                            // The design numbers come from local storage and are
                                            // joined below with no filtering or ordering in this
                                            // method.
                                            var designdata = MainApplication.dataService.GetOProductDesignNoList();

                                            // Design numbers are sent as one comma-joined string,
                                            // for example "A1,B2".
                                            request2.ProductDesignNos = string.Join(",", designdata);

                                            // This reply decides only whether
                                            // SendProductDataComplete is set. A failed or null
                                            // reply leaves that flag unchanged.
                                            var baseResponse = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.SendAppProductDesignData, request2);
                                            if (baseResponse != null && baseResponse.IsSuccess)
                                            {
                                                // Completion flags live on a shared static object
                                                // and are reported in finally. Nothing shown here
                                                // clears them between runs.
                                                Utilities.syncAppDataAdminComplete.SendProductDataComplete = true;
                                            }
                                        }

                                        // The reply lists the log names to upload as one
                                        // comma-separated string.
                                        if (!string.IsNullOrEmpty(response1.Result.SendAppLogFile))
                                        {
                                            ResetInProgress = true;
                                            // Each entry names a log file: "/" is stripped and it
                                            // is wrapped as PD_<s>.txt and PD_Sync_<s>.txt. For
                                            // example "01/02" becomes PD_0102.txt.
                                            foreach (string s in response1.Result.SendAppLogFile.Split(','))
                                            {
                                                // A failure on one log name is tracked and the loop
                                                // moves on to the next name.
                                                try
                                                {
                                                    var filePath1 = string.Empty;

                                                    // The directory is the external storage root
                                                    // followed by "/.AndroidPData/". Both the plain file
                                                    // and the sync file are tried for each name, and a
                                                    // name with neither file uploads nothing.
                                                    var file = new Java.IO.File(Environment.ExternalStorageDirectory + "/.AndroidPData/", "PD_" + s.Replace("/", "") + ".txt");
                                                    if (file.Exists())
                                                    {
                                                        using (var stream = System.IO.File.Open(file.AbsolutePath, FileMode.Open))
                                                        {
                                                            // Log files use the same image upload call as order
                                                            // attachments, with the file name as the URL suffix.
                                                            var result = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                            if (result != null && string.IsNullOrEmpty(result.error))
                                                            {
                                                                filePath1 = result.Filename;
                                                            }
                                                        }
                                                    }

                                                    // The second file is still tried when the first one
                                                    // did not exist or its upload returned an error. An
                                                    // exception during the first file skips this one for
                                                    // that name.
                                                    file = new Java.IO.File(Environment.ExternalStorageDirectory + "/.AndroidPData/", "PD_Sync_" + s.Replace("/", "") + ".txt");
                                                    if (file.Exists())
                                                    {
                                                        using (var stream = System.IO.File.Open(file.AbsolutePath, FileMode.Open))
                                                        {
                                                            var result = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
                                                            if (result != null && string.IsNullOrEmpty(result.error))
                                                            {
                                                                filePath1 = result.Filename;
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception s3)
                                                {
                                                    // The exception is recorded and the loop moves on to
                                                    // the next name.
                                                    Crashes.TrackError(s3);
                                                }
                                            }
                                            // Set after the loop even when no file existed or an
                                            // upload failed.
                                            Utilities.syncAppDataAdminComplete.SendFileDataComplete = true;
                                        }

                                        if (!string.IsNullOrEmpty(response1.Result.DeletedOfflineOrder))
                                        {
                                            ResetInProgress = true;
                                            // Splitting "a,,b" gives an empty entry, and that
                                            // empty string is also passed to RemoveOrderList.
                                            foreach (string s in response1.Result.DeletedOfflineOrder.Split(','))
                                            {
                                                // The server sends order GUIDs comma-separated. Each
                                                // one is removed locally without checking whether it
                                                // exists.
                                                MainApplication.dataService.RemoveOrderList(s);
                                            }
                                            // Set once after the loop, no matter how many of the
                                            // GUIDs matched a local order.
                                            Utilities.syncAppDataAdminComplete.DeletedOfflineOrderComplete = true;
                                        }

                                        if (response1.Result.CloseAppAuto)
                                        {
                                            ResetInProgress = true;
                                            // The app is not closed here. Only the completion flag
                                            // is set, and the exit happens in finally after the
                                            // report has been sent.
                                            Utilities.syncAppDataAdminComplete.CloseAppAutoComplete = true;
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        // The exception is recorded, and the finally block below
                                        // still clears the guard and sends the report.
                                        Crashes.TrackError(exception);
                                    }
                                    finally
                                    {
                                        // Clears the guard even when an exception occurred, so the
                                        // next alarm syncs again.
                                        ResetInProgress = false;
                                        // The completion report reuses the identity fields of
                                        // commanRequest built at the start of this run.
                                        Utilities.syncAppDataAdminComplete.AppToken = GlobalVariable.commanRequest.AppToken;
                                        Utilities.syncAppDataAdminComplete.AppUsername = GlobalVariable.commanRequest.AppUsername;
                                        Utilities.syncAppDataAdminComplete.ClientDeviceUniqueID = GlobalVariable.commanRequest.ClientDeviceUniqueID;
                                        // The device details sent in the report come from the same
                                        // commanRequest as the other identity fields.
                                        Utilities.syncAppDataAdminComplete.DeviceInfo = GlobalVariable.commanRequest.DeviceInfo;
                                        Utilities.syncAppDataAdminComplete.FCMKey = GlobalVariable.commanRequest.FCMKey;
                                        Utilities.syncAppDataAdminComplete.LastLocation = GlobalVariable.commanRequest.LastLocation;
                                        Utilities.syncAppDataAdminComplete.PlatformType = GlobalVariable.commanRequest.PlatformType;
                                        Utilities.syncAppDataAdminComplete.SessionID = GlobalVariable.commanRequest.SessionID;
                                        Utilities.syncAppDataAdminComplete.UserID = GlobalVariable.commanRequest.UserID;
                                        Utilities.syncAppDataAdminComplete.Version = GlobalVariable.commanRequest.Version;

                                        // The serialized report carries the completion flags
                                        // together with the identity fields copied just above.
                                        var jsonData = DataSerializer.Serialize(Utilities.syncAppDataAdminComplete);
                                        // Logged through the sync helper before the report is
                                        // sent.
                                        Utilities.SyncAppWriteToFile(AppMethods.SyncAppDataAdminComplete + "\n" + jsonData, context);
                                        // The reply is ignored. Completion is reported once,
                                        // whether or not the server accepted it.
                                        await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.SyncAppDataAdminComplete, Utilities.syncAppDataAdminComplete);
                                        // The process exits only after the completion report is
                                        // sent, so the server learns the close was acknowledged.
                                        if (response1.Result.CloseAppAuto)
                                        {
                                            // Exit ends the process at once. In that case the
                                            // favourite flag below is not cleared and the location
                                            // refresh at the end of the run does not take place.
                                            Java.Lang.JavaSystem.Exit(0);
                                        }
                                    }
                                }
                                // The favourite-changed flag is cleared after any successful sync
                                // reply, even when Result was null.
                                ISharedPreferencesEditor editor = MainApplication.sharedPreferences.Edit();
                                // Cleared only after a successful sync reply, so a failed sync
                                // sends the favourites again next time.
                                editor.PutBoolean(GlobalVariable.prefIsFavouriteUpdated, false);
                                editor.Commit();
                            }
                        }
                    }

                    // Location is refreshed on every matching alarm, including when offline or
                    // unregistered.
                    CurrentLocationProvider currentLocationProvider = new CurrentLocationProvider(context);
                    // A new provider is created on every alarm, and its ConnectGPS call is the
                    // last step of a run.
                    currentLocationProvider.ConnectGPS();
                }
                catch (Exception ex)
                {
                    // Records any exception not caught further in, including one thrown by an
                    // awaited service call, and ends the run. If the exception happened before the
                    // location step, that step is skipped for this alarm.
                    Crashes.TrackError(ex);
                }
            }
        }

        // Screen size in inches is pixels divided by dpi on each axis. A 1200×1920 panel at 240
        // dpi gives 5 × 8 inches, a diagonal of about 9.4, so it counts as a tablet.
        public bool IsTablet(Context context)
        {
            try
            {
                // DisplayMetrics gives the current display size in pixels and its density in dots
                // per inch on each axis.
                Android.Util.DisplayMetrics metrics = context.Resources.DisplayMetrics;
                // WidthPixels is an int and Xdpi is a float, so the division is done in floating
                // point and keeps fractions of an inch.
                float widthInches = metrics.WidthPixels / metrics.Xdpi;
                float heightInches = metrics.HeightPixels / metrics.Ydpi;
                // The diagonal follows from Pythagoras. For the 5 × 8 inch example, sqrt(25 + 64)
                // = sqrt(89), about 9.43.
                double screenDiagonal = Math.Sqrt(Math.Pow(widthInches, 2) + Math.Pow(heightInches, 2));

                // The comparison is inclusive, so a diagonal of exactly 6.0 inches counts as a
                // tablet.
                return screenDiagonal >= 6;
            }
            catch (Exception e)
            {
                // The failure is written to the Android log under a fixed tag, not tracked through
                // Crashes.TrackError like the other errors in this class.
                Android.Util.Log.Error("ErrorTitle", "Failed to compute screen size", e);
                // A failed measurement counts as not a tablet, so the device is reported as
                // mobile.
                return false;
            }
        }
    }
}
