/*
 * Handles the broadcast for one order-sync action. When the device is online and registered, it
 * refreshes the request data kept in shared preferences and static fields. It then downloads news,
 * rejected orders, deleted orders, about-us text and contact text, and stores them through
 * MainApplication.dataService. Each rejected or deleted order from the last two days raises one
 * system notification and one stored news entry. Comma-separated ID lists in shared preferences
 * record which orders were already announced or viewed. The number of unseen orders goes to
 * counter views on the open activities, draft and offline order counts update menu titles, and
 * every exception is reported to AppCenter Crashes.
 */
using System;
using Android.Content;
using System.Collections.Generic;
using System.Text;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Models;
using Android.Telephony;
using System.Linq;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Android.OS;
using Android.Net;
using Android.App;
using Android.Media;
using Android.Views;
using AndroidTestApp.SharedData.Service;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Helper
{
    #region GetOrderReceiver
    /// <summary>
    /// The attributes register this receiver for exactly one action string. The same string is held
    /// in ACTION and checked again in OnReceive, so the two must change together.
    /// </summary>
    [BroadcastReceiver]
    [IntentFilter(new[] { "com.wakeup.alarm.getorder.ACTION" })]
    public class OrdersReceiver : BroadcastReceiver
    {
        public static int REQUEST_CODE = 67890;
        // OnReceive compares this with intent.Action by ordinal string equality, so it must match
        // the IntentFilter value character for character.
        public static string ACTION = "com.wakeup.alarm.getorder.ACTION";

        // Runs as async void. Android treats the broadcast as finished when this method returns at
        // its first await, and the rest of the network work continues with no receiver keeping the
        // process alive. The outer try covers the whole body, including the code after each await,
        // so exceptions reach Crashes.TrackError instead of escaping.
        public async override void OnReceive(Context context, Intent intent)
        {
            try
            {
                // Other actions fall through and do nothing. For this action, the draft and
                // offline menu updates at the end run even when the device is offline or
                // unregistered.
                if (string.Equals(intent.Action, OrdersReceiver.ACTION))
                {
                    // The whole sync block is skipped when there is no connection or the
                    // registered flag is not set. The flag defaults to false when the preference
                    // was never written.
                    if (Utilities.IsInternetConnection(context))
                    {
                        if (MainApplication.sharedPreferences.GetBoolean(GlobalVariable.prefIsRegistered, false))
                        {
                            try
                            {
                                // Refreshes the static version fields that commanRequest and the
                                // usage log below send. If the package is not found, the previous
                                // values stay in place.
                                var packageInfo = context.PackageManager.GetPackageInfo(context.PackageName, 0);
                                Utilities.VersionName = packageInfo.VersionName;
                                Utilities.VersionCode = packageInfo.VersionCode;
                            }
                            catch (Android.Content.PM.PackageManager.NameNotFoundException)
                            {
                            }

                            // One editor is reused for every preference write in this method. Each
                            // Commit writes all changes made on it so far, synchronously.
                            var editor = MainApplication.sharedPreferences.Edit();

                            // Device identifiers are read only while no device ID is stored. If
                            // DeviceId comes back empty, nothing is stored under that key, so the
                            // lookup repeats on the next broadcast and the request below falls
                            // back to its default ID.
                            if (!MainApplication.sharedPreferences.Contains(GlobalVariable.prefDeviceID))
                            {
                                var manager = (TelephonyManager)context.GetSystemService(Context.TelephonyService);
                                if (manager != null)
                                {
                                    if (!string.IsNullOrEmpty(manager.DeviceId))
                                    {
                                        editor.PutString(GlobalVariable.prefDeviceID, manager.DeviceId);
                                    }
                                    if (!string.IsNullOrEmpty(manager.SimSerialNumber))
                                    {
                                        // The SIM serial number is saved under the IMEI1 key and
                                        // is later sent as DeviceInfo.IMEI1.
                                        editor.PutString(GlobalVariable.prefIMEI1, manager.SimSerialNumber);
                                    }
                                }
                                editor.Commit();
                            }

                            // Rebuilt on every broadcast into a shared static that other service
                            // calls send as it stands, including the about-us and contact calls
                            // below. Each missing preference is replaced by a fixed default.
                            // SessionID falls back to a fresh GUID that is not saved, so it
                            // changes on each broadcast until a session ID is stored. UserID is -1
                            // when unknown.
                            GlobalVariable.commanRequest = new CommanRequest
                            {
                                AppToken = MainApplication.sharedPreferences.GetString(GlobalVariable.prefAppToken, "YOUR_APP_TOKEN"),
                                AppUsername = MainApplication.sharedPreferences.GetString(GlobalVariable.prefAppUsername, ""),
                                ClientDeviceUniqueID = MainApplication.sharedPreferences.GetString(GlobalVariable.prefDeviceID, "651071E5-0B2C-4941-853F-BA1B73C4F4E4"),
                                DeviceInfo = new DeviceInfo
                                {
                                    IMEI1 = MainApplication.sharedPreferences.GetString(GlobalVariable.prefIMEI1, "123123123444"),
                                    IMEI2 = "123123123444",
                                },
                                FCMKey = MainApplication.sharedPreferences.GetString(GlobalVariable.prefFCMKey, "651071E5-0B2C-4941-853F-BA1B73C4F4E4"),
                                LastLocation = MainApplication.sharedPreferences.GetString(GlobalVariable.prefLocation, "0.0,0.0"),
                                PlatformType = "1",
                                Version = Utilities.VersionName,
                                SessionID = MainApplication.sharedPreferences.GetString(GlobalVariable.prefSessionID, Guid.NewGuid().ToString()),
                                UserID = MainApplication.sharedPreferences.GetInt(GlobalVariable.prefUserID, -1),
                            };

                            // The downloaded news HTML replaces all stored web news: RemoveWebNews
                            // runs first, then a single entry with IsWebNews true is saved. The
                            // order entries saved later use IsWebNews false.
                            var webReq = new WebNewsRequest();
                            string news = await GlobalVariable.WebServiceCalls(AppMethods.GetWebNews, webReq);
                            MainApplication.dataService.RemoveWebNews();
                            var webnews = new WebNews() { IsWebNews = true, NewsHtml = news, InsertedTime = DateTime.Now };
                            MainApplication.dataService.SaveWebNews(webnews);

                            List<POrderDeletedItemsApp> deletedOrder = new List<POrderDeletedItemsApp>();
                            // Accumulates the unseen rejected orders and then the unseen deleted
                            // orders; its final value drives the counter views near the end.
                            int count = 0;
                            // Both order requests ask for changes since two days before now, which
                            // matches the two-day window used in every filter below.
                            var orderReq = new OrderListRequest
                            {
                                LastSyncDate = DateTime.Now.AddDays(-2),
                            };

                            // The request name and its JSON body are written to a file before the
                            // call, as a record of what was sent.
                            var json = DataSerializer.Serialize(orderReq);
                            Utilities.WriteToFile(AppMethods.GetPOrderList + "\n" + json, context);
                            var orderListResponse = await GlobalVariable.ServiceCalls<ParchuranOrderListResponse>(AppMethods.GetPOrderList, orderReq);

                            // Every level of the response is null-checked. Any failure skips all
                            // rejected-order handling and leaves count at zero for this part.
                            if (orderListResponse != null && orderListResponse.IsSuccess && orderListResponse.Result != null && orderListResponse.Result.aaData != null)
                            {
                                List<ParchuranOrder> list = new List<ParchuranOrder>();

                                // Rows the server flags as deleted are dropped here; deletions are
                                // handled by the second service call further down.
                                List<ParchuranOrderRequest> listTemp = orderListResponse.Result.aaData.Where(x => x.IsDeleted == false).ToList();

                                if (listTemp != null)
                                {
                                    foreach (var item in listTemp)
                                    {
                                        // Copies the server row field by field into the local
                                        // model. SubPartyCode is kept in Extra3.
                                        var temp = new ParchuranOrder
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
                                            IsDeleted = item.IsDeleted,
                                        };

                                        list.Add(temp);
                                    }
                                }

                                // prefViewedParchuranIDs holds the IDs the user has already seen,
                                // comma-separated. When it is empty, every matching order counts;
                                // otherwise only orders whose GUID text is missing from that list.
                                // Example: three matching orders, one of them in the viewed list,
                                // give count 2.
                                var shareViewedIDs = MainApplication.sharedPreferences.GetString(GlobalVariable.prefViewedParchuranIDs, "");
                                if (!string.IsNullOrEmpty(shareViewedIDs))
                                {
                                    var viewedIDs = shareViewedIDs.Split(',').ToList();
                                    // An order matches when it is not approved, has an approver
                                    // (ApprovedBy above zero) and has an approval date within the
                                    // last two days. A null ApprovedDate makes the lifted
                                    // comparison false, so that order is excluded.
                                    var ApprovedIDs = list.Where(x => x.IsApproved == false && x.ApprovedBy > 0 && x.ApprovedDate > DateTime.Now.AddDays(-2)).Select(x => x.UniqueGUID).ToList();
                                    foreach (var item in ApprovedIDs)
                                    {
                                        if (!viewedIDs.Contains(item.ToString()))
                                            count++;
                                    }
                                }
                                else
                                {
                                    count = list.Where(x => x.IsApproved == false && x.ApprovedBy > 0 && x.ApprovedDate > DateTime.Now.AddDays(-2)).Count();
                                }

                                // prefParchuranIDs holds the IDs already announced. Splitting an
                                // empty string gives one empty element, so on a first run every
                                // matching order is treated as new.
                                var prevID = MainApplication.sharedPreferences.GetString(GlobalVariable.prefParchuranIDs, "");
                                var prevIDList = prevID.Split(',');

                                // Uses the same three conditions as the count above. Whether an
                                // order is announced depends on prefParchuranIDs, not on the
                                // viewed list.
                                var listUnapproved = list.Where(x => x.IsApproved == false && x.ApprovedBy > 0 && x.ApprovedDate > DateTime.Now.AddDays(-2)).ToList();

                                if (listUnapproved != null)
                                {
                                    foreach (var item in listUnapproved)
                                    {
                                        // Contains compares GUID text exactly, so stored IDs must
                                        // use the same ToString format that is used when
                                        // appending.
                                        if (prevIDList == null || !prevIDList.Contains(item.UniqueGUID.ToString()))
                                        {
                                            // The ID is appended and committed before the
                                            // notification is built, so an exception later in this
                                            // iteration still leaves the order marked as
                                            // announced. Example: a stored value of 'a,b' and a
                                            // new ID 'c' give 'a,b,c'.
                                            if (string.IsNullOrEmpty(prevID))
                                            {
                                                prevID = item.UniqueGUID.ToString();
                                            }
                                            else
                                            {
                                                prevID = prevID + "," + item.UniqueGUID.ToString();
                                            }
                                            editor.PutString(GlobalVariable.prefParchuranIDs, prevID);
                                            editor.Commit();

                                            // Both notification sections use this same channel ID
                                            // string.
                                            var ChannelID = "my_channel_01";

                                            // Get instance of Notification Manager
                                            NotificationManager notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;

                                            // Android 8.0+ supports Notification Channels (https://developer.android.com/preview/features/notification-channels).
                                            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.O)
                                            {
                                                // Android 8.0+ supports Notification Channels. In 8.0 any Notification's Importance must be assigned to a Channel.
                                                // To use the Channel, you must first create a NotificationChannel instance, passing in an ID that is unique to your app. 
                                                Java.Lang.String channelName = new Java.Lang.String("channel_name");

                                                // Create the Channel instance and assign it to the app's Notification Manager.
                                                var channel1 = new NotificationChannel(ChannelID, channelName, NotificationImportance.High);
                                                notificationManager.CreateNotificationChannel(channel1); // Assign the Channel to the Notification Manager
                                            }

                                            // Tapping the notification opens SplashActivity with a
                                            // 'Notification' extra. Every notification uses
                                            // request code 999 and an equal intent, so they
                                            // resolve to the same PendingIntent; OneShot lets it
                                            // fire once.
                                            var notificationIntent = new Intent(context, typeof(SplashActivity));
                                            notificationIntent.PutExtra("Notification", "Notification");
                                            var pd = PendingIntent.GetActivity(context, 999, notificationIntent, PendingIntentFlags.OneShot);

                                            // Looks up the design number by product ID in the
                                            // local data service. Only the expanded text shows it;
                                            // the short text omits it.
                                            var designNumber = MainApplication.dataService.GetOProductGPDesignNo(item.ProductID).DesignNo;
                                            var uri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
                                            // Order times are formatted as day/month/year with a
                                            // 12-hour clock and an AM/PM marker. The server
                                            // comment is shown as the reason in both the short and
                                            // the expanded text.
                                            var builder = new Notification.Builder(context)
                                            .SetSmallIcon(Resource.Drawable.app_logo)
                                            .SetContentTitle("Special Order Rejected")
                                            .SetContentText("Your special order placed at " + item.OrderDate.ToString("dd/MM/yyyy hh:mm tt") + " has been rejected (Reason: " + item.Comment + ")")
                                            .SetStyle(new Notification.BigTextStyle().BigText("Your special order " + designNumber + " placed at " + item.OrderDate.ToString("dd/MM/yyyy hh:mm tt") + " has been rejected (Reason: " + item.Comment + ")"))
                                            .SetAutoCancel(true)
                                            .SetChannelId(ChannelID)
                                            .SetSound(uri)
                                            .SetContentIntent(pd);
                                            // SetDefaults adds the default sound and vibration on
                                            // platforms before Android 8.0. From 8.0 on, these
                                            // come from the channel's settings.
                                            builder.SetDefaults(NotificationDefaults.Sound | NotificationDefaults.Vibrate);

                                            // Every notification uses ID 1000 and the previous one
                                            // is cancelled first. Only the latest order's
                                            // notification stays in the tray, while every
                                            // announced order is still stored as news below.
                                            notificationManager.Cancel(1000);
                                            notificationManager.Notify(1000, builder.Build());

                                            // Each announced order is also saved in the local
                                            // store as a news entry with IsWebNews false, keyed by
                                            // the order GUID.
                                            var web = new WebNews();
                                            web.UniqueGUID = item.UniqueGUID;
                                            web.IsWebNews = false;
                                            web.InsertedTime = DateTime.Now;

                                            // The ##Month##, ##Day## and ##Message## placeholders
                                            // are filled by plain string replacement. The date
                                            // parts come from ApprovedDate, or from now when it is
                                            // null. Example: an approval on day 5 of a month gives
                                            // Day '5', and Month becomes that month's abbreviated
                                            // name in the current culture.
                                            web.NewsHtml = @"<div class='home-blog-item row'><div class='date col-md-4'><div class='date_inner'><p><small>##Month##</small><span>##Day##</span></p></div></div><div class='home-blog-content col-md-20'><div class='intro'><P><SPAN lang=EN style='FONT-SIZE: 16pt; FONT-FAMILY: 'Calibri','sans-serif'; LINE-HEIGHT: 115%; mso-fareast-font-family: 'Times New Roman'; mso-fareast-theme-font: minor-fareast; mso-bidi-font-family: Calibri; mso-ansi-language: EN; mso-fareast-language: EN-US; mso-bidi-language: GU'>##Message##</SPAN></P></div></div></div>"
                                            .Replace("##Month##", item.ApprovedDate == null ? DateTime.Now.ToString("MMM") : item.ApprovedDate.Value.ToString("MMM"))
                                           .Replace("##Day##", item.ApprovedDate == null ? DateTime.Now.Day.ToString() : item.ApprovedDate.Value.Day.ToString())
                                           .Replace("##Message##", "Your special order " + designNumber + " placed at " + item.OrderDate.ToString("dd/MM/yyyy hh:mm tt") + " has been rejected (Reason: " + item.Comment + ")");
                                            MainApplication.dataService.SaveWebNews(web);
                                        }
                                    }
                                }

                                // Re-reads the stored list after the loop and clears it once
                                // splitting gives more than 100 elements, for example 101 IDs.
                                // Cleared IDs can be announced again if their orders still match
                                // the two-day filter.
                                prevID = MainApplication.sharedPreferences.GetString(GlobalVariable.prefParchuranIDs, "");
                                prevIDList = prevID.Split(',');

                                if (prevIDList.Length > 100)
                                {
                                    editor.PutString(GlobalVariable.prefParchuranIDs, "");
                                    editor.Commit();
                                }

                                // The viewed list has the same limit. Clearing it makes every
                                // matching order count as unseen again.
                                prevID = MainApplication.sharedPreferences.GetString(GlobalVariable.prefViewedParchuranIDs, "");
                                prevIDList = prevID.Split(',');

                                if (prevIDList.Length > 100)
                                {
                                    editor.PutString(GlobalVariable.prefViewedParchuranIDs, "");
                                    editor.Commit();
                                }

                            }



                            // The second request fetches orders deleted in the last two days.
                            // count carries over from the rejected orders, so the counter views
                            // show both totals added together.
                            var orderReqDeleted = new OrderListRequest
                            {
                                LastSyncDate = DateTime.Now.AddDays(-2),
                            };

                            json = DataSerializer.Serialize(orderReqDeleted);
                            Utilities.WriteToFile(AppMethods.POrderDeletedItemsApp + "\n" + json, context);

                            var orderListResponseDeleted = await GlobalVariable.ServiceCalls<POrderDeletedItemsAppResponse>(AppMethods.POrderDeletedItemsApp, orderReqDeleted);

                            if (orderListResponseDeleted != null && orderListResponseDeleted.IsSuccess && orderListResponseDeleted.Result != null)
                            {
                                // Deleted orders are counted the same way as rejected ones, but
                                // they are matched on DeletedID, filtered on an OrderDate within
                                // two days, and added to the running count.
                                var shareViewedIDs = MainApplication.sharedPreferences.GetString(GlobalVariable.prefViewedParchuranIDs, "");
                                if (!string.IsNullOrEmpty(shareViewedIDs))
                                {
                                    var viewedIDs = MainApplication.sharedPreferences.GetString(GlobalVariable.prefViewedParchuranIDs, "").Split(',').ToList();
                                    var DeletedIDs = orderListResponseDeleted.Result.Where(x => x.OrderDate > DateTime.Now.AddDays(-2)).Select(x => x.DeletedID).ToList();
                                    foreach (var item in DeletedIDs)
                                    {
                                        if (!viewedIDs.Contains(item.ToString()))
                                            count++;
                                    }
                                }
                                else
                                {
                                    count += orderListResponseDeleted.Result.Where(x => x.OrderDate > DateTime.Now.AddDays(-2)).Count();
                                }

                                // This announced-ID list is shared with the rejected orders. It is
                                // read before the over-100 check, so prevID and prevIDList keep
                                // the content read here for the loop and for the final write
                                // below.
                                var prevID = MainApplication.sharedPreferences.GetString(GlobalVariable.prefParchuranIDs, "");
                                var prevIDList = prevID.Split(',');

                                if (prevIDList.Length > 100)
                                {
                                    editor.PutString(GlobalVariable.prefParchuranIDs, "");
                                    editor.Commit();
                                }

                                // The two-day OrderDate filter is applied again to pick the orders
                                // to announce; the brace that follows only opens a block.
                                var orderList = orderListResponseDeleted.Result.Where(x => x.OrderDate > DateTime.Now.AddDays(-2)).ToList();
                                {

                                    if (orderList != null)
                                    {
                                        var webIDs = string.Empty;
                                        foreach (var item in orderList)
                                        {
                                            // New IDs are appended to prevID in memory here and
                                            // saved once, after the loop. If an exception occurs
                                            // before that save, they stay unsaved and those orders
                                            // count as new on the next broadcast.
                                            if (prevIDList == null || !prevIDList.Contains(item.DeletedID.ToString()))
                                            {
                                                var DesignNumber = item.DesignNo;

                                                if (string.IsNullOrEmpty(prevID))
                                                {
                                                    prevID = item.DeletedID.ToString();
                                                }
                                                else
                                                {
                                                    prevID = prevID + "," + item.DeletedID;
                                                }


                                                var ChannelID = "my_channel_01";

                                                // Get instance of Notification Manager
                                                NotificationManager notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;

                                                // Android 8.0+ supports Notification Channels (https://developer.android.com/preview/features/notification-channels).
                                                if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.O)
                                                {
                                                    // Android 8.0+ supports Notification Channels. In 8.0 any Notification's Importance must be assigned to a Channel.
                                                    // To use the Channel, you must first create a NotificationChannel instance, passing in an ID that is unique to your app. 
                                                    Java.Lang.String channelName = new Java.Lang.String("channel_name");

                                                    // Create the Channel instance and assign it to the app's Notification Manager.
                                                    var channel1 = new NotificationChannel(ChannelID, channelName, NotificationImportance.High);
                                                    notificationManager.CreateNotificationChannel(channel1); // Assign the Channel to the Notification Manager
                                                }

                                                var notificationIntent = new Intent(context, typeof(SplashActivity));
                                                notificationIntent.PutExtra("Notification", "Notification");
                                                var pd = PendingIntent.GetActivity(context, 999, notificationIntent, PendingIntentFlags.OneShot);

                                                var uri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
                                                // Built like the rejected-order notification, with
                                                // the same ID 1000 and the same tap target, but
                                                // titled as a deletion and with no reason text.
                                                var builder = new Notification.Builder(context)
                                                .SetSmallIcon(Resource.Drawable.app_logo)
                                                .SetContentTitle("Special Order Deleted")
                                                .SetContentText("Your special order placed at " + item.OrderDate.ToString("dd/MM/yyyy hh:mm tt") + " has been deleted")
                                                .SetStyle(new Notification.BigTextStyle().BigText("Your special order " + DesignNumber + " placed at " + item.OrderDate.ToString("dd/MM/yyyy hh:mm tt") + " has been deleted"))
                                                .SetAutoCancel(true)
                                                .SetSound(uri)
                                                .SetContentIntent(pd);
                                                builder.SetDefaults(NotificationDefaults.Sound | NotificationDefaults.Vibrate);

                                                notificationManager.Cancel(1000);
                                                notificationManager.Notify(1000, builder.Build());

                                                // Saved as a news entry with IsWebNews false, keyed
                                                // by DeletedID. Month and day come from OrderDate
                                                // here instead of an approval date.
                                                var web = new WebNews();
                                                web.UniqueGUID = item.DeletedID;
                                                web.IsWebNews = false;
                                                web.InsertedTime = DateTime.Now;

                                                web.NewsHtml = @"<div class='home-blog-item row'><div class='date col-md-4'><div class='date_inner'><p><small>##Month##</small><span>##Day##</span></p></div></div><div class='home-blog-content col-md-20'><div class='intro'><P><SPAN lang=EN style='FONT-SIZE: 16pt; FONT-FAMILY: 'Calibri','sans-serif'; LINE-HEIGHT: 115%; mso-fareast-font-family: 'Times New Roman'; mso-fareast-theme-font: minor-fareast; mso-bidi-font-family: Calibri; mso-ansi-language: EN; mso-fareast-language: EN-US; mso-bidi-language: GU'>##Message##</SPAN></P></div></div></div>"
                                                .Replace("##Month##", item.OrderDate.ToString("MMM"))
                                               .Replace("##Day##", item.OrderDate.Day.ToString())
                                               .Replace("##Message##", "Your special order " + DesignNumber + " placed at " + item.OrderDate.ToString("dd/MM/yyyy hh:mm tt") + " has been deleted");
                                                MainApplication.dataService.SaveWebNews(web);
                                            }
                                        }

                                        // Writes the accumulated list back whenever it is
                                        // non-empty, including when no new ID was appended.
                                        if (!string.IsNullOrEmpty(prevID))
                                        {
                                            editor.PutString(GlobalVariable.prefParchuranIDs, prevID);
                                            editor.Commit();
                                        }
                                    }
                                }
                            }

                            // The count goes to the counter view of each activity that Utilities
                            // currently holds. Above zero shows the number; zero hides the view
                            // and clears its text. The two checks are independent, so either
                            // activity, both or neither may be updated.
                            if (Utilities.mainActivity != null && Utilities.mainActivity.tvNCounter != null)
                            {
                                if (count > 0)
                                {
                                    Utilities.mainActivity.tvNCounter.Visibility = Android.Views.ViewStates.Visible;
                                    Utilities.mainActivity.tvNCounter.Text = count.ToString();
                                }
                                else
                                {
                                    Utilities.mainActivity.tvNCounter.Visibility = Android.Views.ViewStates.Gone;
                                    Utilities.mainActivity.tvNCounter.Text = "";
                                }
                            }

                            // Same update for the counter held on baseFragmentActivity.
                            if (Utilities.baseFragmentActivity != null && Utilities.baseFragmentActivity.tvNCounter != null)
                            {
                                if (count > 0)
                                {
                                    Utilities.baseFragmentActivity.tvNCounter.Visibility = Android.Views.ViewStates.Visible;
                                    Utilities.baseFragmentActivity.tvNCounter.Text = count.ToString();
                                }
                                else
                                {
                                    Utilities.baseFragmentActivity.tvNCounter.Visibility = Android.Views.ViewStates.Gone;
                                    Utilities.baseFragmentActivity.tvNCounter.Text = "";
                                }
                            }


                            // The about-us HTML is fetched with the shared commanRequest, and two
                            // fixed image blocks are removed by exact text match before saving.
                            // Any difference in that markup leaves the blocks in place.
                            var aboutUs = await GlobalVariable.WebServiceCalls(AppMethods.AboutUsDataWeb, GlobalVariable.commanRequest);

                            aboutUs = aboutUs.Replace("<DIV class=col-md-12><IMG onerror=loadDefaultImage(this) class=img-responsive style=\"HEIGHT: 175px; FLOAT: right\" src=\"/Images/vision.png\"> </DIV>", "").Replace("<DIV class=col-md-12><IMG onerror=loadDefaultImage(this) class=img-responsive style=\"HEIGHT: 223px; MARGIN-TOP: -32px\" src=\"/Images/mission.png\"> </DIV>", "");
                            MainApplication.dataService.ChangeAboutUsDetail(aboutUs);

                            // In the contact HTML, every H6 tag is turned into H3 and the whole
                            // text is wrapped in an H4 element before it replaces the stored
                            // contact details.
                            var contactUs = await GlobalVariable.WebServiceCalls(AppMethods.ContactUsDataWeb, GlobalVariable.commanRequest);

                            contactUs = "<H4>" + contactUs.Replace("<H6", "<H3").Replace("</H6>", "</H3>") + "</H4>";
                            MainApplication.dataService.ChangeContactDetail(contactUs);

                            // The local image and product counts are reported, together with the
                            // app version and device type, in a usage log. The response is awaited
                            // but not inspected.
                            var ImageCount = MainApplication.dataService.GetDownloadedImageCount();
                            var ProductCount = MainApplication.dataService.GetProductCount();

                            var appUsageReq = new AppLoginUserLogRequest
                            {
                                ImageCount = ImageCount,
                                ProductCount = ProductCount,
                                IsMobileDevice = Utilities.IsMobileDevice,
                                Version = Utilities.VersionName,
                            };

                            json = DataSerializer.Serialize(appUsageReq);
                            Utilities.WriteToFile(AppMethods.AppLoginUserLog + "\n" + json, context);
                            await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.AppLoginUserLog, appUsageReq);

                            editor = null;
                        }
                    }

                    // The menu titles show the draft and offline order counts only when those
                    // counts are above zero. A count of zero leaves the title as it was.
                    if (Utilities.mainActivity != null && Utilities.mainActivity.draftOrderItem != null)
                    {
                        int draftOrderCount = MainApplication.dataService.GetDraftOrderCount();
                        if (draftOrderCount > 0)
                        {
                            Utilities.mainActivity.draftOrderItem.SetTitle(string.Format("Draft Order({0})", draftOrderCount));
                        }
                    }

                    if (Utilities.mainActivity != null && Utilities.mainActivity.offlineOrderItem != null)
                    {
                        int offlineOrderCount = MainApplication.dataService.GetOfflineOrderCount();
                        if (offlineOrderCount > 0)
                        {
                            Utilities.mainActivity.offlineOrderItem.SetTitle(string.Format("Offline Order({0})", offlineOrderCount));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from this method or its service calls is reported to AppCenter
                // Crashes and otherwise ignored. Writes already committed to preferences or to the
                // data service remain.
                Crashes.TrackError(ex);
            }
        }

    }

    #endregion
}
