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
    public class MainActivity : ResetServiceActivity, View.IOnClickListener {
        public TextView tvCounter, tvNCounter;
        public IMenuItem cartItem, searchItem, pinItem, deleteItem, deleteOrderDetail, homeItem, sentOrderItem, pListOrderItem;
        public IMenuItem singleOrderItem, draftOrderItem, offlineOrderItem, refreshOrderItem, notificationItem, exSaveItem, exDraftItem, exOrderItem, exEmptyItem;
        DrawerLayout drawerLayout;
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

    }
    #endregion
}
