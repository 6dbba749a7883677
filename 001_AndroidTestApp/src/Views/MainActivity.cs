using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Fragments;
using AndroidTestApp.Helper;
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
    #region MainActivity
    /// <summary>
    /// The home screen. It hosts HomeFragment, offers the side menu of PageType screens and the
    /// same toolbar shortcuts as BaseFragmentActivity, keeps the cart and notification badges,
    /// and schedules the two background receivers. The background sync reaches it through
    /// Utilities.mainActivity for SetMenuItem, the badges and the Reset*Data tasks.
    /// </summary>
    [Activity(Label = "Home", Icon = "@drawable/icon", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, WindowSoftInputMode = SoftInput.StateHidden)]
    public class MainActivity : AppCompatActivity, View.IOnClickListener {
        public TextView tvCounter, tvNCounter;
        public IMenuItem cartItem, searchItem, pinItem, deleteItem, deleteOrderDetail, homeItem, sentOrderItem, pListOrderItem;
        public IMenuItem singleOrderItem, draftOrderItem, offlineOrderItem, refreshOrderItem, notificationItem, exSaveItem, exDraftItem, exOrderItem, exEmptyItem;
        DrawerLayout drawerLayout;
        ProgressDialog progressBar;
        /// <summary>
        /// Set while the automatic image download runs; StopDownloadImage clears it and the loop
        /// stops at its next image.
        /// </summary>
        bool IsDownloading = false;
        private DateTime dt = DateTime.Now.AddSeconds(-5);

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            // As in BaseFragmentActivity, screenshots are blocked unless the user may take them.
            if ((int)Build.VERSION.SdkInt >= 11) {
                if (Utilities.CanSS == false) {
                    Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
                }
            }
            SetContentView(Resource.Layout.activity_home);
            // This activity registers itself globally; the receivers and adapters reach the home
            // screen through it, and IsMainActivity tells the sync which activity to use.
            Utilities.mainActivity = this;
            Utilities.IsMainActivity = true;

            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            // The toolbar's navigation button opens the side menu.
            toolbar.SetNavigationOnClickListener(this);
            if (SupportActionBar != null) {
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);

            // The cart is kept in the database, so it is read back when the app starts again.
            if (Utilities.gCartItem.Count == 0) {
                foreach (var item in MainApplication.dataService.GetCartItemList()) {
                    Utilities.gCartItem[item.FSID] = item;
                }
            }

            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.layoutFHostFragment, new HomeFragment(), typeof(HomeFragment).Name);
            transaction.Commit();

            SetSideMenu();
            ScheduleReceivers();

            // The special-order dialogs accept only the saved KT names (party names of type 2):
            // the KTs of the catalogue.
            foreach (string kt in MainApplication.dataService.GetKTList()) {
                MainApplication.dataService.AddParchuranOrderPartyName(new ParchuranOrderPartyName { PartyName = kt, Type = 2 });
            }

            if (MainApplication.sharedPreferences.GetBoolean(GlobalVariable.preAutodownload, false)) {
                DownloadImage();
            }

            // Opened from a notification: the news screen follows at once.
            if (Utilities.IsRedirectNotification) {
                OpenPage(null, "WebViewFragment", "Type", "WebNews");
            }
        }

        protected override void OnResume() {
            base.OnResume();
            Utilities.mainActivity = this;
            Utilities.IsMainActivity = true;
            // After an order the cart is empty, so the home rows are drawn again.
            if (Utilities.OrderPlaced) {
                Utilities.OrderPlaced = false;
                if (Utilities.homeFragment != null) {
                    Utilities.homeFragment.UpdateDataset();
                }
            }
            InvalidateOptionsMenu();
        }

        /// <summary>
        /// The reference image cropped for a home card's special order goes to its open dialog.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == Xamarin.Android.ImageCropper.CropImage.CropImageActivityRequestCode && resultCode == Result.Ok && Adapters.HomeProductAdapter.ivReferenceImage != null) {
                Adapters.HomeProductAdapter.SetImage(Xamarin.Android.ImageCropper.CropImage.GetActivityResult(data).Uri);
            }
        }

        protected override void OnDestroy() {
            if (Utilities.mainActivity == this) {
                Utilities.mainActivity = null;
            }
            base.OnDestroy();
        }

        #region Side menu
        /// <summary>
        /// Three expandable lists, one group each: orders, the company and the user's own
        /// settings. Every child opens its screen.
        /// </summary>
        void SetSideMenu() {
            var orderMenu = new List<ItemList> {
                new ItemList {
                    ID = PageType.OrderDetail, Name = "Order Detail", list = new List<ItemList> {
                        new ItemList { ID = PageType.SinglePcs, Name = "Single Pcs (Special) Order" },
                        new ItemList { ID = PageType.ParchuranList, Name = "Special Order List" },
                        new ItemList { ID = PageType.SentOrder, Name = "Sent Order" },
                        new ItemList { ID = PageType.Draft, Name = "Draft Order" },
                        new ItemList { ID = PageType.Offline, Name = "Offline Order" },
                        new ItemList { ID = PageType.Exhibitions, Name = "Exhibitions" },
                        new ItemList { ID = PageType.OrderForm, Name = "Order Form" }
                    }
                }
            };
            var companyMenu = new List<ItemList> {
                new ItemList {
                    ID = PageType.CompanyDetail, Name = "Company Detail", list = new List<ItemList> {
                        new ItemList { ID = PageType.AboutUs, Name = "About Us" },
                        new ItemList { ID = PageType.Support, Name = "Contact Us" },
                        new ItemList { ID = PageType.Feedback, Name = "Feedback" }
                    }
                }
            };
            var profileMenu = new List<ItemList> {
                new ItemList {
                    ID = PageType.PersonalDetail, Name = "Personal Detail", list = new List<ItemList> {
                        new ItemList { ID = PageType.Profile, Name = "Profile" },
                        new ItemList { ID = PageType.Favorite, Name = "Favorite" },
                        new ItemList { ID = PageType.ChangePassword, Name = "Change Password" },
                        new ItemList { ID = PageType.Setup, Name = "Setup" }
                    }
                }
            };

            SetMenuList(Resource.Id.ExListOrderView, orderMenu);
            SetMenuList(Resource.Id.ExListCompanyView, companyMenu);
            SetMenuList(Resource.Id.ExListProfileView, profileMenu);

            var appUser = MainApplication.dataService.GetAppUser(GlobalVariable.commanRequest.UserID).FirstOrDefault();
            FindViewById<TextView>(Resource.Id.txt_user_name).Text = appUser != null ? appUser.CustomerName : "";
            FindViewById<TextView>(Resource.Id.appVersion).Text = "Version " + Utilities.VersionName;
        }

        void SetMenuList(int listId, List<ItemList> menu) {
            ExpandableListView listView = FindViewById<ExpandableListView>(listId);
            listView.SetAdapter(new OrderSideMenuListAdapter(this, menu));
            // The groups start open, so every entry can be reached at once.
            for (int i = 0; i < menu.Count; i++) {
                listView.ExpandGroup(i);
            }
            listView.ChildClick += (sender, e) => {
                OpenPage(menu[e.GroupPosition].list[e.ChildPosition].ID);
                drawerLayout.CloseDrawers();
            };
        }

        /// <summary>
        /// Opens the screen of one side-menu entry. The screens are BaseFragmentActivity hosting
        /// the named fragment, with the bundle that fragment reads.
        /// </summary>
        void OpenPage(PageType pageType) {
            switch (pageType) {
                case PageType.SinglePcs:
                    OpenPage(null, "ParchuranOrderFragment");
                    break;
                case PageType.ParchuranList:
                    OpenPage(null, "ParOrderListFragment");
                    break;
                case PageType.SentOrder:
                    OpenPage(null, "OnlineOrderFragment");
                    break;
                case PageType.Draft:
                    OpenPage(null, "DraftOrderFragment");
                    break;
                case PageType.Offline:
                    OpenPage(null, "OfflineOrderFragment");
                    break;
                case PageType.Exhibitions:
                    OpenPage(null, "ExOdFragment");
                    break;
                case PageType.OrderForm:
                    OpenPage(null, "OrderFormFragment");
                    break;
                case PageType.AboutUs:
                    OpenPage(null, "WebViewFragment", "Type", "AboutUs");
                    break;
                case PageType.Support:
                    OpenPage(null, "WebViewFragment", "Type", "ContactUs");
                    break;
                case PageType.Feedback:
                    OpenPage(null, "FeedbackFragment");
                    break;
                case PageType.Profile:
                    // The page type tells the profile form it was opened from here, so saving
                    // closes it instead of opening home again.
                    OpenPage(null, "SubmitFormFragment", "PageType", pageType.ToString());
                    break;
                case PageType.ChangePassword:
                    OpenPage(null, "ChangePasswordFragment");
                    break;
                case PageType.Setup:
                    OpenPage(null, "ManualSetupFragment");
                    break;
                case PageType.Favorite: {
                        // The product list shows the favourites, over every brand and category.
                        var bundle = new Bundle();
                        bundle.PutInt("OCategoryTypeID", -1);
                        bundle.PutInt("BrandCollectionTypeID", -1);
                        bundle.PutBoolean("Favorites", true);
                        Utilities.SelectedBrandCollectionID = -1;
                        Utilities.SelectedCategoryTypeID = -1;
                        OpenPage(bundle, "CatalogDetailFragment");
                        break;
                    }
                default:
                    break;
            }
        }

        void OpenPage(Bundle bundle, string fragmentName, string key = null, string value = null) {
            var intent = new Intent(this, typeof(BaseFragmentActivity));
            if (key != null) {
                bundle = bundle ?? new Bundle();
                bundle.PutString(key, value);
            }
            if (bundle != null) {
                intent.PutExtra("bundle", bundle);
            }
            intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", fragmentName);
            StartActivity(intent);
        }
        #endregion

        #region Background receivers
        /// <summary>
        /// Both receivers run every fifteen minutes from now on, each under its own request code
        /// and action, so scheduling again replaces the earlier alarm instead of adding one.
        /// </summary>
        void ScheduleReceivers() {
            try {
                AlarmManager alarmManager = (AlarmManager)GetSystemService(Context.AlarmService);

                var alarmIntent = new Intent(this, typeof(AlarmReceiver));
                alarmIntent.SetAction(AlarmReceiver.ACTION);
                var alarmPendingIntent = PendingIntent.GetBroadcast(this, AlarmReceiver.REQUEST_CODE, alarmIntent, PendingIntentFlags.UpdateCurrent);
                alarmManager.SetRepeating(AlarmType.RtcWakeup, Java.Lang.JavaSystem.CurrentTimeMillis(), AlarmManager.IntervalFifteenMinutes, alarmPendingIntent);

                var ordersIntent = new Intent(this, typeof(OrdersReceiver));
                ordersIntent.SetAction(OrdersReceiver.ACTION);
                var ordersPendingIntent = PendingIntent.GetBroadcast(this, OrdersReceiver.REQUEST_CODE, ordersIntent, PendingIntentFlags.UpdateCurrent);
                alarmManager.SetRepeating(AlarmType.RtcWakeup, Java.Lang.JavaSystem.CurrentTimeMillis(), AlarmManager.IntervalFifteenMinutes, ordersPendingIntent);
            }
            catch (Exception ex) {
                Crashes.TrackError(ex);
            }
        }
        #endregion

        #region Menu
        /// <summary>
        /// The home screen uses BaseFragmentActivity's menu with the order shortcuts, the cart
        /// badge and the notification badge; the screen-specific items stay hidden.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu) {
            this.MenuInflater.Inflate(Resource.Menu.base_menu, menu);
            cartItem = menu.FindItem(Resource.Id.action_categories);
            searchItem = menu.FindItem(Resource.Id.action_search);
            pinItem = menu.FindItem(Resource.Id.action_pin);
            deleteItem = menu.FindItem(Resource.Id.action_delete);
            deleteOrderDetail = menu.FindItem(Resource.Id.action_delete2);
            homeItem = menu.FindItem(Resource.Id.action_home);
            sentOrderItem = menu.FindItem(Resource.Id.action_sent);
            pListOrderItem = menu.FindItem(Resource.Id.action_participant);
            singleOrderItem = menu.FindItem(Resource.Id.action_single);
            draftOrderItem = menu.FindItem(Resource.Id.action_draft);
            offlineOrderItem = menu.FindItem(Resource.Id.action_offline);
            refreshOrderItem = menu.FindItem(Resource.Id.action_refresh);
            notificationItem = menu.FindItem(Resource.Id.action_notification);
            exDraftItem = menu.FindItem(Resource.Id.action_drafts);
            exSaveItem = menu.FindItem(Resource.Id.action_saves);
            exOrderItem = menu.FindItem(Resource.Id.action_placeorder);
            exEmptyItem = menu.FindItem(Resource.Id.action_empty);
            CreateMenuItem();
            return true;
        }

        public void CreateMenuItem() {
            foreach (var item in new IMenuItem[] { searchItem, pinItem, deleteItem, deleteOrderDetail, homeItem, refreshOrderItem, exDraftItem, exSaveItem, exOrderItem, exEmptyItem }) {
                if (item != null) {
                    item.SetVisible(false);
                }
            }
            foreach (var item in new IMenuItem[] { sentOrderItem, pListOrderItem, singleOrderItem, draftOrderItem, offlineOrderItem }) {
                if (item != null) {
                    item.SetVisible(true);
                }
            }

            // The same counts the order receiver writes into these titles.
            if (draftOrderItem != null) {
                int draftOrderCount = MainApplication.dataService.GetDraftOrderCount();
                if (draftOrderCount > 0) {
                    draftOrderItem.SetTitle(string.Format("Draft Order({0})", draftOrderCount));
                }
            }
            if (offlineOrderItem != null) {
                int offlineOrderCount = MainApplication.dataService.GetOfflineOrderCount();
                if (offlineOrderCount > 0) {
                    offlineOrderItem.SetTitle(string.Format("Offline Order({0})", offlineOrderCount));
                }
            }

            if (cartItem != null) {
                cartItem.SetVisible(Utilities.gCartItem.Count > 0);
                // A badge layout replaces the cart icon; its clicks open the cart.
                MenuItemCompat.SetActionView(cartItem, Resource.Layout.cart_badge);
                View view = MenuItemCompat.GetActionView(cartItem);
                if (view != null) {
                    tvCounter = view.FindViewById<TextView>(Resource.Id.counter);
                    tvCounter.Text = Utilities.gCartItem.Keys.Count.ToString();
                    view.Click += delegate (object sender, EventArgs e) {
                        var intent = new Intent(this, typeof(BaseFragmentActivity));
                        intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "OrderCartFragment");
                        StartActivity(intent);
                    };
                }
            }

            if (notificationItem != null) {
                // The badge starts hidden; the order receiver shows it with the unread count.
                MenuItemCompat.SetActionView(notificationItem, Resource.Layout.notification_badge);
                View view = MenuItemCompat.GetActionView(notificationItem);
                if (view != null) {
                    tvNCounter = view.FindViewById<TextView>(Resource.Id.counter);
                    tvNCounter.Visibility = ViewStates.Gone;
                    view.Click += delegate (object sender, EventArgs e) {
                        OpenPage(null, "WebViewFragment", "Type", "WebNews");
                    };
                }
                notificationItem.SetVisible(true);
            }
        }

        /// <summary>
        /// Called after every cart change. Exceptions are swallowed, for example while the menu
        /// has not been created yet.
        /// </summary>
        public void SetMenuItem() {
            try {
                if (Utilities.gCartItem.Count > 0)
                    cartItem.SetVisible(true);
                else
                    cartItem.SetVisible(false);
                tvCounter.Text = Utilities.gCartItem.Count.ToString();
                InvalidateOptionsMenu();
            }
            catch (Exception) {
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem menuItem) {
            switch (menuItem.ItemId) {
                case Resource.Id.action_single:
                    OpenPage(null, "ParchuranOrderFragment");
                    break;
                case Resource.Id.action_sent:
                    OpenPage(null, "OnlineOrderFragment");
                    break;
                case Resource.Id.action_participant:
                    OpenPage(null, "ParOrderListFragment");
                    break;
                case Resource.Id.action_draft:
                    OpenPage(null, "DraftOrderFragment");
                    break;
                case Resource.Id.action_offline:
                    OpenPage(null, "OfflineOrderFragment");
                    break;
                case Resource.Id.action_notification:
                    OpenPage(null, "WebViewFragment", "Type", "WebNews");
                    break;
                default:
                    break;
            }
            return base.OnOptionsItemSelected(menuItem);
        }
        #endregion

        /// <summary>
        /// The toolbar's navigation button opens or closes the side menu.
        /// </summary>
        public void OnClick(View v) {
            if (drawerLayout.IsDrawerOpen((int)GravityFlags.Start)) {
                drawerLayout.CloseDrawer((int)GravityFlags.Start);
            }
            else {
                drawerLayout.OpenDrawer((int)GravityFlags.Start);
            }
        }

        /// <summary>
        /// Back first closes the side menu. Otherwise, as on the login screen, a second back
        /// within four seconds closes the app.
        /// </summary>
        public override void OnBackPressed() {
            if (drawerLayout.IsDrawerOpen((int)GravityFlags.Start)) {
                drawerLayout.CloseDrawer((int)GravityFlags.Start);
                return;
            }
            if ((DateTime.Now - dt).TotalSeconds < 4) {
                FinishAffinity();
            }
            else {
                Toast.MakeText(this, "Press again to close this application", ToastLength.Short).Show();
            }
            dt = DateTime.Now;
        }

        #region Image download
        /// <summary>
        /// Downloads, in the background, every design image not yet on the device, through the
        /// shared image loader and its encrypted disk cache, as Manual Setup's "Sync Now" does.
        /// The setup screen's auto-download switch starts it, and so does start-up while the
        /// switch is on.
        /// </summary>
        public void DownloadImage() {
            if (IsDownloading) {
                return;
            }
            IsDownloading = true;
            // Undoes the pause of an earlier stop.
            MainApplication.imageLoader.Resume();
            Task.Run(() => {
                try {
                    var list = MainApplication.dataService.GetRemaingingImageList();
                    foreach (var imageObject in list) {
                        if (!IsDownloading) {
                            break;
                        }
                        // Entries met while offline, or without an address, wait for the next run.
                        if (!Utilities.IsInternetConnection(this) || string.IsNullOrEmpty(imageObject.ImageActualName)) {
                            continue;
                        }
                        RunOnUiThread(() => {
                            MainApplication.imageLoader.LoadImage(imageObject.ImageActualName, new ImageLoadingListener((imageURL, view1, bitmap) => {
                                try {
                                    // The loader's decrypted copy is dropped; the encrypted file
                                    // stays, and a success clears any earlier failure record.
                                    MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                    MainApplication.dataService.RemoveFailedImages(imageURL);
                                }
                                catch (Exception) { }
                            }, (imageURL, view1) => {
                            }, (imageURL, view1, failReason) => {
                                // Only a file missing on the server is recorded as failed.
                                if (failReason.Cause is Java.IO.FileNotFoundException) {
                                    MainApplication.dataService.SaveFailedImages(new FailedImages() {
                                        ImageName = imageURL
                                    });
                                }
                            }, (imageURL, view1) => {
                                MainApplication.imageLoader.DiskCache.Remove(imageURL);
                            }));
                        });
                    }
                }
                catch (Exception ex) {
                    Crashes.TrackError(ex);
                }
                IsDownloading = false;
            });
        }

        /// <summary>
        /// Stops the loop at its next image and holds the loads already queued, as "Stop Sync"
        /// does; the next DownloadImage resumes the loader.
        /// </summary>
        public void StopDownloadImage() {
            IsDownloading = false;
            MainApplication.imageLoader.Pause();
        }
        #endregion

        /// <summary>
        /// A single progress dialog is created lazily and reused. It cannot be cancelled by the
        /// user, so it stays up until HideLoader is called.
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
        private void HideLoader() {
            if (progressBar != null) {
                progressBar.Dismiss();
            }
        }

        #region Reset Service
        /// <summary>
        /// This re-downloads every product in pages and rebuilds the product and image lists.
        /// Network and database work runs off the UI thread, and all UI calls are marshalled back
        /// with RunOnUiThread.
        /// </summary>
        public async Task ResetProductData() {
            try {
                ShowLoader();
                progressBar.SetMessage("Reseting product data! Please wait, it may take several seconds!!");
                await Task.Run(async () => {
                    // The sync stamp is taken before downloading starts, so anything changed on
                    // the server during the download is picked up by the next sync.
                    DateTime? lastSyncDate = DateTime.Now;
                    try {
                        MainApplication.UpdatedGPCount = 0;
                        // A sync date 100 years in the past asks the server for all data, not just
                        // recent changes.
                        DatabaseUpdateRequest databaseUpdateRequest = new DatabaseUpdateRequest() { SyncDate = DateTime.Now.AddYears(-100) };
                        String logReq = DataSerializer.Serialize(databaseUpdateRequest);
                        Utilities.WriteToFile(AppMethods.DatabaseUpdate + "\n" + logReq);

                        var databaseUpdateResponse = await GlobalVariable.ServiceCalls<DatabaseUpdateResponse>(AppMethods.DatabaseUpdate, databaseUpdateRequest);

                        if (databaseUpdateResponse != null && databaseUpdateResponse.IsSuccess) {
                            // Reset and Delete Existing Product
                            MainApplication.UpdatedGPCount = databaseUpdateResponse.result.TotalGPCount;
                            // Worked example: a total of 250 products with a page size of 100
                            // gives 2.5, which Ceiling raises to 3 pages. A total of 0 gives no
                            // pages.
                            double pageCount = System.Convert.ToDouble(MainApplication.UpdatedGPCount / System.Convert.ToDouble(MainApplication.GETNoOfProductCount));
                            pageCount = System.Math.Ceiling(pageCount);

                            // Stored products are cleared before any page is saved, so the list is
                            // rebuilt only from this download.
                            MainApplication.dataService.ClearOProductGPList();

                            for (int intCounter = 0; intCounter < pageCount; intCounter++) {
                                int calcPCount = MainApplication.UpdatedGPCount - (intCounter * MainApplication.GETNoOfProductCount);
                                int pageSize = MainApplication.GETNoOfProductCount;
                                if (calcPCount > MainApplication.GETNoOfProductCount) {
                                    calcPCount = pageSize;
                                }

                                var allProductGPListRequest = new AllProductGPListV2Request();
                                allProductGPListRequest.SyncDate = DateTime.Now.AddYears(-100);
                                allProductGPListRequest.PageNumber = intCounter + 1;
                                allProductGPListRequest.PageSize = pageSize;
                                String logReq1 = DataSerializer.Serialize(allProductGPListRequest);
                                Utilities.WriteToFile(AppMethods.AllProductGPListV2 + "\n" + logReq1, this);
                                var allProductGPListResponse = await GlobalVariable.ServiceCalls<AllProductGPListV2Response>(AppMethods.AllProductGPListV2, allProductGPListRequest);
                                // A failed page is skipped without retry, and the loop moves on to
                                // the next page.
                                if (allProductGPListResponse != null && allProductGPListResponse.IsSuccess) {
                                    MainApplication.dataService.SaveOProductGPList(allProductGPListResponse.Result.OProductFSList);

                                    // save to image download db
                                    var _list = new List<ImageList>();
                                    foreach (OProductGPList item in allProductGPListResponse.Result.OProductFSList) {
                                        _list.Add(new ImageList {
                                            ImageActualName = String.Format(GlobalVariable.GPImageUrl, item.ImageName),
                                            ImageName = item.DesignCode,
                                            IsDownloaded = false
                                        });
                                    }
                                    // Every design's image is queued as not downloaded, so images
                                    // are fetched again.
                                    MainApplication.dataService.SaveImageLists(_list, true);

                                    // Process Complete API Call.
                                    var DownloadProcessCompleteRequest = new DownloadProcessCompleteRequest() { DownloadProductCount = pageSize * (intCounter + 1) };
                                    String logReq2 = DataSerializer.Serialize(DownloadProcessCompleteRequest);
                                    Utilities.WriteToFile(AppMethods.DownloadProcessComplete + "\n" + logReq2, this);
                                    var DownloadProcessCompleteResponse = await GlobalVariable.ServiceCalls<DownloadProcessCompleteResponse>(AppMethods.DownloadProcessComplete, DownloadProcessCompleteRequest);
                                }
                            }

                            // Both sync stamps are written only after a successful reset, so a
                            // failed reset keeps the old sync dates.
                            ISharedPreferencesEditor editor = MainApplication.sharedPreferences.Edit();
                            editor.PutString(GlobalVariable.prefSyncDate, lastSyncDate.ToString());
                            editor.PutString(GlobalVariable.prefSyncDateAppUser, lastSyncDate.ToString());
                            editor.Commit();
                            RunOnUiThread(async () => {
                                Toast.MakeText(this, "Application data has been reset!", ToastLength.Long).Show();
                                if (Utilities.homeFragment != null) {
                                    Utilities.homeFragment.UpdateDataset();
                                }
                            });

                            // The completion flag is set only on the success path.
                            Utilities.syncAppDataAdminComplete.IsProductResetComplete = true;
                        }
                        else if (databaseUpdateResponse != null && !string.IsNullOrEmpty(databaseUpdateResponse.Message)) {
                            RunOnUiThread(() => Toast.MakeText(this, "Something went wrong! " + databaseUpdateResponse.Message, ToastLength.Long).Show());
                        }
                    }
                    catch (Exception ssex) {
                        Crashes.TrackError(ssex);
                    }
                    // The loader is hidden on the UI thread after the background work. The finally
                    // block hides it again, which also covers exceptions thrown before Task.Run
                    // starts.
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
        /// This re-downloads catalog structure and user data from two server calls, then applies
        /// the server's deletion list. Each call's failure is reported separately, and a failure of
        /// the first call does not stop the second.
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

                        // Deletions are collected only from a successful first response. If that
                        // call fails, the delete steps below run over an empty list.
                        var listDeletedRef = new List<ODeletedRefList>();
                        if (databaseUpdateResponse != null && databaseUpdateResponse.IsSuccess) {
                            // Each catalog list is saved with false as the second argument.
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

                            MainApplication.UpdatedGPCount = databaseUpdateResponse.result.TotalGPCount;

                            #region Delete Product from list

                            // The image cache entries are purged only when the request's sync date
                            // is within the last 50 years.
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

                            if (databaseUpdateResponse.result.oDeletedRefList != null) {
                                listDeletedRef.AddRange(databaseUpdateResponse.result.oDeletedRefList);
                            }

                            #endregion
                        }
                        else if (databaseUpdateResponse != null && !string.IsNullOrEmpty(databaseUpdateResponse.Message)) {
                            RunOnUiThread(() => Toast.MakeText(this, "Something went wrong! " + databaseUpdateResponse.Message, ToastLength.Long).Show());
                        }

                        var databaseUpdateRequest2 = new DatabaseUpdateRequest();
                        databaseUpdateRequest2.SyncDate = DateTime.Now.AddYears(-100);

                        // The second call uses the app endpoint and returns the party forms,
                        // recent items and favourites.
                        var databaseUpdateResponse2 = await GlobalVariable.ServiceCalls<DatabaseUpdateResponse>(AppMethods.DatabaseUpdateApp, databaseUpdateRequest2);

                        if (databaseUpdateResponse2 != null && databaseUpdateResponse2.IsSuccess) {
                            MainApplication.dataService.SaveOCustomerPartyForm(databaseUpdateResponse2.result.oCustomerPartyForm, false);
                            MainApplication.dataService.SaveRecentData(databaseUpdateResponse2.result.RecentData, false);
                            MainApplication.dataService.SaveFavouriteData(databaseUpdateResponse2.result.FavouriteData, false);
                        }
                        else if (databaseUpdateResponse2 != null && !string.IsNullOrEmpty(databaseUpdateResponse2.Message)) {
                            RunOnUiThread(() => Toast.MakeText(this, "Something went wrong! " + databaseUpdateResponse2.Message, ToastLength.Long).Show());
                        }

                        #region Delete Data
                        // Numeric-ID tables parse each DeletedID with int.Parse. A non-numeric ID
                        // throws, the inner catch logs it, and the remaining deletions and the
                        // completion flag are skipped.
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

                        // Order-type tables keep DeletedID as a string and pass it unchanged.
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

                        var cpfRemove = listDeletedRef.Where(x => x.TableName == TableNames.TABLE_CustomerPartyForm).Select(x => x.DeletedID).ToList();
                        if (cpfRemove != null) {
                            foreach (var item in cpfRemove) {
                                MainApplication.dataService.RemoveOCustomerPartyForm(item);
                            }
                        }
                        #endregion

                        // This flag is set even when either server call failed, as long as nothing
                        // threw an exception.
                        Utilities.syncAppDataAdminComplete.IsAppDataResetComplete = true;

                        RunOnUiThread(async () => {
                            Toast.MakeText(this, "Application data has been reset!", ToastLength.Long).Show();
                            if (Utilities.homeFragment != null) {
                                Utilities.homeFragment.UpdateDataset();
                            }
                        });
                    }
                    catch (Exception ssex) {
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
        /// This re-downloads all orders and replaces the local copies that have the same GUID.
        /// There is no inner try here, so exceptions reach the outer catch.
        /// </summary>
        public async Task ResetOrderData() {
            try {
                ShowLoader();
                progressBar.SetMessage("Resting order data! Please wait, it may take several seconds!");
                await Task.Run(async () => {
                    OrderListRequest orderListRequest = new OrderListRequest() { LastSyncDate = DateTime.Now.AddYears(-100) };
                    DateTime? lastSyncDate = DateTime.Now;
                    String logReq = DataSerializer.Serialize(orderListRequest);
                    Utilities.WriteToFile(AppMethods.OrderList + "\n" + logReq, this);
                    var orderListResponse = await GlobalVariable.ServiceCalls<OrderListResponse>(AppMethods.OrderList, orderListRequest);

                    if (orderListResponse != null && orderListResponse.IsSuccess) {
                        if (orderListResponse.Result != null && orderListResponse.Result.aaData != null) {
                            List<SharedData.Models.Order> orderOldList = new List<SharedData.Models.Order>();
                            var orderDetailList = new List<OrderDetail>();
                            var orderItemList = new List<OrderItem>();
                            var orderImageList = new List<OrderImages>();

                            // Each server order is split into the order header, its item lines,
                            // its image URLs and its form detail. All four are keyed by OrderGuid.
                            foreach (OrderDetailResponse item in orderListResponse.Result.aaData) {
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

                            // Existing orders with the same GUID are removed before saving, so a
                            // repeated reset replaces orders instead of duplicating them.
                            foreach (var item in orderOldList) {
                                MainApplication.dataService.RemoveOrderListGuID(item.OrderGuid);
                            }

                            MainApplication.dataService.SaveOrderList(orderOldList);
                            MainApplication.dataService.SaveOrderItemList(orderItemList);
                            MainApplication.dataService.SaveOrderDetailList(orderDetailList);

                            // The order sync stamp is updated only when the response held order
                            // data.
                            ISharedPreferencesEditor editor = MainApplication.sharedPreferences.Edit();
                            editor.PutString(GlobalVariable.prefOrderSyncDate, lastSyncDate.ToString());
                            editor.Commit();

                            // The completion flag is set only when the response succeeded and held
                            // order data.
                            Utilities.syncAppDataAdminComplete.IsStockOrderDataResetComplete = true;
                        }
                    }
                    else if (orderListResponse != null && !string.IsNullOrEmpty(orderListResponse.Message)) {
                        RunOnUiThread(() => Toast.MakeText(this, "Something went wrong! " + orderListResponse.Message, ToastLength.Long).Show());
                    }
                });
            }
            catch (Exception ex) {
                Crashes.TrackError(ex);
            } finally {
                HideLoader();
            }
        }
        #endregion

    }
    #endregion
}
