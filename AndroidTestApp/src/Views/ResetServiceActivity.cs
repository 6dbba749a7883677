/*
 * Runs three full re-downloads of local data from the server: product list pages along with their
 * image entries, the catalogue and master tables plus app-side data with the server's deleted-row
 * list applied, and orders. Each public method shows one shared progress dialog that cannot be
 * cancelled and moves all network and database work onto a thread pool task. Toasts are sent back
 * with RunOnUiThread, and the dialog is hidden again in a finally block. Exceptions are reported
 * to App Center Crashes and not passed to the caller, so the returned Task completes normally.
 * Each method sets its own completion flag on Utilities.syncAppDataAdminComplete, and the product
 * and order resets also store a new sync date in shared preferences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Support.V7.App;
using Android.Widget;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using Com.Nostra13.Universalimageloader.Utils;
using Microsoft.AppCenter.Crashes;
using Exception = System.Exception;

namespace AndroidTestApp.Views {
    /// <summary>
    /// The base of the two activities with the app's toolbar, BaseFragmentActivity and
    /// MainActivity. The server's reset commands (AlarmReceiver) run through whichever of them
    /// is current, under its progress dialog.
    /// </summary>
    public abstract class ResetServiceActivity : AppCompatActivity {
        /// <summary>
        /// The one dialog shared by all three resets. It stays null until the first ShowLoader and
        /// is reused after that, so HideLoader does nothing before any reset has started.
        /// </summary>
        ProgressDialog progressBar;

        /// <summary>
        /// Creates the dialog on first use with the default please-wait text, a spinner and
        /// SetCancelable(false), so Back cannot close it mid-reset; later calls only show it again.
        /// The message is set only when the dialog is created, which is why every reset sets its
        /// own text right after calling this.
        /// </summary>
        private void ShowLoader() {
            if (progressBar == null) {
                progressBar = new ProgressDialog(this);
                progressBar.SetMessage(GetString(Resource.String.lblPleaseWait));
                progressBar.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressBar.Indeterminate = true;
                progressBar.SetCancelable(false);
                progressBar.Show();
            } else {
                if (!progressBar.IsShowing) {
                    progressBar.Show();
                }
            }
        }
        /// <summary>
        /// Dismisses without checking IsShowing. The product and app data resets reach it twice:
        /// once through RunOnUiThread at the end of the background task, and once in finally.
        /// </summary>
        private void HideLoader() {
            if (progressBar != null) {
                progressBar.Dismiss();
            }
        }

        #region Reset Service
        public async Task ResetProductData() {
            try {
                // ShowLoader must come first because it makes sure progressBar is non-null before
                // SetMessage is called.
                ShowLoader();
                progressBar.SetMessage("Reseting product data! Please wait, it may take several seconds!!");
                // Everything inside runs on a thread pool thread, so UI calls in it go through
                // RunOnUiThread. The caller resumes only after the whole body, including every
                // inner await, has finished.
                await Task.Run(async () => {
                    // Taken before any request is sent, so the sync date stored at the end marks
                    // when the reset started rather than when it finished.
                    DateTime? lastSyncDate = DateTime.Now;
                    try {
                        // Cleared first, so a failed DatabaseUpdate leaves the count at 0 instead
                        // of a value from an earlier sync.
                        MainApplication.UpdatedGPCount = 0;
                        // A sync date a hundred years back. The same far-past date goes into every
                        // request that the three resets build.
                        DatabaseUpdateRequest databaseUpdateRequest = new DatabaseUpdateRequest() { SyncDate = DateTime.Now.AddYears(-100) };
                        String logReq = DataSerializer.Serialize(databaseUpdateRequest);
                        // Logs the method name and the serialized request through
                        // Utilities.WriteToFile before the call is made.
                        Utilities.WriteToFile(AppMethods.DatabaseUpdate + "\n" + logReq);

                        // Only TotalGPCount is used from this response; it sizes the paging loop
                        // below.
                        var databaseUpdateResponse = await GlobalVariable.ServiceCalls<DatabaseUpdateResponse>(AppMethods.DatabaseUpdate, databaseUpdateRequest);

                        if (databaseUpdateResponse != null && databaseUpdateResponse.IsSuccess) {
                            // Reset and Delete Existing Product
                            MainApplication.UpdatedGPCount = databaseUpdateResponse.result.TotalGPCount;
                            // The page count is the total divided by the page size in floating
                            // point, rounded up. For example, 250 products with
                            // GETNoOfProductCount 100 gives 2.5, which becomes 3 pages; a total of
                            // 0 gives no pages.
                            double pageCount = System.Convert.ToDouble(MainApplication.UpdatedGPCount / System.Convert.ToDouble(MainApplication.GETNoOfProductCount));
                            pageCount = System.Math.Ceiling(pageCount);

                            // The stored products are cleared once, before any page arrives, and
                            // each successful page is then added. A page whose call returns null
                            // or fails is skipped, and the loop moves on to the next one.
                            MainApplication.dataService.ClearOProductGPList();

                            for (int intCounter = 0; intCounter < pageCount; intCounter++) {
                                int calcPCount = MainApplication.UpdatedGPCount - (intCounter * MainApplication.GETNoOfProductCount);
                                int pageSize = MainApplication.GETNoOfProductCount;
                                if (calcPCount > MainApplication.GETNoOfProductCount) {
                                    calcPCount = pageSize;
                                }

                                var allProductGPListRequest = new AllProductGPListV2Request();
                                allProductGPListRequest.SyncDate = DateTime.Now.AddYears(-100);
                                // intCounter starts at 0 while PageNumber starts at 1, so pages 1
                                // to pageCount are requested, each with the full configured
                                // PageSize.
                                allProductGPListRequest.PageNumber = intCounter + 1;
                                allProductGPListRequest.PageSize = pageSize;
                                String logReq1 = DataSerializer.Serialize(allProductGPListRequest);
                                Utilities.WriteToFile(AppMethods.AllProductGPListV2 + "\n" + logReq1, this);
                                var allProductGPListResponse = await GlobalVariable.ServiceCalls<AllProductGPListV2Response>(AppMethods.AllProductGPListV2, allProductGPListRequest);
                                if (allProductGPListResponse != null && allProductGPListResponse.IsSuccess) {
                                    // OProductFSList is saved as the product rows and is also
                                    // turned into the image entries built below.
                                    MainApplication.dataService.SaveOProductGPList(allProductGPListResponse.Result.OProductFSList);

                                    // save to image download db
                                    var _list = new List<ImageList>();
                                    foreach (OProductGPList item in allProductGPListResponse.Result.OProductFSList) {
                                        // ImageActualName gets GPImageUrl formatted with the
                                        // item's ImageName, ImageName gets the DesignCode, and
                                        // IsDownloaded false marks the entry as not yet fetched.
                                        _list.Add(new ImageList {
                                            ImageActualName = String.Format(GlobalVariable.GPImageUrl, item.ImageName),
                                            ImageName = item.DesignCode,
                                            IsDownloaded = false
                                        });
                                    }
                                    MainApplication.dataService.SaveImageLists(_list, true);

                                    // Process Complete API Call.
                                    var DownloadProcessCompleteRequest = new DownloadProcessCompleteRequest() { DownloadProductCount = pageSize * (intCounter + 1) };
                                    String logReq2 = DataSerializer.Serialize(DownloadProcessCompleteRequest);
                                    Utilities.WriteToFile(AppMethods.DownloadProcessComplete + "\n" + logReq2, this);
                                    // DownloadProductCount is pageSize times the number of pages
                                    // done so far, e.g. 100, 200, then 300 for three pages of 100.
                                    // The response is not inspected.
                                    var DownloadProcessCompleteResponse = await GlobalVariable.ServiceCalls<DownloadProcessCompleteResponse>(AppMethods.DownloadProcessComplete, DownloadProcessCompleteRequest);
                                }
                            }

                            // The start time is written under both prefSyncDate and
                            // prefSyncDateAppUser, using the nullable DateTime's current-culture
                            // ToString. Commit writes synchronously on this background thread.
                            ISharedPreferencesEditor editor = MainApplication.sharedPreferences.Edit();
                            editor.PutString(GlobalVariable.prefSyncDate, lastSyncDate.ToString());
                            editor.PutString(GlobalVariable.prefSyncDateAppUser, lastSyncDate.ToString());
                            editor.Commit();
                            RunOnUiThread(async () => {
                                Toast.MakeText(this, "Application data has been reset!", ToastLength.Long).Show();
                            });

                            // Set only on the successful DatabaseUpdate path, after every page has
                            // been tried.
                            Utilities.syncAppDataAdminComplete.IsProductResetComplete = true;
                        }
                        else if (databaseUpdateResponse != null && !string.IsNullOrEmpty(databaseUpdateResponse.Message)) {
                            // An unsuccessful response that has a message is toasted; a null
                            // response, or one with an empty message, ends the reset with no
                            // toast.
                            RunOnUiThread(() => Toast.MakeText(this, "Something went wrong! " + databaseUpdateResponse.Message, ToastLength.Long).Show());
                        }
                    }
                    catch (Exception ssex) {
                        // Exceptions inside the task are reported and swallowed here, so the outer
                        // await completes normally and the dialog is still hidden.
                        Crashes.TrackError(ssex);
                    }
                    // Hides the dialog from the UI thread as soon as the task body ends, whether
                    // or not it failed.
                    RunOnUiThread(async () => {
                        HideLoader();
                    });
                });
            }
            catch (Exception ex) {
                // Catches anything that escapes ShowLoader, SetMessage or the task; the finally
                // then hides the dialog.
                Crashes.TrackError(ex);
            } finally {
                HideLoader();
            }
        }

        /// <summary>
        /// Makes two calls in sequence. DatabaseUpdate fills the catalogue and master tables, and
        /// DatabaseUpdateApp fills customer forms plus recent and favourite data. After both, it
        /// applies the server's deleted-row list gathered from the first call.
        /// </summary>
        public async Task ResetAppData() {
            try {
                ShowLoader();
                progressBar.SetMessage("Resting application data! Please wait, it may take several seconds!");
                await Task.Run(async () => {
                    try {
                        MainApplication.UpdatedGPCount = 0;
                        var databaseUpdateRequest = new DatabaseUpdateRequest();
                        databaseUpdateRequest.SyncDate = DateTime.Now.AddYears(-100);
                        string logReq = DataSerializer.Serialize(databaseUpdateRequest);
                        Utilities.WriteToFile(AppMethods.DatabaseUpdate + "\n" + logReq);

                        var databaseUpdateResponse = await GlobalVariable.ServiceCalls<DatabaseUpdateResponse>(AppMethods.DatabaseUpdate, databaseUpdateRequest);

                        // Declared outside the success branch so that the delete section still
                        // runs, with nothing to remove, when the first call fails.
                        var listDeletedRef = new List<ODeletedRefList>();
                        if (databaseUpdateResponse != null && databaseUpdateResponse.IsSuccess) {
                            // Nineteen table lists from the first response are saved one after
                            // another, all with the same false flag.
                            MainApplication.dataService.SaveOBrandCatalogueCategoryMappingList(databaseUpdateResponse.result.oBrandCatalogueCategoryMappingList, false);
                            MainApplication.dataService.SaveOBrandCatalogueCollectionMappingList(databaseUpdateResponse.result.oBrandCatalogueCollectionMappingList, false);
                            MainApplication.dataService.SaveOBrandCollectionTypeList(databaseUpdateResponse.result.oBrandCollectionTypeList, false);
                            MainApplication.dataService.SaveOCatalogueCategoryCollectionMappingList(databaseUpdateResponse.result.oCatalogueCategoryCollectionMappingList, false);
                            MainApplication.dataService.SaveOCatalogueCategoryTypeList(databaseUpdateResponse.result.oCatalogueCategoryTypeList, false);
                            MainApplication.dataService.SaveOCatalogueCollectionTypeList(databaseUpdateResponse.result.oCatalogueCollectionTypeList, false);
                            MainApplication.dataService.SaveODesignCodeList(databaseUpdateResponse.result.oDesignCodeList, false);
                            MainApplication.dataService.SaveOMasterDataList(databaseUpdateResponse.result.oMasterDataList, false);
                            MainApplication.dataService.SaveOMasterDataTypeList(databaseUpdateResponse.result.oMasterDataTypeList, false);
                            MainApplication.dataService.SaveOOrnamentCategoryBrandMappingList(databaseUpdateResponse.result.oOrnamentCategoryBrandMappingList, false);
                            MainApplication.dataService.SaveOOrnamentCategoryMappingList(databaseUpdateResponse.result.oOrnamentCategoryMappingList, false);
                            MainApplication.dataService.SaveOOrnamentCategorySubTypeList(databaseUpdateResponse.result.oOrnamentCategorySubTypeList, false);
                            MainApplication.dataService.SaveOOrnamentCategoryTypeList(databaseUpdateResponse.result.oOrnamentCategoryTypeList, false);
                            MainApplication.dataService.SaveOOrnamentCollectionCategoryMappingList(databaseUpdateResponse.result.oOrnamentCollectionCategoryMappingList, false);
                            MainApplication.dataService.SaveOOrnamentCollectionMappingList(databaseUpdateResponse.result.oOrnamentCollectionMappingList, false);
                            MainApplication.dataService.SaveOOrnamentCollectionSubTypeList(databaseUpdateResponse.result.oOrnamentCollectionSubTypeList, false);
                            MainApplication.dataService.SaveOOrnamentCollectionTypeList(databaseUpdateResponse.result.oOrnamentCollectionTypeList, false);
                            MainApplication.dataService.SaveOWebCatalogueList(databaseUpdateResponse.result.oWebCatalogueList, false);
                            MainApplication.dataService.SaveOCBSizeData(databaseUpdateResponse.result.oCBSizeData, false);

                            // Only stored here; unlike ResetProductData, this method requests no
                            // product pages.
                            MainApplication.UpdatedGPCount = databaseUpdateResponse.result.TotalGPCount;

                            #region Delete Product from list

                            if (databaseUpdateRequest.SyncDate > DateTime.Now.AddYears(-50)) {
                                var designNoList = databaseUpdateResponse.result.DesignNoList;
                                if (designNoList != null) {
                                    foreach (var item in designNoList) {
                                        MainApplication.imageLoader.DiskCache.Remove(String.Format(GlobalVariable.GPImageUrl, item) + "actualImage");
                                        MemoryCacheUtils.RemoveFromCache(String.Format(GlobalVariable.GPImageUrl, item), MainApplication.imageLoader.MemoryCache);
                                        MainApplication.dataService.UpdateImageState(item, false);
                                    }
                                }
                            }

                            #endregion

                            #region Sync Deleted Ref List Data

                            // A null list is allowed and simply adds no deletions.
                            if (databaseUpdateResponse.result.oDeletedRefList != null) {
                                listDeletedRef.AddRange(databaseUpdateResponse.result.oDeletedRefList);
                            }

                            #endregion
                        }
                        else if (databaseUpdateResponse != null && !string.IsNullOrEmpty(databaseUpdateResponse.Message)) {
                            RunOnUiThread(() => Toast.MakeText(this, "Something went wrong! " + databaseUpdateResponse.Message, ToastLength.Long).Show());
                        }

                        // The second call runs whatever the first one returned. It uses
                        // DatabaseUpdateApp with its own request carrying the same far-past date,
                        // and it is not logged through WriteToFile.
                        var databaseUpdateRequest2 = new DatabaseUpdateRequest();
                        databaseUpdateRequest2.SyncDate = DateTime.Now.AddYears(-100);

                        var databaseUpdateResponse2 = await GlobalVariable.ServiceCalls<DatabaseUpdateResponse>(AppMethods.DatabaseUpdateApp, databaseUpdateRequest2);

                        if (databaseUpdateResponse2 != null && databaseUpdateResponse2.IsSuccess) {
                            // Customer forms, recent data and favourite data are saved with false,
                            // as the first call's tables were.
                            MainApplication.dataService.SaveOCustomerPartyForm(databaseUpdateResponse2.result.oCustomerPartyForm, false);
                            MainApplication.dataService.SaveRecentData(databaseUpdateResponse2.result.RecentData, false);
                            MainApplication.dataService.SaveFavouriteData(databaseUpdateResponse2.result.FavouriteData, false);
                        }
                        else if (databaseUpdateResponse2 != null && !string.IsNullOrEmpty(databaseUpdateResponse2.Message)) {
                            RunOnUiThread(() => Toast.MakeText(this, "Something went wrong! " + databaseUpdateResponse2.Message, ToastLength.Long).Show());
                        }

                        #region Delete Data
                        // Deletions run after both sets of saves, so each removal applies on top
                        // of whatever the saves above just wrote. IDs for these six integer-keyed
                        // tables go through int.Parse. A non-numeric DeletedID throws, and the
                        // catch below then skips the remaining deletes, the completion flag and
                        // the toast.
                        var bcmRemove = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_BrandCollectionType).Select(x => int.Parse(x.DeletedID)).ToList();
                        if (bcmRemove != null) {
                            foreach (var item in bcmRemove) {
                                MainApplication.dataService.RemoveOBrandCollectionTypeList(item);
                            }
                        }

                        var mdRemove = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_MasterData).Select(x => int.Parse(x.DeletedID)).ToList();
                        if (mdRemove != null) {
                            foreach (var item in mdRemove) {
                                MainApplication.dataService.RemoveOMasterDataList(item);
                            }
                        }

                        var mdtRemove = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_MasterDataType).Select(x => int.Parse(x.DeletedID)).ToList();
                        if (mdtRemove != null) {
                            foreach (var item in mdtRemove) {
                                MainApplication.dataService.RemoveOMasterDataTypeList(item);
                            }
                        }

                        var ocstRemove = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_OrnamentCategorySubType).Select(x => int.Parse(x.DeletedID)).ToList();
                        if (ocstRemove != null) {
                            foreach (var item in ocstRemove) {
                                MainApplication.dataService.RemoveOOrnamentCategorySubTypeList(item);
                            }
                        }

                        var octRemove = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_OrnamentCategoryType).Select(x => int.Parse(x.DeletedID)).ToList();
                        if (octRemove != null) {
                            foreach (var item in octRemove) {
                                MainApplication.dataService.RemoveOOrnamentCategoryTypeList(item);
                            }
                        }

                        var octRemove2 = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_OrnamentCollectionType).Select(x => int.Parse(x.DeletedID)).ToList();
                        if (octRemove2 != null) {
                            foreach (var item in octRemove2) {
                                MainApplication.dataService.RemoveOOrnamentCollectionTypeList(item);
                            }
                        }

                        // Order tables keep DeletedID as a string and pass it on unparsed:
                        // LiveOrderMaster rows go to RemoveOrderList, LivePOrderMaster rows to
                        // RemovePCOrderList, and POrder rows to RemoveParchuranOrderList.
                        var ordRemove = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_LiveOrderMaster).Select(x => x.DeletedID).ToList();
                        if (ordRemove != null) {
                            foreach (var item in ordRemove) {
                                MainApplication.dataService.RemoveOrderList(item);
                            }
                        }

                        var pcordRemove = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_LivePOrderMaster).Select(x => x.DeletedID).ToList();
                        if (pcordRemove != null) {
                            foreach (var item in pcordRemove) {
                                MainApplication.dataService.RemovePCOrderList(item);
                            }
                        }

                        var porderRemove = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_POrder).Select(x => x.DeletedID).ToList();
                        if (porderRemove != null) {
                            foreach (var item in porderRemove) {
                                MainApplication.dataService.RemoveParchuranOrderList(item);
                            }
                        }

                        // Customer party forms are removed by their string ID after
                        // DatabaseUpdateApp has saved that table.
                        var cpfRemove = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_CustomerPartyForm).Select(x => x.DeletedID).ToList();
                        if (cpfRemove != null) {
                            foreach (var item in cpfRemove) {
                                MainApplication.dataService.RemoveOCustomerPartyForm(item);
                            }
                        }
                        #endregion

                        // Set whenever the body gets this far without an exception. Neither this
                        // flag nor the toast that follows depends on how the two calls turned out.
                        Utilities.syncAppDataAdminComplete.IsAppDataResetComplete = true;

                        RunOnUiThread(async () => {
                            Toast.MakeText(this, "Application data has been reset!", ToastLength.Long).Show();
                        });
                    }
                    catch (Exception ssex) {
                        // Reports and swallows the exception, so the dialog is still hidden by the
                        // line below and by finally.
                        Crashes.TrackError(ssex);
                    }
                    RunOnUiThread(async () => {
                        HideLoader();
                    });
                });
            }
            catch (Exception ex) {
                Crashes.TrackError(ex);
            } finally {
                HideLoader();
            }
        }

        /// <summary>
        /// Unlike the other two resets, the task body here has no try of its own. Any exception
        /// comes out through the await into the outer catch, and only the finally hides the dialog.
        /// </summary>
        public async Task ResetOrderData() {
            try {
                ShowLoader();
                progressBar.SetMessage("Resting order data! Please wait, it may take several seconds!");
                await Task.Run(async () => {
                    OrderListRequest orderListRequest = new OrderListRequest() { LastSyncDate = DateTime.Now.AddYears(-100) };
                    // Taken after the request is built but before the call, and stored as
                    // prefOrderSyncDate once the orders are saved.
                    DateTime? lastSyncDate = DateTime.Now;
                    String logReq = DataSerializer.Serialize(orderListRequest);
                    Utilities.WriteToFile(AppMethods.OrderList + "\n" + logReq, this);
                    var orderListResponse = await GlobalVariable.ServiceCalls<OrderListResponse>(AppMethods.OrderList, orderListRequest);

                    if (orderListResponse != null && orderListResponse.IsSuccess) {
                        // A successful response with no Result or no aaData saves nothing and
                        // leaves the completion flag unset, with no toast.
                        if (orderListResponse.Result != null && orderListResponse.Result.aaData != null) {
                            List<SharedData.Models.Order> orderOldList = new List<SharedData.Models.Order>();
                            var orderDetailList = new List<OrderDetail>();
                            var orderItemList = new List<OrderItem>();
                            var orderImageList = new List<OrderImages>();

                            // Each server order becomes an Order header, its OrderItem rows and
                            // one OrderDetail. These are collected into lists and written only
                            // after the whole response has been mapped.
                            foreach (OrderDetailResponse item in orderListResponse.Result.aaData) {
                                // UserID comes from the current request context, not from the
                                // server item.
                                SharedData.Models.Order savePOrder = new SharedData.Models.Order() {
                                    Comment = item.Comment,
                                    CustomerID = item.CustomerID,
                                    IsDraft = item.IsDraft,
                                    OrderDate = item.OrderDate,
                                    OrderGuid = item.OrderGuid,
                                    WorkOrderNo = item.WorkOrderNo,
                                    OrderNo = item.OrderNo,
                                    OrderStatusId = item.OrderStatusId,
                                    UserID = GlobalVariable.commanRequest.UserID,
                                    IsExhibition = item.IsExhibition,
                                };
                                orderOldList.Add(savePOrder);

                                foreach (OrderItemResponse orderItem in item.list) {
                                    // Field names differ between the two types: Qty is stored as
                                    // Qty1, and Weight1 as Weight.
                                    OrderItem orderItemsItem = new OrderItem() {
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
                                    orderItemList.Add(orderItemsItem);
                                }

                                foreach (var image in item.imageDetail) {
                                    var ordImage = new SharedData.Models.OrderImages() {
                                        ImageUrl = image,
                                        OrderGuid = savePOrder.OrderGuid,
                                    };
                                    orderImageList.Add(ordImage);
                                }

                                // DeliveryDate is taken from FormDeliveryDate, and SubPartyCode is
                                // kept in Extra3.
                                var dItem = new OrderDetail() {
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
                                orderDetailList.Add(dItem);
                            }

                            // Every order in the response is first removed by its OrderGuid, so
                            // the saves below write it afresh rather than next to an existing row
                            // with that GUID.
                            foreach (var item in orderOldList) {
                                MainApplication.dataService.RemoveOrderListGuID(item.OrderGuid);
                            }

                            // Headers, items and details are saved in that order, each as a single
                            // list.
                            MainApplication.dataService.SaveOrderList(orderOldList);
                            MainApplication.dataService.SaveOrderItemList(orderItemList);
                            MainApplication.dataService.SaveOrderDetailList(orderDetailList);

                            ISharedPreferencesEditor editor = MainApplication.sharedPreferences.Edit();
                            editor.PutString(GlobalVariable.prefOrderSyncDate, lastSyncDate.ToString());
                            editor.Commit();

                            // Set only when orders were mapped and saved. This reset shows no
                            // success toast.
                            Utilities.syncAppDataAdminComplete.IsStockOrderDataResetComplete = true;
                        }
                    }
                    else if (orderListResponse != null && !string.IsNullOrEmpty(orderListResponse.Message)) {
                        // As in the other resets, only a failed response that carries a message is
                        // reported to the user.
                        RunOnUiThread(() => Toast.MakeText(this, "Something went wrong! " + orderListResponse.Message, ToastLength.Long).Show());
                    }
                });
            }
            catch (Exception ex) {
                // Also receives exceptions from the task body, since that body has no catch of its
                // own.
                Crashes.TrackError(ex);
            } finally {
                HideLoader();
            }
        }
        #endregion
    }
}
