/*
 * Drives the login screen. It checks the typed username and password, calls the AppLogin service
 * on a background task and, on success, runs a multi-step data sync before opening the next
 * screen. DoLogin first sorts the login response into blocked, inactive, version and failure
 * cases. It then calls DatabaseUpdate, DatabaseUpdateApp, FirstTimeDownloadStatics and a paged
 * AllProductGPListV2 download in that order, saving each result through
 * MainApplication.dataService. Shared state lives in GlobalVariable.commanRequest, Utilities
 * statics and MainApplication.sharedPreferences; OnCreate clears the session part of it, so
 * opening this screen logs the user out. View changes from the background task go through
 * RunOnUiThread, while the ShowLoader dialog covers the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using Com.Nostra13.Universalimageloader.Utils;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Views {
    /// <summary>
    /// Handling orientation and screen-size changes in the activity itself keeps it from being
    /// recreated on rotation, so the progress dialog and the running login task stay attached to
    /// the same instance. StateHidden keeps the keyboard closed when the screen opens.
    /// </summary>
    [Activity(Label = "Login Screen",
		ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize,
		WindowSoftInputMode = SoftInput.StateHidden)]
    public class LoginActivity : Activity, View.IOnClickListener, ActionMode.ICallback, View.IOnFocusChangeListener {
        /// <summary>
        /// Created lazily by ShowLoader on its first call and reused afterwards. HideLoader only
        /// dismisses it, so a later login shows the same dialog again.
        /// </summary>
        private ProgressDialog progressBar;
        /// <summary>
        /// Bound in OnCreate. Errors from the login checks and from every sync step are shown on
        /// txtPassword, not on txtEmail.
        /// </summary>
        private TextInputLayout txtEmail, txtPassword;
        /// <summary>
        /// Time of the last back press. It starts five seconds in the past so the first press can
        /// never fall inside OnBackPressed's four-second window.
        /// </summary>
        private DateTime dt = DateTime.Now.AddSeconds (-5);

        /// <summary>
        /// Handles clicks from the two views OnCreate registers. The forgot-password label opens
        /// BaseFragmentActivity with an extra naming ForgotPasswordFragment, and the login button
        /// starts DoLogin; any other id is ignored.
        /// </summary>
        public void OnClick (View v) {
            switch (v.Id) {
                case Resource.Id.lbl_forgot_password:
                    var li = new Intent (this, typeof (BaseFragmentActivity));
                    li.PutExtra ("EXTRA_FRAGMENT_SIGNUP", "ForgotPasswordFragment");
                    StartActivity (li);
                    break;
                case Resource.Id.btn_login:
                    DoLogin ();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Estimates the physical diagonal in inches by dividing the pixel counts by the real dots
        /// per inch on each axis. For example, 1080 by 1920 pixels at 400 dpi gives 2.7 by 4.8
        /// inches, a diagonal of about 5.5, so the device counts as a phone. Any exception is
        /// logged and treated as not a tablet.
        /// </summary>
        public bool IsTablet () {
            try {
                // Compute screen size
                DisplayMetrics dm = Resources.DisplayMetrics;
                float screenWidth = dm.WidthPixels / dm.Xdpi;
                float screenHeight = dm.HeightPixels / dm.Ydpi;
                double size = Math.Sqrt (Math.Pow (screenWidth, 2) +
                    Math.Pow (screenHeight, 2));
                // Tablet devices should have a screen size greater than 6 inches
                return size >= 6;
            } catch (Exception ex) {
                Android.Util.Log.Error ("ErrorTitle", "Failed to compute screen size", ex);
                return false;
            }
        }

        /// <summary>
        /// Runs the whole login: it shows the loader, rejects empty fields, then hands the network
        /// work to a thread-pool task. Task.Run is not awaited, so DoLogin returns to OnClick as
        /// soon as the task is queued, and all feedback from the task reaches the screen through
        /// RunOnUiThread.
        /// </summary>
        private async void DoLogin () {
            ShowLoader ();
            progressBar.SetMessage ("Please wait! Loggining...");
            // Both values are trimmed, so a password with leading or trailing spaces is sent, and
            // later stored encrypted, without them.
            var email = txtEmail.EditText.Text.ToString ().Trim ();
            var password = txtPassword.EditText.Text.ToString ().Trim ();
            // Only emptiness is checked here, and the username is checked first. Each early exit
            // hides the loader itself because the finally block further down has not been reached
            // yet.
            if (string.IsNullOrEmpty (email)) {
                txtEmail.ErrorEnabled = true;
                txtEmail.Error = "Invalid Username";
                HideLoader ();
                return;
            } else if (string.IsNullOrEmpty (password)) {
                txtPassword.ErrorEnabled = true;
                txtPassword.Error = "Invalid Password";
                HideLoader ();
                return;
            }
            // Saves the last known location before any network call. This same editor instance is
            // reused later to store the product page counter and the session values.
            var editor = MainApplication.sharedPreferences.Edit ();
            editor.PutString (GlobalVariable.prefLocation, GlobalVariable.commanRequest.LastLocation);
            editor.Commit ();;
            Utilities.HideKeyboard (this, null);
            // Everything inside runs on a thread-pool thread; views and the dialog are touched
            // only inside RunOnUiThread callbacks.
            System.Threading.Tasks.Task.Run (async () => {
                // The username goes into the shared commanRequest, not into AppLoginRequest, which
                // carries only the password, device type and version.
                GlobalVariable.commanRequest.AppUsername = email;
                try {
                    // If the lookup fails, VersionName and VersionCode keep whatever they held
                    // before, and the request sends that version.
                    var pinfo = this.PackageManager.GetPackageInfo (this.PackageName, 0);
                    Utilities.VersionName = pinfo.VersionName;
                    Utilities.VersionCode = pinfo.VersionCode;
                } catch (PackageManager.NameNotFoundException) {}
                // A device with a diagonal of 6 inches or more is reported as not mobile.
                Utilities.IsMobileDevice = !IsTablet ();
                var appLoginRequest = new SharedData.Models.Request.AppLoginRequest {
                    Password = password,
                    IsMobileDevice = Utilities.IsMobileDevice,
                    Version = Utilities.VersionName
                };
                // The response falls into one of three paths: a non-null result goes through the
                // checks below, a response without a result shows its own message or a fallback,
                // and a null response shows a generic service error.
                var appLoginResponse = await GlobalVariable.ServiceCalls<AppLoginResponse> (AppMethods.AppLogin, appLoginRequest);
                if (appLoginResponse?.result != null) {
                    // These two exact server messages are matched before any flag on the result,
                    // so they take precedence even when the result also reports the user as
                    // blocked or inactive.
                    if (appLoginResponse.Message == "Invalid Username." || appLoginResponse.Message == "Invalid Temp. Password.") {
                        RunOnUiThread (async () => {
                            txtPassword.ErrorEnabled = true;
                            txtPassword.Error = appLoginResponse.Message;
                            HideLoader ();
                        });
                        return;
                    } else if (appLoginResponse.result.IsBlock) {
                        RunOnUiThread (async () => {
                            txtPassword.ErrorEnabled = true;
                            txtPassword.Error = "Username is blocked, please contact to administrator.";
                            var editor1 = MainApplication.sharedPreferences.Edit ();
                            editor1.Remove (GlobalVariable.prefIsRegistered);
                            editor1.Remove (GlobalVariable.prefSyncDate);
                            editor1.Remove (GlobalVariable.prefSyncDateAppUser);
                            editor1.Commit ();
                            var pathToDatabase = System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), "samplecatalog.db3");
                            MainApplication.dataService.TruncateTables (pathToDatabase);
                            var cacheDir = StorageUtils.GetCacheDirectory (ApplicationContext);
                            var fileList = cacheDir.List ();
                            for (int i = 0; i < fileList.Length; i++) {
                                var file = new Java.IO.File (cacheDir, fileList[i]);
                                file.Delete ();
                            }
                            HideLoader ();
                        });
                        return;
                    } else if (!appLoginResponse.result.IsActive) {
                        RunOnUiThread (async () => {
                            txtPassword.ErrorEnabled = true;
                            txtPassword.Error = "Username is in-active temporary, please contact to administrator.";
                            HideLoader ();
                        });
                        return;
                    } else if (appLoginResponse.result.IsAndroidSessionTimeout) {
                        RunOnUiThread (async () => {
                            var temporarySessionCounter = MainApplication.sharedPreferences.GetInt (GlobalVariable.prefTemporarySessionCounter, 0);
                            if (temporarySessionCounter >= appLoginResponse.result.AndroidSessionTimeout) {
                                txtPassword.ErrorEnabled = true;
                                txtPassword.Error = "Temporary session timeout, please contact administrator";
                                HideLoader ();
                            }
                        });
                    } else if (appLoginResponse.Message != null && appLoginResponse.Message.Contains ("Your Android App version is")) {
                        RunOnUiThread (async () => {
                            txtPassword.ErrorEnabled = true;
                            txtPassword.Error = appLoginResponse.Message;
                            HideLoader ();
                        });
                        return;
                    } else if (!appLoginResponse.IsSuccess) {
                        RunOnUiThread (async () => {
                            txtPassword.ErrorEnabled = true;
                            txtPassword.Error = string.IsNullOrEmpty (appLoginResponse.Message) ? "Invalid username or password" : appLoginResponse.Message;
                            HideLoader ();
                        });
                        return;
                    } else {
                        GlobalVariable.commanRequest.UserID = appLoginResponse.result.UserID;
                        GlobalVariable.commanRequest.SessionID = appLoginResponse.result.SessionID;
                        Utilities.IsAndroidSessionTimeout = appLoginResponse.result.IsAndroidSessionTimeout;
                        Utilities.CustomerID = appLoginResponse.result.CustomerID;
                        Utilities.CanSS = appLoginResponse.result.CanSS;
                    }
                } else if (appLoginResponse != null) {
                    RunOnUiThread (async () => {
                        txtPassword.ErrorEnabled = true;
                        txtPassword.Error = string.IsNullOrEmpty (appLoginResponse.Message) ? "Service error while AppLogin" : appLoginResponse.Message;
                        HideLoader ();
                    });
                    return;
                } else {
                    RunOnUiThread (async () => {
                        txtPassword.ErrorEnabled = true;
                        txtPassword.Error = "Service error while AppLogin";
                        HideLoader ();
                    });
                    return;
                }

                // Deletions reported by DatabaseUpdate are collected here and applied only after
                // DatabaseUpdateApp succeeds. Product deletions wait until after the product pages
                // are saved.
                List<ODeletedRefList> deletedRefList = new List<ODeletedRefList> ();
                // Taken before any sync request and stored as both sync dates only when every step
                // succeeds. The next sync then asks for changes since this moment, which includes
                // anything changed on the server while this run was in progress.
                DateTime? lastSyncDate = DateTime.Now;
                // Each sync failure returns out of this try, so on those paths the finally block
                // is what hides the loader; the error text stays under the password field.
                try {
                    RunOnUiThread (async () => {
                        ((AlertDialog) progressBar).SetMessage ("Loading application data! Please wait, it may take several minutes for the first time!");
                    });
                    // Reset before DatabaseUpdate sets it from TotalGPCount; the paging loop below
                    // derives its page count from this value.
                    MainApplication.UpdatedGPCount = 0;
                    var databaseUpdateRequest = new SharedData.Models.Request.DatabaseUpdateRequest();
                    // With no saved sync date the fallback is a hundred years ago, written with
                    // DateTime.ToString and read back with DateTime.Parse in the current culture.
                    // The fifty-year comparisons below use this gap to tell a first sync from an
                    // incremental one.
                    databaseUpdateRequest.SyncDate = DateTime.Parse(MainApplication.sharedPreferences.GetString(GlobalVariable.prefSyncDate, DateTime.Now.AddYears(-100).ToString()));
                    var serializedData = DataSerializer.Serialize(databaseUpdateRequest);
                    // Writes the method name and serialized request through Utilities.WriteToFile
                    // before the call; the later requests are written the same way.
                    Utilities.WriteToFile(AppMethods.DatabaseUpdate + "\n" + serializedData, this);
                    var databaseUpdateResponse = await GlobalVariable.ServiceCalls<DatabaseUpdateResponse>(AppMethods.DatabaseUpdate, databaseUpdateRequest);
                    // Each catalogue list in the result is passed to its own save method on
                    // dataService, one after another.
                    if (databaseUpdateResponse != null && databaseUpdateResponse.IsSuccess) {
                        MainApplication.dataService.SaveOBrandCatalogueCategoryMappingList (databaseUpdateResponse.result.oBrandCatalogueCategoryMappingList);
                        MainApplication.dataService.SaveOBrandCatalogueCollectionMappingList (databaseUpdateResponse.result.oBrandCatalogueCollectionMappingList);
                        MainApplication.dataService.SaveOBrandCollectionTypeList (databaseUpdateResponse.result.oBrandCollectionTypeList);
                        MainApplication.dataService.SaveOCatalogueCategoryCollectionMappingList (databaseUpdateResponse.result.oCatalogueCategoryCollectionMappingList);
                        MainApplication.dataService.SaveOCatalogueCategoryTypeList (databaseUpdateResponse.result.oCatalogueCategoryTypeList);
                        MainApplication.dataService.SaveOCatalogueCollectionTypeList (databaseUpdateResponse.result.oCatalogueCollectionTypeList);
                        MainApplication.dataService.SaveODesignCodeList (databaseUpdateResponse.result.oDesignCodeList);
                        MainApplication.dataService.SaveOMasterDataList (databaseUpdateResponse.result.oMasterDataList);
                        MainApplication.dataService.SaveOMasterDataTypeList (databaseUpdateResponse.result.oMasterDataTypeList);
                        MainApplication.dataService.SaveOOrnamentCategoryBrandMappingList (databaseUpdateResponse.result.oOrnamentCategoryBrandMappingList);
                        MainApplication.dataService.SaveOOrnamentCategoryMappingList (databaseUpdateResponse.result.oOrnamentCategoryMappingList);
                        MainApplication.dataService.SaveOOrnamentCategorySubTypeList (databaseUpdateResponse.result.oOrnamentCategorySubTypeList);
                        MainApplication.dataService.SaveOOrnamentCategoryTypeList (databaseUpdateResponse.result.oOrnamentCategoryTypeList);
                        MainApplication.dataService.SaveOOrnamentCollectionCategoryMappingList (databaseUpdateResponse.result.oOrnamentCollectionCategoryMappingList);
                        MainApplication.dataService.SaveOOrnamentCollectionMappingList (databaseUpdateResponse.result.oOrnamentCollectionMappingList);
                        MainApplication.dataService.SaveOOrnamentCollectionSubTypeList (databaseUpdateResponse.result.oOrnamentCollectionSubTypeList);
                        MainApplication.dataService.SaveOOrnamentCollectionTypeList (databaseUpdateResponse.result.oOrnamentCollectionTypeList);
                        MainApplication.dataService.SaveOWebCatalogueList (databaseUpdateResponse.result.oWebCatalogueList);
                        MainApplication.dataService.SaveOCBSizeData (databaseUpdateResponse.result.oCBSizeData);

                        // TotalGPCount decides how many product pages are fetched later.
                        MainApplication.UpdatedGPCount = databaseUpdateResponse.result.TotalGPCount;
                        // Only on an incremental sync, with a saved date inside the last fifty
                        // years, are cached images for changed design codes evicted. This removes
                        // the disk entry keyed by the image URL plus actualImage and the memory
                        // entries for the URL, and sets the stored image state to false. On a
                        // first sync the hundred-year fallback skips this.
                        if (databaseUpdateRequest.SyncDate > DateTime.Now.AddYears (-50)) {
                            var designNoList = databaseUpdateResponse.result.DesignNoList;
                            if (designNoList != null) {
                                foreach (var designCode in designNoList) {
                                    MainApplication.imageLoader.DiskCache.Remove (string.Format (GlobalVariable.GPImageUrl, designCode) + "actualImage");
                                    MemoryCacheUtils.RemoveFromCache (string.Format (GlobalVariable.GPImageUrl, designCode), MainApplication.imageLoader.MemoryCache);
                                    MainApplication.dataService.UpdateImageState (designCode, false);
                                }
                            }
                        }
                        // Kept without applying; the deletion region further down uses this list.
                        if (databaseUpdateResponse.result.oDeletedRefList != null) {
                            deletedRefList.AddRange (databaseUpdateResponse.result.oDeletedRefList);
                        }
                    } else if (databaseUpdateResponse != null) {
                        RunOnUiThread (async () => {
                            Toast.MakeText(this, "Something went wrong! " + databaseUpdateResponse.Message, ToastLength.Long).Show();
                            txtPassword.ErrorEnabled = true;
                            txtPassword.Error = "GetDatabaseUpdate failed " + databaseUpdateResponse.Message + "\n";
                        });
                        return;
                    } else {
                        RunOnUiThread(async () =>
                        {
                            Toast.MakeText(this, "Something went wrong!", ToastLength.Long)
                                .Show();
                            txtPassword.ErrorEnabled = true;
                            txtPassword.Error = "GetDatabaseUpdate failed with no result\n";
                        });
                        return;
                    }

                    // DatabaseUpdateApp uses the per-user sync date, which OnCreate removes, so
                    // after a fresh visit to this screen it falls back to a hundred years ago.
                    databaseUpdateRequest = new SharedData.Models.Request.DatabaseUpdateRequest();
                    databaseUpdateRequest.SyncDate = DateTime.Parse(MainApplication.sharedPreferences.GetString(GlobalVariable.prefSyncDateAppUser, DateTime.Now.AddYears(-100).ToString()));
                    var databaseUpdateAppResponse = await GlobalVariable.ServiceCalls<DatabaseUpdateResponse>(AppMethods.DatabaseUpdateApp, databaseUpdateRequest);
                    if (databaseUpdateAppResponse != null && databaseUpdateAppResponse.IsSuccess) {
                        // On a first user sync, the stored customer party forms and favourites are
                        // cleared so the lists from the server replace them rather than being
                        // added to them.
                        if (databaseUpdateRequest.SyncDate < DateTime.Now.AddYears (-50)) {
                            MainApplication.dataService.ClearOCustomerPartyForm();
                            MainApplication.dataService.ClearFavouriteData();
                        }
                        MainApplication.dataService.SaveOCustomerPartyForm (databaseUpdateAppResponse.result.oCustomerPartyForm);
                        MainApplication.dataService.SaveFavouriteData(databaseUpdateAppResponse.result.FavouriteData);
                        #region Remove updated items
                        // Each table's IDs are filtered out of the collected deletions. Integer
                        // tables parse DeletedID with int.Parse, and a non-numeric ID throws into
                        // the catch block below, which ends the sync.
                        var brandCollectionTypeIds = deletedRefList.Where(x => x.TableName == TableNames.TABLE_BrandCollectionType).Select(x => int.Parse(x.DeletedID)).ToList();
                        if (brandCollectionTypeIds != null) {
                            foreach (var brandCollectionTypeId in brandCollectionTypeIds) {
                                MainApplication.dataService.RemoveOBrandCollectionTypeList(brandCollectionTypeId);
                            }
                        }
                        var masterDataIds = deletedRefList.Where(x => x.TableName == TableNames.TABLE_MasterData).Select(x => int.Parse(x.DeletedID)).ToList();
                        if (masterDataIds != null) {
                            foreach (var masterDataId in masterDataIds) {
                                MainApplication.dataService.RemoveOMasterDataList(masterDataId);
                            }
                        }
                        var masterDataTypeIds = deletedRefList.Where(x => x.TableName == TableNames.TABLE_MasterDataType).Select(x => int.Parse(x.DeletedID)).ToList();
                        if (masterDataTypeIds != null) {
                            foreach (var masterDataTypeId in masterDataTypeIds) {
                                MainApplication.dataService.RemoveOMasterDataTypeList(masterDataTypeId);
                            }
                        }
                        var ornamentCategorySubTypeIds = deletedRefList.Where(x => x.TableName == TableNames.TABLE_OrnamentCategorySubType).Select(x => int.Parse(x.DeletedID)).ToList();
                        if (ornamentCategorySubTypeIds != null) {
                            foreach (var ornamentCategorySubTypeId in ornamentCategorySubTypeIds) {
                                MainApplication.dataService.RemoveOOrnamentCategorySubTypeList(ornamentCategorySubTypeId);
                            }
                        }
                        var ornamentCategoryTypeIds = deletedRefList.Where(x => x.TableName == TableNames.TABLE_OrnamentCategoryType).Select(x => int.Parse(x.DeletedID)).ToList();
                        if (ornamentCategoryTypeIds != null) {
                            foreach (var ornamentCategoryTypeId in ornamentCategoryTypeIds) {
                                MainApplication.dataService.RemoveOOrnamentCategoryTypeList(ornamentCategoryTypeId);
                            }
                        }
                        var ornamentCollectionTypeIds = deletedRefList.Where(x => x.TableName == TableNames.TABLE_OrnamentCollectionType).Select(x => int.Parse(x.DeletedID)).ToList();
                        if (ornamentCollectionTypeIds != null) {
                            foreach (var ornamentCollectionTypeId in ornamentCollectionTypeIds) {
                                MainApplication.dataService.RemoveOOrnamentCollectionTypeList(ornamentCollectionTypeId);
                            }
                        }
                        // The order and party-form tables take DeletedID as a string, without
                        // parsing.
                        var orderIds = deletedRefList.Where(x => x.TableName == TableNames.TABLE_LiveOrderMaster).Select(x => x.DeletedID).ToList();
                        if (orderIds != null) {
                            foreach (var orderId in orderIds) {
                                MainApplication.dataService.RemoveOrderList(orderId);
                            }
                        }
                        var pOrderIds = deletedRefList.Where(x => x.TableName == TableNames.TABLE_LivePOrderMaster).Select(x => x.DeletedID).ToList();
                        if (pOrderIds != null) {
                            foreach (var pOrderId in pOrderIds) {
                                MainApplication.dataService.RemovePCOrderList(pOrderId);
                            }
                        }
                        var pcOrderIds = deletedRefList.Where(x => x.TableName == TableNames.TABLE_POrder).Select(x => x.DeletedID).ToList();
                        if (pcOrderIds != null) {
                            foreach (var pcOrderId in pcOrderIds) {
                                MainApplication.dataService.RemoveParchuranOrderList(pcOrderId);
                            }
                        }
                        var customerPartyFormIds = deletedRefList.Where(x => x.TableName == TableNames.TABLE_CustomerPartyForm).Select(x => x.DeletedID).ToList();
                        if (customerPartyFormIds != null) {
                            foreach (var customerPartyFormId in customerPartyFormIds) {
                                MainApplication.dataService.RemoveOCustomerPartyForm(customerPartyFormId);
                            }
                        }
                        #endregion
                        RunOnUiThread (async () => {
                            ((AlertDialog) progressBar).SetMessage ("Getting count...Please wait!");
                        });
                        var firstTimeDownloadStaticsRequest = new SharedData.Models.Request.FirstTimeDownloadStaticsRequest ();
                        var serializedData2 = DataSerializer.Serialize (firstTimeDownloadStaticsRequest);
                        Utilities.WriteToFile (AppMethods.FirstTimeDownloadStatics + "\n" + serializedData2, this);
                        // Only the success flag of this call is checked; it decides whether the
                        // product paging loop runs.
                        var firstTimeDownloadStaticsResponse = await GlobalVariable.ServiceCalls<FirstTimeDownloadStaticsResponse> (AppMethods.FirstTimeDownloadStatics, firstTimeDownloadStaticsRequest);
                        if (firstTimeDownloadStaticsResponse != null && firstTimeDownloadStaticsResponse.IsSuccess) {
                            // The page count is the product count divided by the page size,
                            // rounded up. With 250 products and a page size of 100, 2.5 becomes 3
                            // pages.
                            double value = Convert.ToDouble (MainApplication.UpdatedGPCount / Convert.ToDouble (MainApplication.GETNoOfProductCount));
                            double pageCount = Math.Ceiling (value);
                            // Starts from the saved page counter, so a sync interrupted after some
                            // pages resumes at the next page instead of page one. The counter is
                            // removed only when the whole sync succeeds.
                            var intCounter = MainApplication.sharedPreferences.GetInt (GlobalVariable.prefProductSyncPageCounter, 0);
                            while (intCounter < pageCount) {
                                // Size of the current page, used for the progress text. It is
                                // clamped to the page size on the earlier pages and is 250 - 2*100
                                // = 50 on the third, giving Getting 1 to 100, 101 to 200, then 201
                                // to 250.
                                var remaining = MainApplication.UpdatedGPCount - (intCounter * MainApplication.GETNoOfProductCount);
                                var GETNoOfProductCount = MainApplication.GETNoOfProductCount;
                                if (remaining > MainApplication.GETNoOfProductCount) {
                                    remaining = GETNoOfProductCount;
                                }
                                RunOnUiThread (async () => {
                                    ((AlertDialog) progressBar).SetMessage ($"Getting {((intCounter*MainApplication.GETNoOfProductCount) + 1)} to {((intCounter*MainApplication.GETNoOfProductCount) + remaining)} ...Please wait!");
                                });
                                // PageNumber is one-based while intCounter is zero-based. The sync
                                // date here is the general one, not the per-user one.
                                var allProductGPListRequest = new SharedData.Models.Request.AllProductGPListV2Request {
                                    SyncDate = DateTime.Parse (MainApplication.sharedPreferences.GetString (GlobalVariable.prefSyncDate, DateTime.Now.AddYears (-100).ToString ())),
                                    PageNumber = intCounter + 1,
                                    PageSize = GETNoOfProductCount
                                };
                                var serializedData3 = DataSerializer.Serialize (allProductGPListRequest);
                                Utilities.WriteToFile (AppMethods.AllProductGPListV2 + "\n" + serializedData3, this);
                                var allProductGPListResponse = await GlobalVariable.ServiceCalls<AllProductGPListV2Response> (AppMethods.AllProductGPListV2, allProductGPListRequest);
                                if (allProductGPListResponse != null && allProductGPListResponse.IsSuccess) {
                                    MainApplication.dataService.SaveOProductGPList(allProductGPListResponse.Result.OProductFSList);
                                    var imageLists = new List<ImageList>();
                                    // Each product gets an image record holding the URL formatted
                                    // from its ImageName, keyed by design code and marked as not
                                    // downloaded.
                                    foreach (var item in allProductGPListResponse.Result.OProductFSList) {
                                        imageLists.Add(new ImageList() {
                                            ImageActualName = string.Format(GlobalVariable.GPImageUrl, item.ImageName),
                                            ImageName = item.DesignCode,
                                            IsDownloaded = false
                                        });
                                    }
                                    MainApplication.dataService.SaveImageLists(imageLists);
                                    // Reports the page size times the number of pages completed,
                                    // for example 200 after the second page of 100.
                                    var downloadProcessCompleteRequest = new DownloadProcessCompleteRequest
                                    {
                                        DownloadProductCount = GETNoOfProductCount * (intCounter + 1)
                                    };
                                    var serializedData4 = DataSerializer.Serialize(downloadProcessCompleteRequest);
                                    Utilities.WriteToFile(AppMethods.DownloadProcessComplete + "\n" + serializedData4, this);
                                    // The response is awaited but not checked, so a failure here
                                    // does not stop the loop.
                                    await GlobalVariable.ServiceCalls<DownloadProcessCompleteResponse>(AppMethods.DownloadProcessComplete, downloadProcessCompleteRequest);
                                    // Committed after every page so that progress survives the app
                                    // being closed in the middle of the download.
                                    editor.PutInt(GlobalVariable.prefProductSyncPageCounter, intCounter + 1);
                                    editor.Commit();
                                } else if (allProductGPListResponse != null) {
                                    RunOnUiThread (async () => {
                                        Toast.MakeText(this, "Something went wrong! " + allProductGPListResponse.Message, ToastLength.Long).Show();
                                        txtPassword.ErrorEnabled = true;
                                        txtPassword.Error = "GetAllProductGPListV2 failed " + allProductGPListResponse.Message + "\n";
                                    });
                                    return;
                                } else {
                                    RunOnUiThread(async () => {
                                        Toast.MakeText(this, "Something went wrong!", ToastLength.Long)
                                            .Show();
                                        txtPassword.ErrorEnabled = true;
                                        txtPassword.Error = "GetAllProductGPListV2 failed with no result\n";
                                    });
                                    return;
                                }
                                allProductGPListResponse = null;
                                intCounter++;
                            }
                            RunOnUiThread (async () => {
                                ((AlertDialog) progressBar).SetMessage ("Cleaning data...Please wait!");
                            });
                            // Product deletions are applied after all pages are saved, so a design
                            // code deleted on the server is removed even if a page has just stored
                            // it.
                            var productIds = deletedRefList.Where(x => x.TableName == TableNames.TABLE_Product).Select(x => int.Parse(x.DeletedID)).ToList();
                            if (productIds != null) {
                                foreach (var designCodeId in productIds) {
                                    MainApplication.dataService.RemoveOProductGPList(designCodeId);
                                }
                            }
                        } else if (firstTimeDownloadStaticsResponse != null) {
                            RunOnUiThread (async () => {
                                Toast.MakeText(this, "Something went wrong! " + firstTimeDownloadStaticsResponse.Message, ToastLength.Long).Show();
                                txtPassword.ErrorEnabled = true;
                                txtPassword.Error = "GetFirsttimeDownloadStatics failed " + firstTimeDownloadStaticsResponse.Message + "\n";
                            });
                            return;
                        } else {
                            RunOnUiThread(async () =>
                            {
                                Toast.MakeText(this, "Something went wrong!", ToastLength.Long)
                                    .Show();
                                txtPassword.ErrorEnabled = true;
                                txtPassword.Error = "GetFirsttimeDownloadStatics failed with no result\n";
                            });
                            return;
                        }
                    } else if (databaseUpdateAppResponse != null) {
                        RunOnUiThread (async () => {
                            Toast.MakeText(this, "Something went wrong! " + databaseUpdateAppResponse.Message, ToastLength.Long).Show();
                            txtPassword.ErrorEnabled = true;
                            txtPassword.Error = "GetDatabaseUpdateApp failed " + databaseUpdateAppResponse.Message + "\n";
                        });
                        return;
                    } else {
                        RunOnUiThread(async () =>
                        {
                            Toast.MakeText(this, "Something went wrong!", ToastLength.Long)
                                .Show();
                            txtPassword.ErrorEnabled = true;
                            txtPassword.Error = "DatabaseUpdateApp failed with no result\n";
                        });
                        return;
                    }
                    // Reached only when every step above succeeded. The app user row is replaced
                    // and the session values and encrypted password are saved. Both sync dates are
                    // set to the time taken before syncing, and the page counter is removed so the
                    // next download starts from page one.
                    RunOnUiThread (async () => {
                        HideLoader ();
                        MainApplication.dataService.ClearAppUser ();
                        MainApplication.dataService.SaveAppUser (appLoginResponse.result);
                        editor.PutInt (GlobalVariable.prefTemporarySession, appLoginResponse.result.AndroidSessionTimeout);
                        editor.PutBoolean (GlobalVariable.prefIsTemporarySession, appLoginResponse.result.IsAndroidSessionTimeout);
                        editor.PutString (GlobalVariable.prefSessionID, appLoginResponse.result.SessionID);
                        editor.PutString (GlobalVariable.prefAppUsername, appLoginResponse.result.AppUsername);
                        editor.PutInt (GlobalVariable.prefUserID, appLoginResponse.result.UserID);
                        editor.PutString (GlobalVariable.prefPassword, Utilities.EncryptPassword (this, password));
                        editor.PutBoolean (GlobalVariable.prefIsRegistered, true);
                        editor.PutBoolean (GlobalVariable.prefCanSS, appLoginResponse.result.CanSS);
                        editor.PutString (GlobalVariable.prefSyncDateAppUser, lastSyncDate.ToString ());
                        editor.PutString (GlobalVariable.prefSyncDate, lastSyncDate.ToString ());
                        editor.Remove (GlobalVariable.prefProductSyncPageCounter);
                        editor.Commit ();
                        var intent = new Intent (this, typeof (BaseFragmentActivity));
                        // Any missing profile field, or a CityID or StateID of 0, sends the user
                        // to BaseFragmentActivity with SubmitFormFragment; a complete profile goes
                        // straight to MainActivity. Finish then removes the login screen from the
                        // back stack.
                        if (string.IsNullOrEmpty (appLoginResponse.result.CustomerName) || string.IsNullOrEmpty (appLoginResponse.result.JewellersName) ||
                            string.IsNullOrEmpty (appLoginResponse.result.MobileNo1) || string.IsNullOrEmpty (appLoginResponse.result.Address) || appLoginResponse.result.CityID == 0 || appLoginResponse.result.StateID == 0) {
                            intent.PutExtra ("EXTRA_FRAGMENT_SIGNUP", "SubmitFormFragment");
                        } else {
                            intent = new Intent (this, typeof (MainActivity));
                        }
                        StartActivity (intent);
                        Finish ();
                    });
                } catch (Exception ex) {
                    Crashes.TrackError (ex);
                    RunOnUiThread (async () => {
                        Toast.MakeText (this, "Something went wrong! Please try again..." + ex.Message, ToastLength.Long).Show ();
                    });
                } finally {
                    // Runs on every exit from the try, including the returns inside it, so the
                    // dialog is dismissed after each sync failure as well as after success.
                    RunOnUiThread (async () => {
                        HideLoader ();
                    });
                }
            });
        }

        /// <summary>
        /// Builds a non-cancelable, indeterminate spinner on the first call; later calls only show
        /// it again if it is hidden. DoLogin replaces the message right after calling this.
        /// </summary>
        void ShowLoader () {
            if (progressBar == null) {
                progressBar = new ProgressDialog (this);
                progressBar.SetMessage (GetString (Resource.String.please_wait));
                progressBar.SetProgressStyle (ProgressDialogStyle.Spinner);
                progressBar.Indeterminate = true;
                progressBar.SetCancelable (false);
                progressBar.Show ();
            } else {
                if (!progressBar.IsShowing) {
                    progressBar.Show ();
                }
            }
        }

        /// <summary>
        /// Does nothing when ShowLoader has never created the dialog.
        /// </summary>
        void HideLoader () {
            if (progressBar != null) {
                progressBar.Dismiss ();
            }
        }

        /// <summary>
        /// The username must contain at least one non-whitespace character, and the password at
        /// least six characters on one line. The password is checked only when the username passes,
        /// so at most one error is set per call.
        /// </summary>
        bool ValidateData () {
            if (ValidateInput (txtEmail, "^(?=\\s*\\S).*$", this.Resources.GetString (Resource.String.invalid_username))) {
                if (ValidateInput (txtPassword, "^.{6,}$", this.Resources.GetString (Resource.String.invalid_password))) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A match turns the error display off; a mismatch only sets the error text, which
        /// TextInputLayout then shows. The pattern is compiled again on each call.
        /// </summary>
        static bool ValidateInput (TextInputLayout textInputLayout, string strRegEx, String errorMsg) {
            Regex rx = new Regex (strRegEx);
            if (rx.IsMatch (textInputLayout.EditText.Text.ToString ())) {
                textInputLayout.ErrorEnabled = false;
                return true;
            } else {
                textInputLayout.Error = errorMsg;
                return false;
            }
        }

        /// <summary>
        /// Marks the window secure so its content is kept out of screenshots and the recent-apps
        /// preview. Reaching this screen ends any session: the shared request IDs are blanked,
        /// CanSS is reset, and the session, password and per-user sync preferences are removed.
        /// prefSyncDate and the product page counter are kept, so catalogue data and an unfinished
        /// page download carry over to the next login.
        /// </summary>
        protected override void OnCreate (Bundle savedInstanceState) {
            base.OnCreate (savedInstanceState);
            if ((int) Android.OS.Build.VERSION.SdkInt >= 11) {
                base.Window.SetFlags (WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            }
            SetContentView (Resource.Layout.LoginLayout);
            txtEmail = FindViewById<TextInputLayout> (Resource.Id.txt_email);
            txtPassword = FindViewById<TextInputLayout> (Resource.Id.txt_password);
            var btnLogin = FindViewById<Button> (Resource.Id.btn_login);
            btnLogin.SetOnClickListener (this);
            FindViewById<TextView> (Resource.Id.lbl_forgot_password).SetOnClickListener (this);
            Utilities.CanSS = false;
            GlobalVariable.commanRequest.AppUsername = "";
            GlobalVariable.commanRequest.SessionID = "";
            GlobalVariable.commanRequest.UserID = 0;
            var editor = MainApplication.sharedPreferences.Edit ();
            editor.Remove (GlobalVariable.prefIsRegistered);
            editor.Remove (GlobalVariable.prefIsVerified);
            editor.Remove (GlobalVariable.prefTemporarySession);
            editor.Remove (GlobalVariable.prefIsTemporarySession);
            editor.Remove (GlobalVariable.prefSessionID);
            editor.Remove (GlobalVariable.prefAppUsername);
            editor.Remove (GlobalVariable.prefUserID);
            editor.Remove (GlobalVariable.prefPassword);
            editor.Remove (GlobalVariable.prefTemporarySessionCounter);
            editor.Remove (GlobalVariable.prefIsRegistered);
            editor.Remove (GlobalVariable.prefSyncDateAppUser);
            editor.Remove (GlobalVariable.prefCanSS);
            editor.Remove (GlobalVariable.prefIsFavouriteUpdated);
            editor.Commit ();
        }

        /// <summary>
        /// The action-mode callbacks do nothing, and returning false from OnCreateActionMode
        /// cancels any action mode started with this callback.
        /// </summary>
        public bool OnActionItemClicked (ActionMode mode, IMenuItem item) {
            return false;
        }

        public bool OnCreateActionMode (ActionMode mode, IMenu menu) {
            return false;
        }

        public void OnDestroyActionMode (ActionMode mode) {}

        public bool OnPrepareActionMode (ActionMode mode, IMenu menu) {
            return false;
        }

        /// <summary>
        /// Focus changes are ignored.
        /// </summary>
        public void OnFocusChange (View v, bool hasFocus) {}

        /// <summary>
        /// Two presses within four seconds close every activity in the task and exit the process; a
        /// single press only shows a hint. dt is updated on every press, so presses at 0 s and 3 s
        /// exit, while presses at 0 s and 5 s show the hint twice.
        /// </summary>
        public override void OnBackPressed () {
            if ((DateTime.Now - dt).TotalSeconds < 4) {
                FinishAffinity ();
                Java.Lang.JavaSystem.Exit (0);
            } else
                Toast.MakeText (Android.App.Application.Context, "Press again to close this application", Android.Widget.ToastLength.Short).Show ();
            dt = DateTime.Now;
        }
    }
}
