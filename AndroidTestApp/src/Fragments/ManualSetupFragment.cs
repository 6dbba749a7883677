/*
 * Shows counts of products and product design images, and lets the user delete a party name,
 * toggle automatic downloading, run or stop a manual image sync, and reload data from the server.
 * OnCreate sets up the image loader singleton before OnViewCreated wires the views and handlers,
 * so the sync handler can rely on the imageLoader field. The sync loop runs on the thread pool,
 * but every LoadImage call and every counter update is posted to the UI thread. The loop stops
 * through the IsSyncing flag and tokenSource2, and loads already queued are held back by pausing
 * the loader. Both reset handlers share the lazily created progress dialog through ShowLoader and
 * HideLoader, and call the server in order before saving the results through
 * MainApplication.dataService.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Utils;
using Android.Support.V7.App;
using Java.IO;
using Android.Graphics;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Service;
using Com.Nostra13.Universalimageloader.Cache.Disc;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Utils;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Android.Support.V4.App;
using System.Threading.Tasks;
using AndroidTestApp.Views;
using Java.Net;
using Com.Luorrak.Urlcachemanager;
using System.Threading;
using System.Collections.Generic;
using FR.Ganfra.Materialspinner;
using System.Linq;
using Plugin.CurrentActivity;

namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// Settings screen whose state lives in the fields below and is shared between UI-thread
    /// handlers and thread-pool work started from OnViewCreated.
    /// </summary>
    public class ManualSetupFragment : SettingFragment
    {
        #region Variables
        /// <summary>
        /// Created on the first ShowLoader call and then reused for the life of the fragment.
        /// HideLoader only dismisses it, so a later ShowLoader shows the same dialog again, with
        /// whatever message was last set on it.
        /// </summary>
        Android.App.ProgressDialog progressBar;
        TextView statusView;
        TextView syncStatus;
        Switch switch_autodownload;
        Button btnSync, btnReset, btnResetProduct;
        /// <summary>
        /// Set on the UI thread by the sync button and read by the background loop before each
        /// item, so clearing it ends the loop at the next item rather than at once.
        /// </summary>
        bool IsSyncing = false;
        RelativeLayout grid_autodownload;
        /// <summary>
        /// NoOfFiles, NoOfDownloaded and NoOfRemaining are first filled by the background count in
        /// OnViewCreated. After that, each successful image load adds one to NoOfDownloaded and
        /// takes one from NoOfRemaining.
        /// </summary>
        int NoOfFiles, NoOfDownloaded, NoOfRemaining, NoOfOtherDownloaded, NoOfOtherRemaining;
        MaterialSpinner spinnerPartyCode;
        ImageView ivDelete;
        /// <summary>
        /// Holds the library's shared singleton, so Pause, Resume and Stop on it reach every screen
        /// that loads images through the same instance.
        /// </summary>
        Com.Nostra13.Universalimageloader.Core.ImageLoader imageLoader;
        Com.Nostra13.Universalimageloader.Core.DisplayImageOptions options;
        ArrayAdapter<string> dataAdapter;
        /// <summary>
        /// Replaced by a new list on each reload instead of being changed in place, and a new
        /// adapter is built around it each time.
        /// </summary>
        private List<string> partyCodes = new List<string>();
        int productCount;
        int otherCount;
        /// <summary>
        /// Holds the most recent sync task. OnDestroy only checks that it is not null, as a sign
        /// that a sync was started at least once.
        /// </summary>
        System.Threading.Tasks.Task task;
        #endregion

        public override void OnAttach(Android.App.Activity paramActivity)
        {
            base.OnAttach(paramActivity);
        }
        /// <summary>
        /// Builds display options that show the main logo while loading, for an empty URI and on
        /// failure. Bitmaps are cached in memory and on disk, decoded as RGB565 at two bytes per
        /// pixel, scaled exactly, and turned to match their EXIF data.
        /// </summary>
        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            setToolbarTitle("Manual Setup");

            Java.IO.File cacheDir = StorageUtils.GetCacheDirectory(Context);
            options = new Com.Nostra13.Universalimageloader.Core.DisplayImageOptions.Builder()
                        .ShowImageOnLoading(Resource.Drawable.logo_main)
                        .ShowImageForEmptyUri(Resource.Drawable.logo_main)
                        .ShowImageOnFail(Resource.Drawable.logo_main)
                        .CacheInMemory(true)
                        .CacheOnDisk(true)
                        .BitmapConfig(Bitmap.Config.Rgb565)
                        .ImageScaleType(Com.Nostra13.Universalimageloader.Core.Assist.ImageScaleType.Exactly)
                        .ConsiderExifParams(true)
                        .Build();

            // Loader configuration with a single worker thread, so queued loads are fetched one at
            // a time. Only one size of each image is kept in memory, and the disk cache is a
            // CustomDiskCache in the app's cache directory.
            Com.Nostra13.Universalimageloader.Core.ImageLoaderConfiguration config = new Com.Nostra13.Universalimageloader.Core.ImageLoaderConfiguration.Builder(Context)
                        .DefaultDisplayImageOptions(options)
                        .ThreadPoolSize(1)
                        .DenyCacheImageMultipleSizesInMemory()
                        .DiskCache(new CustomDiskCache(Context, StorageUtils.GetCacheDirectory(Context), Com.Nostra13.Universalimageloader.Core.DefaultConfigurationFactory.CreateFileNameGenerator()))
                        .Build();

            // Init only runs while the singleton is still uninitialised. If another screen
            // initialised it first, that earlier configuration stays in effect and the config
            // built here is not used.
            if (!Com.Nostra13.Universalimageloader.Core.ImageLoader.Instance.IsInited)
            {
                Com.Nostra13.Universalimageloader.Core.ImageLoader.Instance.Init(config);
            }

            imageLoader = Com.Nostra13.Universalimageloader.Core.ImageLoader.Instance;
        }

        /// <summary>
        /// Records this fragment's name in a static field on each resume and rebuilds the options
        /// menu, so menu code that reads the name sees this screen again after returning from
        /// another.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            BaseFragmentActivity.fragmentName = "ManualSetupFragment";
            Activity.InvalidateOptionsMenu();
        }

        /// <summary>
        /// Shows the shared progress dialog, creating it on first use. On later calls it only shows
        /// the dialog if it is hidden, so repeated calls never stack dialogs.
        /// </summary>
        void ShowLoader()
        {
            if (progressBar == null)
            {
                progressBar = new Android.App.ProgressDialog(Activity);
                // The resource message is set only when the dialog is created. After either reset
                // handler replaces it, later ShowLoader calls keep showing the reset message.
                progressBar.SetMessage(GetString(Resource.String.loadingMsg));
                progressBar.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                progressBar.Indeterminate = true;
                // Cannot be cancelled by the user, so the dialog stays until HideLoader dismisses
                // it when the background work finishes.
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

        /// <summary>
        /// Inflates without attaching to the container, because the fragment manager adds the
        /// returned view itself.
        /// </summary>
        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            return layoutInflater.Inflate(Resource.Layout.fragment_manualsetup, viewGroup, false);
        }

        /// <summary>
        /// Its token is passed to each sync task. A cancelled source cannot be reset, so the sync
        /// button replaces it with a new one before a sync restarts after a stop.
        /// </summary>
        CancellationTokenSource tokenSource2 = new CancellationTokenSource();
        /// <summary>
        /// Finds the views, fills the spinner and status text, and attaches every handler. All of
        /// this runs inside one try block, so an exception is reported to App Center and the wiring
        /// after the failing step is skipped.
        /// </summary>
        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);

            try
            {
                statusView = (TextView)view.FindViewById(Resource.Id.validatedStatusText);

                syncStatus = (TextView)view.FindViewById(Resource.Id.syncStatus);
                syncStatus.Text = "Tap button to start sync...";

                switch_autodownload = (Switch)view.FindViewById(Resource.Id.switch_autodownload);

                grid_autodownload = view.FindViewById<RelativeLayout>(Resource.Id.grid_autodownload);
                ivDelete = view.FindViewById<ImageView>(Resource.Id.ivDelete);
                spinnerPartyCode = view.FindViewById<MaterialSpinner>(Resource.Id.spinnerPartyCode);

                // Party names are read with the same enumParchuranOrder.Yes.GetHashCode() value
                // that the delete handler passes, so loading and deleting act on the same group of
                // records.
                partyCodes = MainApplication.dataService.GetParchuranOrderPartyName(enumParchuranOrder.Yes.GetHashCode()).Select(x => x.PartyName).ToList();
                dataAdapter = new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleSpinnerItem, partyCodes);
                dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinnerPartyCode.Adapter = dataAdapter;

                // Runs on the UI thread. It does nothing when no item is selected. Otherwise it
                // deletes by the shown name, then reloads the list and sets a new adapter, so the
                // spinner shows the stored state after the delete.
                ivDelete.Click += (a, b) => {
                    if (spinnerPartyCode.SelectedItem == null)
                    {
                        return;
                    }
                    // The adapter holds strings, so ToString on the selected item gives the party
                    // name exactly as it is displayed.
                    MainApplication.dataService.DeleteParchuranOrderPartyName(spinnerPartyCode.SelectedItem.ToString(), enumParchuranOrder.Yes.GetHashCode());
                    partyCodes = MainApplication.dataService.GetParchuranOrderPartyName(enumParchuranOrder.Yes.GetHashCode()).Select(x => x.PartyName).ToList();
                    dataAdapter = new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleSpinnerItem, partyCodes);
                    dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    spinnerPartyCode.Adapter = dataAdapter;
                };

                grid_autodownload.Visibility = ViewStates.Visible;

                btnSync = (Button)view.FindViewById(Resource.Id.btnSync);
                btnReset = (Button)view.FindViewById(Resource.Id.btnReset);
                btnResetProduct = (Button)view.FindViewById(Resource.Id.btnResetProduct);

                statusView.Visibility = ViewStates.Visible;
                // The product reset button stays hidden, and the product-only reset is opened
                // instead by a long press on the sync status text.
                btnResetProduct.Visibility = ViewStates.Gone;

                // Shows the loader while the counts are read off the UI thread. The counts are
                // read before the label update is posted, so the label never shows fields that are
                // not yet set.
                ShowLoader();
                System.Threading.Tasks.Task.Run(async () =>
                {
                    var allproducts = MainApplication.dataService.GetAllImageList();
                    NoOfFiles = allproducts.Count;
                    // Counts are taken from one list. For example, 10 images with 7 marked
                    // downloaded give NoOfFiles 10, NoOfDownloaded 7 and NoOfRemaining 3. An image
                    // whose flag is neither true nor false would be in neither count.
                    NoOfDownloaded = allproducts.Where(x => x.IsDownloaded == true).ToList().Count;
                    NoOfRemaining = allproducts.Where(x => x.IsDownloaded == false).ToList().Count;

                    productCount = MainApplication.dataService.GetProductCount();
                    // View changes must happen on the UI thread, so the label update and the
                    // hiding of the loader are posted there.
                    Activity.RunOnUiThread(() =>
                    {
                        statusView.Text = "No. of Products: " + productCount + "\nNo. of Product Design: " + NoOfFiles + "\nNo. of Product Design Downloaded: " + NoOfDownloaded + "\nNo. of Product Design Remaining: " + NoOfRemaining;
                        HideLoader();
                    });
                });

                // The stored preference is applied before the handler is attached. Without this
                // order, setting the initial state would fire the handler, rewrite the preference
                // and start or stop downloads as soon as the screen opens.
                switch_autodownload.Checked = MainApplication.sharedPreferences.GetBoolean(GlobalVariable.preAutodownload, false);
                switch_autodownload.CheckedChange += Switch_autodownload_CheckedChange;

                // Toggles between starting and stopping a sync. The button text and the status
                // text show which action the next tap will take.
                btnSync.Click += (a, b) =>
                {
                    if (!IsSyncing)
                    {
                        IsSyncing = true;
                        btnSync.Text = "Stop Sync";
                        syncStatus.Text = "Syncing is progress...";
                        // Lifts any pause left by an earlier stop, otherwise new loads would stay
                        // queued behind the paused loader.
                        imageLoader.Resume();
                        if (tokenSource2.IsCancellationRequested)
                        {
                            tokenSource2.Dispose();
                            tokenSource2 = new CancellationTokenSource();
                        }
                        CancellationToken t = tokenSource2.Token;

                        // The token only stops the task from starting if it is already cancelled
                        // when Task.Run runs. Once the loop is running, it is ended by the
                        // IsSyncing check before each item.
                        task = Task.Run(() => {
                            // Items are skipped without retry when there is no connection or the
                            // image name is empty. The loop moves on at once, so one run can pass
                            // over every item while offline.
                            var list = MainApplication.dataService.GetRemaingingImageList();
                            foreach (var imageObject in list)
                            {
                                if (!IsSyncing)
                                {
                                    break;
                                }

                                if (!Utilities.IsInternetConnection(Context))
                                {
                                }
                                else if (string.IsNullOrEmpty(imageObject.ImageActualName))
                                {

                                }
                                else
                                {
                                    // LoadImage is posted to the UI thread, and the loader fetches
                                    // images on its own single worker thread. The loop therefore
                                    // queues every remaining image quickly instead of waiting for
                                    // each download.
                                    Activity.RunOnUiThread(() =>
                                    {
                                        // The callback that receives the bitmap handles a finished
                                        // load. The one that receives a fail reason handles a
                                        // failure, and the last one removes the URL from the disk
                                        // cache.
                                        imageLoader.LoadImage(imageObject.ImageActualName, new ImageLoadingListener((imageURL, view1, bitmap) =>
                                        {
                                            try
                                            {
                                                // The counters are changed only on the UI thread, so
                                                // increments from loads that finish close together
                                                // are not lost. For example, 7 downloaded and 3
                                                // remaining become 8 and 2.
                                                Activity.RunOnUiThread(() =>
                                                {
                                                    NoOfDownloaded = NoOfDownloaded + 1;
                                                    NoOfRemaining = NoOfRemaining - 1;
                                                    statusView.Text = "No. of Products: " + productCount + "\nNo. of Product Design: " + NoOfFiles + "\nNo. of Product Design Downloaded: " + NoOfDownloaded + "\nNo. of Product Design Remaining: " + NoOfRemaining;
                                                });

                                                // After a successful load the URL's disk cache entry
                                                // is removed and any stored failure record for that
                                                // URL is cleared.
                                                imageLoader.DiskCache.Remove(imageURL);
                                                MainApplication.dataService.RemoveFailedImages(imageURL);
                                            }
                                            catch(Exception ex) { }
                                         }, (imageURL, view1) =>
                                         {
                                         }, (imageURL, view1, failReason) =>
                                         {
                                             // Only a file-not-found cause is saved as a failed
                                             // image. Other failures save nothing, so that image
                                             // gets no failure record here.
                                             if (failReason.Cause is Java.IO.FileNotFoundException)
                                             {
                                                 MainApplication.dataService.SaveFailedImages(new FailedImages()
                                                 {
                                                     ImageName = imageURL
                                                 });
                                             }
                                         }, (imageURL, view1) =>
                                         {
                                             imageLoader.DiskCache.Remove(imageURL);
                                         }));
                                    });
                                }
                            }
                        }, t);
                    }
                    else
                    {
                        // Stopping clears the flag so the loop breaks before its next item,
                        // cancels the token, and pauses the loader so images already queued wait
                        // until a later Resume.
                        IsSyncing = false;
                        syncStatus.Text = "Tap button to resume sync...";
                        btnSync.Text = "Sync Now";
                        tokenSource2.Cancel();
                        imageLoader.Pause();
                    }
                };

                // Full data reload, run only after the user confirms in the dialog.
                btnReset.Click += (a, b) =>
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(Context, Resource.Style.MyAlertDialogStyle);
                    alert.SetTitle("Confirm reset");
                    alert.SetMessage("Are you sure want to reset data?");
                    alert.SetPositiveButton("Reset", (sender, args) =>
                    {
                        ShowLoader();
                        // Replaces the dialog's message, and because the dialog is reused, the new
                        // message stays for later loader displays.
                        progressBar.SetMessage("Loading application data! Please wait, it may take several minutes for the first time!");
                        System.Threading.Tasks.Task.Run(async () =>
                        {
                            try
                            {
                                // Zeroed before the call, so UpdatedGPCount stays 0 if the request
                                // fails or throws.
                                MainApplication.UpdatedGPCount = 0;
                                // A sync date a hundred years back asks the server for all records
                                // rather than recent changes only.
                                DatabaseUpdateRequest databaseUpdateRequest = new DatabaseUpdateRequest()
                                {
                                    SyncDate = DateTime.Now.AddYears(-100)
                                };
                                string response = DataSerializer.Serialize<DatabaseUpdateRequest>(databaseUpdateRequest);
                                // The serialised request is written to the log file before the
                                // call is made.
                                Utilities.WriteToFile(AppMethods.DatabaseUpdate + "\n" + response);
                                // A null response counts as failure. If the response is neither
                                // successful nor carries a message, nothing is shown to the user.
                                var databaseUpdateResponse = await GlobalVariable.ServiceCalls<DatabaseUpdateResponse>(AppMethods.DatabaseUpdate, databaseUpdateRequest);

                                List<ImageList> images = new List<ImageList>();
                                List<ODeletedRefList> listDeletedRef = new List<ODeletedRefList>();
                                // On success every table list is saved with false as its second
                                // argument, and deleted references are gathered for the removal
                                // steps further down.
                                if (databaseUpdateResponse != null && databaseUpdateResponse.IsSuccess)
                                {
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
                                    // UpdatedGPCount is taken from the response only when the
                                    // update succeeded.
                                    MainApplication.UpdatedGPCount = databaseUpdateResponse.result.TotalGPCount;

                                    var jj = DataSerializer.Serialize<List<OOrnamentCategoryTypeList>>(databaseUpdateResponse.result.oOrnamentCategoryTypeList.Where(x => x.BrandID == 4).ToList());
                                    if (databaseUpdateRequest.SyncDate > DateTime.Now.AddYears(-50))
                                    {
                                        if (databaseUpdateResponse.result.DesignNoList != null)
                                        {
                                            foreach (var item in databaseUpdateResponse.result.DesignNoList)
                                            {
                                                MainApplication.imageLoader.DiskCache.Remove(String.Format(GlobalVariable.GPImageUrl, item) + "actualImage");
                                                Com.Nostra13.Universalimageloader.Utils.MemoryCacheUtils.RemoveFromCache(String.Format(GlobalVariable.GPImageUrl, item), MainApplication.imageLoader.MemoryCache);
                                                MainApplication.dataService.UpdateImageState(item, false);
                                            }
                                        }
                                    }
                                    // Deleted references are collected only from a successful
                                    // first response. The app-user response adds none.
                                    if (databaseUpdateResponse.result.oDeletedRefList != null)
                                    {
                                        listDeletedRef.AddRange(databaseUpdateResponse.result.oDeletedRefList);
                                    }
                                }
                                else if (databaseUpdateResponse != null && !String.IsNullOrEmpty(databaseUpdateResponse.Message))
                                {
                                    Activity.RunOnUiThread(() =>
                                    {
                                        Toast.MakeText(Context, "Something went wrong! " + databaseUpdateResponse.Message, ToastLength.Long).Show();
                                    });
                                }

                                // The app-user update is requested even when the first update
                                // failed, so its customer, recent and favourite data can still be
                                // saved.
                                DatabaseUpdateRequest databaseUpdateRequestAppUser = new DatabaseUpdateRequest()
                                {
                                    SyncDate = DateTime.Now.AddYears(-100)
                                };
                                // Only a successful response is saved. A failed one with a message
                                // shows a toast, and any other failure is silent.
                                var databaseUpdateResponseAppUser = await GlobalVariable.ServiceCalls<DatabaseUpdateResponse>(AppMethods.DatabaseUpdateApp, databaseUpdateRequestAppUser);
                                if (databaseUpdateResponseAppUser != null && databaseUpdateResponseAppUser.IsSuccess)
                                {
                                    MainApplication.dataService.SaveOCustomerPartyForm(databaseUpdateResponseAppUser.result.oCustomerPartyForm, false);
                                    MainApplication.dataService.SaveRecentData(databaseUpdateResponseAppUser.result.RecentData, false);
                                    MainApplication.dataService.SaveFavouriteData(databaseUpdateResponseAppUser.result.FavouriteData, false);
                                }
                                else if (databaseUpdateResponseAppUser != null && !String.IsNullOrEmpty(databaseUpdateResponseAppUser.Message))
                                {
                                    Activity.RunOnUiThread(() =>
                                    {
                                        Toast.MakeText(Context, "Something went wrong! " + databaseUpdateResponseAppUser.Message, ToastLength.Long).Show();
                                    });
                                }

                                // Each deletion step filters the collected references by table
                                // name. A non-numeric DeletedID makes int.Parse throw, and the
                                // catch below then reports the error and skips the remaining
                                // steps, including the success toast.
                                var oBrandCollectionID = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_BrandCollectionType).Select(x => int.Parse(x.DeletedID)).ToList();
                                if (oBrandCollectionID != null)
                                {
                                    foreach (var item in oBrandCollectionID)
                                    {
                                        MainApplication.dataService.RemoveOBrandCollectionTypeList(item);
                                    }
                                }
                                var masterData = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_MasterData).Select(x => int.Parse(x.DeletedID)).ToList();
                                if (masterData != null)
                                {
                                    foreach (var item in masterData)
                                    {
                                        MainApplication.dataService.RemoveOMasterDataList(item);
                                    }
                                }
                                var masterDataType = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_MasterDataType).Select(x => int.Parse(x.DeletedID)).ToList();
                                if (masterDataType != null)
                                {
                                    foreach (var item in masterDataType)
                                    {
                                        MainApplication.dataService.RemoveOMasterDataTypeList(item);
                                    }
                                }
                                var oOrnamentCategorySubType = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_OrnamentCategorySubType).Select(x => int.Parse(x.DeletedID)).ToList();
                                if (oOrnamentCategorySubType != null)
                                {
                                    foreach (var item in oOrnamentCategorySubType)
                                    {
                                        MainApplication.dataService.RemoveOOrnamentCategorySubTypeList(item);
                                    }
                                }
                                var oOrnamentCategoryType = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_OrnamentCategoryType).Select(x => int.Parse(x.DeletedID)).ToList();
                                if (oOrnamentCategoryType != null)
                                {
                                    foreach (var item in oOrnamentCategoryType)
                                    {
                                        MainApplication.dataService.RemoveOOrnamentCategoryTypeList(item);
                                    }
                                }
                                var oOrnamentCollectionType = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_OrnamentCollectionType).Select(x => int.Parse(x.DeletedID)).ToList();
                                if (oOrnamentCollectionType != null)
                                {
                                    foreach (var item in oOrnamentCollectionType)
                                    {
                                        MainApplication.dataService.RemoveOOrnamentCollectionTypeList(item);
                                    }
                                }
                                // Order-related IDs are passed to the data service as strings,
                                // without parsing.
                                var LiveOrderMaster = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_LiveOrderMaster).Select(x => x.DeletedID).ToList();
                                if (LiveOrderMaster != null)
                                {
                                    foreach (var item in LiveOrderMaster)
                                    {
                                        MainApplication.dataService.RemoveOrderList(item);
                                    }
                                }
                                var LivePOrderMaster = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_LivePOrderMaster).Select(x => x.DeletedID).ToList();
                                if (LivePOrderMaster != null)
                                {
                                    foreach (var item in LivePOrderMaster)
                                    {
                                        MainApplication.dataService.RemovePCOrderList(item);
                                    }
                                }
                                var POrder = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_POrder).Select(x => x.DeletedID).ToList();
                                if (POrder != null)
                                {
                                    foreach (var item in POrder)
                                    {
                                        MainApplication.dataService.RemoveParchuranOrderList(item);
                                    }
                                }
                                var CustomerPartyForm = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_CustomerPartyForm).Select(x => x.DeletedID).ToList();
                                if (CustomerPartyForm != null)
                                {
                                    foreach (var item in CustomerPartyForm)
                                    {
                                        MainApplication.dataService.RemoveOCustomerPartyForm(item);
                                    }
                                }

                                // The success toast depends only on the first response, so it
                                // appears even if the app-user update failed.
                                if (databaseUpdateResponse != null && databaseUpdateResponse.IsSuccess)
                                {
                                    Activity.RunOnUiThread(async () =>
                                    {
                                        Toast.MakeText(Context, "Application data has been reset!", ToastLength.Long).Show();
                                    });
                                }
                            }
                            catch (Exception ex)
                            {
                                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                            }
                            // Runs after the try and catch in every case, so the loader is hidden
                            // whether the reset succeeded, failed or threw.
                            Activity.RunOnUiThread(async () =>
                            {
                                HideLoader();
                            });
                        });
                    });
                    alert.SetNegativeButton("Cancel", (sender, args) =>
                    {

                    });
                    // The dialog is shown before its window is sized. Only the width and height
                    // are taken from lp2: full width, and height wrapped to the content.
                    Android.Support.V7.App.AlertDialog alertDialog = alert.Create();
                    alertDialog.Show();
                    Android.Views.WindowManagerLayoutParams lp2 = new Android.Views.WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, Android.Views.WindowManagerTypes.ApplicationPanel
                    , Android.Views.WindowManagerFlags.LayoutNoLimits, Android.Graphics.Format.Translucent);
                    lp2.Gravity = GravityFlags.CenterVertical;
                    alertDialog.Window.SetLayout(lp2.Width, lp2.Height);
                };

                // A long press on the status text opens the product-only reset, which reloads the
                // product list page by page.
                syncStatus.LongClick += (a, b) =>
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(Context, Resource.Style.MyAlertDialogStyle);
                    alert.SetTitle("Confirm remove");
                    alert.SetMessage("Are you sure want to reset product data?");
                    alert.SetPositiveButton("Reset", (sender, args) =>
                    {
                        ShowLoader();
                        progressBar.SetMessage("Loading application data! Please wait, it may take several minutes for the first time!");
                        System.Threading.Tasks.Task.Run(async () =>
                        {
                            // Taken when the reset begins, so the stored sync date is the start
                            // time and not the time the last page finished.
                            DateTime? lastSyncDate = DateTime.Now;

                            try
                            {
                                MainApplication.UpdatedGPCount = 0;
                                DatabaseUpdateRequest databaseUpdateRequest = new DatabaseUpdateRequest()
                                {
                                    SyncDate = DateTime.Now.AddYears(-100)
                                };
                                string response = DataSerializer.Serialize<DatabaseUpdateRequest>(databaseUpdateRequest);
                                Utilities.WriteToFile(AppMethods.DatabaseUpdate + "\n" + response);
                                var databaseUpdateResponse = await GlobalVariable.ServiceCalls<DatabaseUpdateResponse>(AppMethods.DatabaseUpdate, databaseUpdateRequest);

                                if (databaseUpdateResponse != null && databaseUpdateResponse.IsSuccess)
                                {
                                    // The total product count from the update response sets how
                                    // many pages are fetched below.
                                    MainApplication.UpdatedGPCount = databaseUpdateResponse.result.TotalGPCount;

                                    // The page count is rounded up. For example, 2350 products
                                    // with a page size of 1000 give 2.35, which rounds up to 3
                                    // pages.
                                    var pageCount = Math.Ceiling(Convert.ToDouble(MainApplication.UpdatedGPCount / Convert.ToDouble(MainApplication.GETNoOfProductCount)));

                                    // The product table is emptied before any page is fetched, so
                                    // a failed page leaves it holding only the pages that
                                    // succeeded.
                                    MainApplication.dataService.ClearOProductGPList();
                                    bool pageFailed = false;
                                    for (int intCounter = 0; intCounter < pageCount; intCounter++)
                                    {
                                        int datacount = MainApplication.UpdatedGPCount - (intCounter * MainApplication.GETNoOfProductCount);
                                        int pageSize = MainApplication.GETNoOfProductCount;
                                        if (datacount > MainApplication.GETNoOfProductCount)
                                        {
                                            datacount = pageSize;
                                        }

                                        // Page numbers start at 1, while the loop counter starts
                                        // at 0.
                                        AllProductGPListV2Request allProductGPListRequest = new AllProductGPListV2Request()
                                        {
                                            SyncDate = DateTime.Now.AddYears(-100),
                                            PageNumber = intCounter + 1,
                                            PageSize = pageSize,
                                        };
                                        var request = DataSerializer.Serialize<AllProductGPListV2Request>(allProductGPListRequest);
                                        Utilities.WriteToFile(AppMethods.AllProductGPListV2 + "\n" + request, Context);
                                        var allProductGPListResponse = await GlobalVariable.ServiceCalls<AllProductGPListV2Response>(AppMethods.AllProductGPListV2, allProductGPListRequest);
                                        // A failed page is marked and skipped without retry. Later
                                        // pages are still fetched, but the sync dates are not
                                        // saved.
                                        if (allProductGPListResponse == null || !allProductGPListResponse.IsSuccess)
                                        {
                                            pageFailed = true;
                                            continue;
                                        }

                                        MainApplication.dataService.SaveOProductGPList(allProductGPListResponse.Result.OProductFSList);

                                        List<ImageList> images = new List<ImageList>();
                                        foreach (var item in allProductGPListResponse.Result.OProductFSList)
                                        {
                                            images.Add(new ImageList()
                                            {
                                                ImageActualName = String.Format(GlobalVariable.GPImageUrl, item.ImageName),
                                                ImageName = item.DesignCode,
                                                IsDownloaded = false
                                            });
                                        }
                                        // Each saved product adds an image entry marked not
                                        // downloaded, built from the image URL format and named by
                                        // its design code.
                                        MainApplication.dataService.SaveImageLists(images, true);

                                        // The reported count is the page size times the number of
                                        // pages done. With a page size of 1000, the third page
                                        // reports 3000, even if the last page held fewer products.
                                        DownloadProcessCompleteRequest downloadProcessCompleteRequest = new DownloadProcessCompleteRequest()
                                        {
                                            DownloadProductCount = pageSize * (intCounter + 1)
                                        };
                                        string request2 = DataSerializer.Serialize<DownloadProcessCompleteRequest>(downloadProcessCompleteRequest);
                                        Utilities.WriteToFile(AppMethods.DownloadProcessComplete + "\n" + request2, Context);
                                        // The completion response is not checked, so a failed
                                        // report does not mark the page as failed.
                                        await GlobalVariable.ServiceCalls<DownloadProcessCompleteResponse>(AppMethods.DownloadProcessComplete, downloadProcessCompleteRequest);
                                    }

                                    if (!pageFailed)
                                    {
                                        var savePref = MainApplication.sharedPreferences.Edit();
                                        // Both sync-date preferences are written only when every
                                        // page of the product reload succeeds. The value is stored
                                        // with DateTime.ToString, so its format follows the current
                                        // culture.
                                        savePref.PutString(GlobalVariable.prefSyncDate, lastSyncDate.ToString());
                                        savePref.PutString(GlobalVariable.prefSyncDateAppUser, lastSyncDate.ToString());
                                        savePref.Commit();
                                        // The success toast only appears after all pages have
                                        // succeeded.
                                        Activity.RunOnUiThread(async () =>
                                        {
                                            Toast.MakeText(Context, "Application data has been reset!", ToastLength.Long).Show();
                                        });
                                    }
                                }
                                else if (databaseUpdateResponse != null && !String.IsNullOrEmpty(databaseUpdateResponse.Message))
                                {
                                    // Shown only when the update call itself failed with a
                                    // message. If the update succeeded but a page failed, no toast
                                    // appears.
                                    Activity.RunOnUiThread(() =>
                                    {
                                        Toast.MakeText(Context, "Something went wrong! " + databaseUpdateResponse.Message, ToastLength.Long).Show();
                                    });
                                }
                            }
                            catch (Exception ex)
                            {
                                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                            }
                            // The loader is always hidden at the end, even after a failed page or
                            // an exception.
                            Activity.RunOnUiThread(async () =>
                            {
                                HideLoader();
                            });
                        });
                    });
                    alert.SetNegativeButton("Cancel", (sender, args) =>
                    {

                    });
                    Android.Support.V7.App.AlertDialog alertDialog = alert.Create();
                    alertDialog.Show();
                    Android.Views.WindowManagerLayoutParams lp2 = new Android.Views.WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, Android.Views.WindowManagerTypes.ApplicationPanel
                    , Android.Views.WindowManagerFlags.LayoutNoLimits, Android.Graphics.Format.Translucent);
                    lp2.Gravity = GravityFlags.CenterVertical;
                    alertDialog.Window.SetLayout(lp2.Width, lp2.Height);
                };
            }
            catch (Exception e)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
            }
        }

        /// <summary>
        /// Saves the new switch state first, then starts or stops downloading through the main
        /// activity. Commit writes synchronously, so the stored value is already updated when the
        /// download call runs.
        /// </summary>
        private void Switch_autodownload_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var savedata = MainApplication.sharedPreferences.Edit();
            savedata.PutBoolean(GlobalVariable.preAutodownload, e.IsChecked);
            savedata.Commit();
            if (e.IsChecked)
            {
                Utilities.mainActivity.DownloadImage();
            }
            else
            {
                Utilities.mainActivity.StopDownloadImage();
            }
        }

        /// <summary>
        /// Does nothing if ShowLoader has never run, so it can be called from any path.
        /// </summary>
        void HideLoader()
        {
            if (progressBar != null)
                progressBar.Dismiss();
        }

        public override void OnDestroy()
        {
            // The token source is cancelled and disposed only when a sync was started at least
            // once, which ends a loop that is still running at its next item.
            if (task != null)
            {
                tokenSource2.Cancel();
                tokenSource2.Dispose();
            }
            // Stop acts on the shared loader singleton, so loads started by other screens are
            // stopped too. A pause left by a stopped sync is lifted first, or later loads of every
            // screen would wait for a Resume that no screen calls.
            imageLoader.Resume();
            imageLoader.Stop();
            HideLoader();
            base.OnDestroy();
        }
    }
}
