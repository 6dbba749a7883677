/*
 * Hosts one screen fragment per activity instance, chosen by the "EXTRA_FRAGMENT_SIGNUP" intent
 * extra, and gives it a shared toolbar, options menu, back handling and search box. OnCreate picks
 * the fragment and places it in the container under its type name as tag. Every later lookup uses
 * that tag through FindFragmentByTag. OnCreateOptionsMenu stores the menu items, then
 * CreateMenuItem sets per-screen flags from the static fragmentName and shows or hides each item.
 * Menu actions, back presses, navigation taps, search text and activity results are each routed to
 * the hosted fragment by its type, often behind a confirmation dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidTestApp.Adapters;
using AndroidTestApp.Fragments;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Utils;
using Microsoft.AppCenter.Crashes;
using SearchView = Android.Support.V7.Widget.SearchView;
using AlertDialog = Android.App.AlertDialog;
using Android.Support.V7.Widget;
using Exception = System.Exception;
using Uri = Android.Net.Uri;
using Android.Text.Style;
using Android.Support.V4.View;
using Android.Support.V7.App;

namespace AndroidTestApp.Views {
    #region BaseFragmentActivity
    /// <summary>
    /// The activity handles orientation and screen-size changes itself rather than being recreated,
    /// so the fragment placed in OnCreate stays in place on rotation. The soft keyboard starts
    /// hidden. It also listens for taps on the toolbar's navigation button and for query changes
    /// from the search view.
    /// </summary>
    [Activity(Label = "Solvito Design Collection", Icon = "@drawable/icon", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, WindowSoftInputMode = SoftInput.StateHidden)]
    public class BaseFragmentActivity : ResetServiceActivity, View.IOnClickListener, SearchView.IOnQueryTextListener {
        /// <summary>
        /// Text views inside the cart and notification badge layouts. They stay null until
        /// CreateMenuItem inflates those badges, and SetMenuItem writes the cart count into
        /// tvCounter.
        /// </summary>
        public TextView tvCounter, tvNCounter;
        /// <summary>
        /// Menu visibility flags, set only in CreateMenuItem from fragmentName. Apart from the
        /// ExOdFragment branch, which clears a set of them, they are only ever set to true, so a
        /// flag stays on for the life of the instance once it is raised.
        /// </summary>
        bool IsCustomization = false, IsNotification = false, IsClearCart = false, IsClearOrderDetail = false, IsCart = false, IsSearch = false, IsPin = false, IsHome = false, IsSent = false, IsParchuran = false;
        /// <summary>
        /// More visibility flags used in the same way: three for order list shortcuts, one for
        /// refresh, and four for items that only ExOdFragment turns on.
        /// </summary>
        bool IsSingle = false, IsDraft = false, IsOffline = false, IsRefreshOrder = false, IsExSave = false, IsExDraft = false, IsExOrder = false, IsExEmpty = false;
        /// <summary>
        /// Menu item references filled by OnCreateOptionsMenu. They are null until the menu has
        /// been inflated, which is why CreateMenuItem checks each one before using it.
        /// </summary>
        public IMenuItem cartItem, searchItem, pinItem, deleteItem, deleteOrderDetail, homeItem, sentOrderItem, pListOrderItem;
        public IMenuItem singleOrderItem, draftOrderItem, offlineOrderItem, refreshOrderItem, notificationItem, exSaveItem, exDraftItem, exOrderItem, exEmptyItem;
        /// <summary>
        /// Action view of searchItem. Its query events come back to this class through
        /// OnQueryTextChange and OnQueryTextSubmit.
        /// </summary>
        public SearchView searchView;
        /// <summary>
        /// Static, so every instance of this activity shares it. Each OnCreate overwrites it with
        /// the latest extra, and CreateMenuItem, OnBackPressed, OnOptionsItemSelected and OnClick
        /// all branch on it.
        /// </summary>
        public static string fragmentName;
        /// <summary>
        /// Fragment hosted in the container. It is declared as SettingFragment, so every fragment
        /// type assigned to it in OnCreate must derive from SettingFragment. The type tests in
        /// OnActivityResult and the query handlers pick the call to make from it.
        /// </summary>
        SettingFragment baseFragment;

        /// <summary>
        /// Sets up the window and toolbar, stores this instance in Utilities, and then places the
        /// hosted fragment in the container.
        /// </summary>
        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            // FLAG_SECURE exists from API 11. When Utilities.CanSS is false it blocks screenshots
            // of this window and blanks it in the recent apps list.
            if ((int)Build.VERSION.SdkInt >= 11) {
                if (Utilities.CanSS == false) {
                    Window.SetFlags(Android.Views.WindowManagerFlags.Secure, Android.Views.WindowManagerFlags.Secure);
                }
            }
            SetContentView(Resource.Layout.base_fragmentactivity);
            // Stores a static reference to this instance in Utilities and clears the main-activity
            // flag. OnResume clears the flag again.
            Utilities.baseFragmentActivity = this;
            Utilities.IsMainActivity = false;

            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            // The toolbar's up or navigation arrow calls OnClick on this activity, which decides
            // whether to prompt or finish.
            toolbar.SetNavigationOnClickListener(this);
            if (SupportActionBar != null) {
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
            // fragmentName picks the screen. The filter extra is only consulted when none of the
            // names below matched, because it is the last branch of the else-if chain.
            fragmentName = Intent.GetStringExtra("EXTRA_FRAGMENT_SIGNUP");
            string filter = Intent.GetStringExtra("EXTRA_FRAGMENT_FILTER");
            if (fragmentName == "SubmitFormFragment") {
                baseFragment = new SubmitFormFragment();
            }
            else if (fragmentName == "VerifyOTPFragment") {
                baseFragment = new VerifyOTPFragment();
            }
            else if (fragmentName == "ForgotPasswordFragment") {
                baseFragment = new ForgotPasswordFragment();
            }
            else if (fragmentName == "AllOCategoryTypeFragment") {
                baseFragment = new AllOCategoryTypeFragment();
            }
            else if (fragmentName == "BrandCollectionFragment") {
                baseFragment = new BrandCollectionFragment();
            }
            else if (fragmentName == "CatalogDetailFragment") {
                // Opening the catalog detail screen replaces the global filter with a new
                // FilterClass, so filter state from an earlier catalog visit does not carry over.
                GlobalVariable.GlobalFilter = new FilterClass();
                baseFragment = new CatalogDetailFragment();
            }
            else if (fragmentName == "OrderCartFragment") {
                baseFragment = new OrderCartFragment();
            }
            else if (fragmentName == "OrderSummaryFragment") {
                baseFragment = new OrderSummaryFragment();
            }
            else if (fragmentName == "AddCustomerPrefsFragment") {
                baseFragment = new AddCustomerPrefsFragment();
            }
            else if (fragmentName == "OfflineOrderFragment") {
                baseFragment = new OfflineOrderFragment();
            }
            else if (fragmentName == "DraftOrderFragment") {
                baseFragment = new DraftOrderFragment();
            }
            else if (fragmentName == "ParchuranOrderFragment") {
                baseFragment = new ParchuranOrderFragment();
            }
            else if (fragmentName == "OnlineOrderFragment") {
                baseFragment = new OnlineOrderFragment();
            }
            else if (fragmentName == "ParOrderListFragment") {
                baseFragment = new ParOrderListFragment();
            }
            else if (fragmentName == "JewelleryDetailFragment") {
                baseFragment = new JewelleryDetailFragment();
            }
            else if (fragmentName == "VolumnDetailFragment") {
                baseFragment = new VolumnDetailFragment();
            }
            else if (fragmentName == "ManualSetupFragment") {
                baseFragment = new ManualSetupFragment();
            }
            else if (fragmentName == "ChangePasswordFragment") {
                baseFragment = new ChangePasswordFragment();
            }
            else if (fragmentName == "FeedbackFragment") {
                baseFragment = new FeedbackFragment();
            }
            else if (fragmentName == "WebViewFragment") {
                baseFragment = new WebViewFragment();
            }
            else if (fragmentName == "OrderFormFragment") {
                baseFragment = new OrderFormFragment();
            }
            else if (fragmentName == "ExOdFragment") {
                baseFragment = new ExOdFragment();
            }
            else if (fragmentName == "VolumnCollectionFragment") {
                baseFragment = new VolumnCollectionFragment();
            }
            else if (fragmentName == "OrnamentCollectionFragment") {
                baseFragment = new OrnamentCollectionFragment();
            }
            else if (filter == "FilterAllDetailFragment") {
                FilterAllDetailFragment dialog = new FilterAllDetailFragment();
                dialog.Arguments = Intent.GetBundleExtra("bundle");
                var transaction = SupportFragmentManager.BeginTransaction();
                transaction.SetCustomAnimations(Resource.Animation.flipdown_animation, Resource.Animation.scaledown_animation);
                transaction.Replace(Resource.Id.container, dialog, dialog.GetType().Name);
                transaction.Commit();
            }

            // Requiring filter to differ keeps this block from running after the filter branch. If
            // a known fragment name and this filter value arrive together, baseFragment is created
            // but not attached. With an unknown name and no filter extra, baseFragment stays null
            // and the container is left empty.
            if (baseFragment != null && filter != "FilterAllDetailFragment") {
                baseFragment.Arguments = Intent.GetBundleExtra("bundle");
                var transaction = SupportFragmentManager.BeginTransaction();
                transaction.SetCustomAnimations(Resource.Animation.flipdown_animation, Resource.Animation.scaledown_animation);
                // The tag is the type's simple name, for example "OrderCartFragment". Every
                // FindFragmentByTag call in this class depends on that naming.
                transaction.Replace(Resource.Id.container, baseFragment, baseFragment.GetType().Name);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Inflates the shared menu, keeps a reference to each item it uses, then lets
        /// CreateMenuItem decide visibility. Returning true shows the menu.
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

        /// <summary>
        /// Sets the visibility flags for the current fragmentName and then applies them to each
        /// stored item. It also inflates the cart and notification badges and attaches their click
        /// handlers. It runs again whenever the menu is rebuilt, for example after SetMenuItem
        /// calls InvalidateOptionsMenu.
        /// </summary>
        public void CreateMenuItem() {
            // Six screens get no navigation shortcuts: the password, form, OTP, feedback, web view
            // and change-password screens. Every other name, including an unmatched one, turns on
            // notification, home and the four order list shortcuts.
            if (fragmentName != "ForgotPasswordFragment" && fragmentName != "SubmitFormFragment" && fragmentName != "VerifyOTPFragment" && fragmentName != "FeedbackFragment" && fragmentName != "WebViewFragment" && fragmentName != "ChangePasswordFragment") {
                IsNotification = IsHome = IsParchuran = IsSent = IsOffline = IsDraft = IsSingle = true;
            }
            if (fragmentName == "CatalogDetailFragment" || fragmentName == "JewelleryDetailFragment" || fragmentName == "AllOCategoryTypeFragment" || fragmentName == "BrandCollectionFragment") {
                IsCart = true;
                if (fragmentName == "CatalogDetailFragment") {
                    IsSearch = IsPin = true;
                }
            }
            else if (fragmentName == "OrderCartFragment") {
                IsClearCart = true;
            }
            else if (fragmentName == "AddCustomerPrefsFragment") {
                IsClearOrderDetail = true;
            }
            else if (fragmentName == "ExOdFragment") {
                // ExOdFragment swaps the normal item set for its own. It clears the shortcuts
                // raised above and turns on its save, draft, place-order, empty, delete and search
                // items.
                IsCustomization = IsNotification = IsClearOrderDetail = IsCart = IsPin = IsHome = IsSent = IsParchuran = IsSingle = IsDraft = IsOffline = false;
                IsExDraft = IsExSave = IsExOrder = IsClearCart = IsExEmpty = IsSearch = true;
            }
            else if (fragmentName == "OnlineOrderFragment" || fragmentName == "DraftOrderFragment" || fragmentName == "ParOrderListFragment" || fragmentName == "ParchuranOrderFragment") {
                // Order list screens get search, and only the online list also gets a refresh
                // item.
                if (fragmentName == "OnlineOrderFragment") {
                    IsRefreshOrder = true;
                }
                IsSearch = true;
            }

            // The web view is also the notification target, so its own notification item is
            // hidden. It is already excluded at the top; this line keeps the flag off in any case.
            if (fragmentName == "WebViewFragment") {
                IsNotification = false;
            }

            if (cartItem != null) {
                if (IsCart) { cartItem.SetVisible(true); }
                else { cartItem.SetVisible(false); }
                // A custom action view replaces the plain icon so a count can be drawn on it.
                // Because the view takes the taps itself, the click handler below replaces the
                // item's normal selection callback.
                MenuItemCompat.SetActionView(cartItem, Resource.Layout.cart_badge);
                View view = MenuItemCompat.GetActionView(cartItem);
                if (view != null) {
                    tvCounter = view.FindViewById<TextView>(Resource.Id.counter);
                    // The badge starts with the number of keys in the global cart, for example 3
                    // when three designs have been added.
                    tvCounter.Text = Utilities.gCartItem.Keys.Count.ToString();
                    view.Click += delegate (object sender, EventArgs e) {
                        // Opens a new instance of this activity on the cart screen. Starting an
                        // activity from the application context needs the NewTask flag.
                        var intent = new Intent(ApplicationContext, typeof(BaseFragmentActivity));
                        intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "OrderCartFragment").SetFlags(ActivityFlags.NewTask);
                        ApplicationContext.StartActivity(intent);
                    };
                }
            }

            if (searchItem != null) {
                if (IsSearch) { searchItem.SetVisible(true); }
                else { searchItem.SetVisible(false); }
                // The search view comes from the menu item's action view. It is linked to this
                // activity's searchable configuration, shows a submit button, and sends query
                // events back to this class.
                searchView = (SearchView)searchItem.ActionView;
                if (searchView != null) {
                    // Get the SearchManager
                    SearchManager searchManager = (SearchManager)GetSystemService(Context.SearchService);
                    searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));
                    searchView.SubmitButtonEnabled = true;
                    searchView.SetOnQueryTextListener(this);
                }
            }

            if (pinItem != null) {
                if (IsPin) { pinItem.SetVisible(true); }
                else { pinItem.SetVisible(false); }
            }

            if (deleteItem != null) {
                if (IsClearCart) { deleteItem.SetVisible(true); }
                else { deleteItem.SetVisible(false); }
            }

            if (deleteOrderDetail != null) {
                if (IsClearOrderDetail) { deleteOrderDetail.SetVisible(true); }
                else { deleteOrderDetail.SetVisible(false); }
            }

            if (homeItem != null) {
                if (IsHome) { homeItem.SetVisible(true); }
                else { homeItem.SetVisible(false); }
            }

            if (sentOrderItem != null) {
                if (IsSent) { sentOrderItem.SetVisible(true); }
                else { sentOrderItem.SetVisible(false); }
            }

            if (pListOrderItem != null) {
                if (IsParchuran) { pListOrderItem.SetVisible(true); }
                else { pListOrderItem.SetVisible(false); }
            }

            if (singleOrderItem != null) {
                if (IsSingle) { singleOrderItem.SetVisible(true); }
                else { singleOrderItem.SetVisible(false); }
            }

            if (draftOrderItem != null) {
                if (IsDraft) { draftOrderItem.SetVisible(true); }
                else { draftOrderItem.SetVisible(false); }
            }

            if (offlineOrderItem != null) {
                if (IsOffline) { offlineOrderItem.SetVisible(true); }
                else { offlineOrderItem.SetVisible(false); }
            }

            if (refreshOrderItem != null) {
                if (IsRefreshOrder) { refreshOrderItem.SetVisible(true); }
                else { refreshOrderItem.SetVisible(false); }
            }

            if (exOrderItem != null) {
                if (IsExOrder) { exOrderItem.SetVisible(true); }
                else { exOrderItem.SetVisible(false); }
            }
            if (exEmptyItem != null) {
                if (IsExEmpty) { exEmptyItem.SetVisible(true); }
                else { exEmptyItem.SetVisible(false); }
            }
            if (exDraftItem != null) {
                if (IsExDraft) { exDraftItem.SetVisible(true); }
                else { exDraftItem.SetVisible(false); }
            }

            if (exSaveItem != null) {
                if (IsExSave) { exSaveItem.SetVisible(true); }
                else { exSaveItem.SetVisible(false); }
            }

            if (notificationItem != null) {
                // As with the cart badge, the action view handles the tap. This handler repeats
                // what the action_notification case in OnOptionsItemSelected does, opening the web
                // view with "Type" set to "WebNews". The badge counter is hidden.
                MenuItemCompat.SetActionView(notificationItem, Resource.Layout.notification_badge);
                View view = MenuItemCompat.GetActionView(notificationItem);
                if (view != null) {
                    tvNCounter = view.FindViewById<TextView>(Resource.Id.counter);
                    tvNCounter.Visibility = ViewStates.Gone;
                    view.Click += delegate (object sender, EventArgs e) {
                        var bundle = new Bundle();
                        bundle.PutString("Type", "WebNews");
                        var intent = new Intent(this, typeof(BaseFragmentActivity));
                        intent.PutExtra("bundle", bundle);
                        intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "WebViewFragment");

                        StartActivity(intent);
                    };
                }
                if (IsNotification) { notificationItem.SetVisible(true); }
                else { notificationItem.SetVisible(false); }
            }
        }

        /// <summary>
        /// Refreshes the cart item and badge after the cart changes. It shows the item only when
        /// the cart has entries, writes the count, and asks the framework to rebuild the menu. If
        /// the menu has not been inflated yet, cartItem or tvCounter is null, and the exception
        /// that follows is caught and ignored.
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

        /// <summary>
        /// Back has three outcomes. While an image is zoomed, it only leaves full-screen view. On
        /// the jewellery detail and ExOd screens, it may ask whether to save first. Everywhere
        /// else, it performs the normal back navigation.
        /// </summary>
        public override void OnBackPressed() {
            // Since each fragment is tagged with its type name, only the fragment that is actually
            // attached is found. HideFullScreen is called on it, and the activity stays open.
            // Utilities.IsImageZoom is not changed here.
            if (Utilities.IsImageZoom) {
                var orderCartFragment = (OrderCartFragment)SupportFragmentManager.FindFragmentByTag(typeof(OrderCartFragment).Name);
                if (orderCartFragment != null) {
                    orderCartFragment.HideFullScreen();
                }

                var onlineOrderFragment = (OnlineOrderFragment)SupportFragmentManager.FindFragmentByTag(typeof(OnlineOrderFragment).Name);
                if (onlineOrderFragment != null) {
                    onlineOrderFragment.HideFullScreen();
                }

                var draftOrderFragment = (DraftOrderFragment)SupportFragmentManager.FindFragmentByTag(typeof(DraftOrderFragment).Name);
                if (draftOrderFragment != null) {
                    draftOrderFragment.HideFullScreen();
                }

                var offlineOrderFragment = (OfflineOrderFragment)SupportFragmentManager.FindFragmentByTag(typeof(OfflineOrderFragment).Name);
                if (offlineOrderFragment != null) {
                    offlineOrderFragment.HideFullScreen();
                }

                var volumnDetailFragment = (VolumnDetailFragment)SupportFragmentManager.FindFragmentByTag(typeof(VolumnDetailFragment).Name);
                if (volumnDetailFragment != null) {
                    volumnDetailFragment.HideFullScreen();
                }

                var jDetailFragment = (JewelleryDetailFragment)SupportFragmentManager.FindFragmentByTag(typeof(JewelleryDetailFragment).Name);
                if (jDetailFragment != null) {
                    jDetailFragment.HideFullScreen();
                }

                var parchuranOrderFragment = (ParchuranOrderFragment)SupportFragmentManager.FindFragmentByTag(typeof(ParchuranOrderFragment).Name);
                if (parchuranOrderFragment != null) {
                    parchuranOrderFragment.HideFullScreen();
                }

                var parOrderListFragment = (ParOrderListFragment)SupportFragmentManager.FindFragmentByTag(typeof(ParOrderListFragment).Name);
                if (parOrderListFragment != null) {
                    parOrderListFragment.HideFullScreen();
                }
            }
            else {
                if (fragmentName == "CatalogDetailFragment") {
                    // The catalog fragment reference kept in Utilities is cleared before leaving
                    // the catalog screen.
                    Utilities.catalogFragment = null;
                    base.OnBackPressed();
                }
                else if (fragmentName == "JewelleryDetailFragment") {
                    var jDetailFragment = (JewelleryDetailFragment)SupportFragmentManager.FindFragmentByTag(typeof(JewelleryDetailFragment).Name);

                    if (jDetailFragment != null) {
                        // Joins the comment and three quantity fields into one string and compares
                        // it with the value recorded by the fragment. For example, if the stored
                        // value is "" and the user types 2 into the first quantity, the joined
                        // value is "2" and the prompt appears. If nothing changed, back goes
                        // straight through.
                        string value = jDetailFragment.etComment.Text + jDetailFragment.etTypeQuantity.Text + jDetailFragment.etType1Quantity.Text + jDetailFragment.etType2Quantity.Text;
                        if (jDetailFragment.ControlIntialValue != value) {
                            AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.alertDialogTheme);
                            builder.SetTitle("Unsaved Data");
                            builder.SetMessage("You have some unsaved data, do you want to save?");
                            builder.SetPositiveButton("Yes", (s, e) => {
                                // Yes saves and then goes back. No goes back without saving.
                                // Dismissing the dialog in any other way keeps the screen open.
                                jDetailFragment.InsertUpdateItem();
                                base.OnBackPressed();
                            });
                            builder.SetNegativeButton("No", (s, e) => {
                                base.OnBackPressed();
                            });

                            AlertDialog dialog = builder.Create();
                            dialog.Show();

                            // Only lp.Width and lp.Height are passed on, so the dialog fills the
                            // screen width and wraps its content height. The same sizing is used
                            // for every dialog in this class.
                            WindowManagerLayoutParams lp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, Android.Views.WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                            lp.Gravity = GravityFlags.CenterVertical;
                            dialog.Window.SetLayout(lp.Width, lp.Height);
                        }
                        else {
                            base.OnBackPressed();
                        }
                    }
                    else {
                        base.OnBackPressed();
                    }
                }
                else if (fragmentName == "ExOdFragment") {
                    var exOdFragment = (ExOdFragment)SupportFragmentManager.FindFragmentByTag(typeof(ExOdFragment).Name);
                    // Unlike the jewellery screen, the ExOd prompt appears every time the fragment
                    // is found, with no check for changes.
                    if (exOdFragment != null) {

                        AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.alertDialogTheme);
                        builder.SetTitle("Unsaved Data");
                        builder.SetMessage("You have some unsaved data, do you want to save?");
                        builder.SetPositiveButton("Yes", (s, e) => {
                            // Goes back only when SaveData reports success. If it returns false,
                            // the dialog closes and the user stays on the screen.
                            if (exOdFragment.SaveData()) {
                                base.OnBackPressed();
                            }
                        });
                        builder.SetNegativeButton("No", (s, e) => {
                            base.OnBackPressed();
                        });

                        AlertDialog dialog = builder.Create();
                        dialog.Show();

                        WindowManagerLayoutParams lp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, Android.Views.WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                        lp.Gravity = GravityFlags.CenterVertical;
                        dialog.Window.SetLayout(lp.Width, lp.Height);
                    }
                    else {
                        base.OnBackPressed();
                    }
                } else {
                    base.OnBackPressed();
                }
            }
        }

        /// <summary>
        /// Hides the soft keyboard using the decor view's window token before the activity is torn
        /// down.
        /// </summary>
        protected override void OnDestroy() {
            var inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(Window.DecorView.WindowToken, 0);
            base.OnDestroy();
        }

        protected override void OnResume() {
            base.OnResume();
            // Applies the same reset as OnCreate each time the activity returns to the foreground,
            // so the flag reflects this activity after another screen has changed it.
            Utilities.IsMainActivity = false;
        }

        protected override void OnSaveInstanceState(Bundle bundle) {
            base.OnSaveInstanceState(bundle);
        }

        /// <summary>
        /// Each handled item acts on the hosted fragment, usually after a confirmation dialog, or
        /// starts another activity. The base implementation is still called for every item, and its
        /// result is returned.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem menuItem) {
            switch (menuItem.ItemId) {
                case Resource.Id.action_saves: {
                        var exOdFragment = (ExOdFragment)SupportFragmentManager.FindFragmentByTag(typeof(ExOdFragment).Name);
                        if (exOdFragment != null) {
                            // The boolean returned by SaveData is not checked here.
                            exOdFragment.SaveData();
                        }
                        break;
                    }
                case Resource.Id.action_drafts: {
                        string title = "Party Form Confirmation?";
                        // Use ForegroundColorSpan to set the text color to red
                        var colorSpan = new ForegroundColorSpan(Color.Red);
                        var spannableString = new SpannableStringBuilder(title);
                        // The red span covers the whole title, from 0 to title.Length.
                        // ExclusiveExclusive keeps the span from growing to text inserted at
                        // either edge.
                        spannableString.SetSpan(colorSpan, 0, title.Length, SpanTypes.ExclusiveExclusive);

                        var builder = new AlertDialog.Builder(this, Resource.Style.alertDialogTheme);
                        builder.SetTitle(spannableString);
                        builder.SetMessage("Please make sure you have completed party form detail, are you sure want to make DRAFT order?");
                        builder.SetPositiveButton("Yes", (s, e) => {
                            // The fragment is looked up again when the user answers, not when the
                            // dialog opens. SendOrder(true) sends a draft, while the place-order
                            // case passes false for a live order.
                            var exOdFragment = (ExOdFragment)SupportFragmentManager.FindFragmentByTag(typeof(ExOdFragment).Name);
                            if (exOdFragment != null) {
                                exOdFragment.SendOrder(true);
                            }
                        });
                        builder.SetNegativeButton("No", (s, e) => {
                        });

                        AlertDialog dialog = builder.Create();
                        dialog.Show();

                        WindowManagerLayoutParams lp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, Android.Views.WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                        lp.Gravity = GravityFlags.CenterVertical;
                        dialog.Window.SetLayout(lp.Width, lp.Height);
                        break;
                    }
                case Resource.Id.action_placeorder: {
                        string title = "Party Form Confirmation?";
                        // Use ForegroundColorSpan to set the text color to red
                        var colorSpan = new ForegroundColorSpan(Color.Red);
                        var spannableString = new SpannableStringBuilder(title);
                        spannableString.SetSpan(colorSpan, 0, title.Length, SpanTypes.ExclusiveExclusive);

                        var builder = new AlertDialog.Builder(this, Resource.Style.alertDialogTheme);
                        builder.SetTitle(spannableString);
                        builder.SetMessage("Please make sure you have completed party form detail, are you sure want to make LIVE order?");
                        builder.SetPositiveButton("Yes", (s, e) => {
                            var exOdFragment = (ExOdFragment)SupportFragmentManager.FindFragmentByTag(typeof(ExOdFragment).Name);
                            if (exOdFragment != null) {
                                exOdFragment.SendOrder(false);
                            }
                        });
                        builder.SetNegativeButton("No", (s, e) => {
                        });

                        AlertDialog dialog = builder.Create();
                        dialog.Show();

                        WindowManagerLayoutParams lp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, Android.Views.WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                        lp.Gravity = GravityFlags.CenterVertical;
                        dialog.Window.SetLayout(lp.Width, lp.Height);
                        break;
                    }
                case Resource.Id.action_home: {
                        // Starts MainActivity without any flags, so this activity stays on the
                        // back stack beneath it.
                        var intent = new Intent(this, typeof(MainActivity));
                        StartActivity(intent);
                        break;
                    }
                case Resource.Id.action_single: {
                        // The order list shortcuts each open a new instance of this activity on
                        // top of the current one. OnCreate in that instance overwrites the static
                        // fragmentName.
                        var intent = new Intent(this, typeof(BaseFragmentActivity));
                        intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "ParchuranOrderFragment");
                        StartActivity(intent);
                        break;
                    }
                case Resource.Id.action_sent: {
                        var intent = new Intent(this, typeof(BaseFragmentActivity));
                        intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "OnlineOrderFragment");
                        StartActivity(intent);
                        break;
                    }
                case Resource.Id.action_participant: {
                        var intent = new Intent(this, typeof(BaseFragmentActivity));
                        intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "ParOrderListFragment");
                        StartActivity(intent);
                        break;
                    }
                case Resource.Id.action_draft: {
                        var intent = new Intent(this, typeof(BaseFragmentActivity));
                        intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "DraftOrderFragment");
                        StartActivity(intent);
                        break;
                    }
                case Resource.Id.action_offline: {
                        var intent = new Intent(this, typeof(BaseFragmentActivity));
                        intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "OfflineOrderFragment");
                        StartActivity(intent);
                        break;
                    }
                case Resource.Id.action_refresh: {
                        // Refresh acts only on the online order screen, and reloads the list only
                        // after the user confirms.
                        if (fragmentName == "OnlineOrderFragment") {
                            var onlineOrderFragment = (OnlineOrderFragment)SupportFragmentManager.FindFragmentByTag(typeof(OnlineOrderFragment).Name);
                            if (onlineOrderFragment != null) {
                                AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.alertDialogTheme);
                                builder.SetTitle("Refresh Order");
                                builder.SetMessage("Are you sure want to refresh order data?");
                                builder.SetPositiveButton("Yes", (s, e) => {
                                    onlineOrderFragment.LoadOrderList();
                                });
                                builder.SetNegativeButton("No", (s, e) => {
                                });
                                AlertDialog dialog = builder.Create();
                                dialog.Show();
                                WindowManagerLayoutParams lp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, Android.Views.WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                                lp.Gravity = GravityFlags.CenterVertical;
                                dialog.Window.SetLayout(lp.Width, lp.Height);
                            }
                        }
                        break;
                    }
                case Resource.Id.action_notification: {
                        var bundle = new Bundle();
                        bundle.PutString("Type", "WebNews");
                        var intent = new Intent(this, typeof(BaseFragmentActivity));
                        intent.PutExtra("bundle", bundle);
                        intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "WebViewFragment");

                        StartActivity(intent);
                        break;
                    }
                case Resource.Id.action_delete: {
                        if (fragmentName == "OrderCartFragment") {
                            var orderCartFragment = (OrderCartFragment)SupportFragmentManager.FindFragmentByTag(typeof(OrderCartFragment).Name);
                            if (orderCartFragment != null) {
                                // Passes false when the cart has no keys and true otherwise.
                                if (Utilities.gCartItem.Keys.Count == 0) {
                                    orderCartFragment.clearOrderCart(false);
                                }
                                else {
                                    orderCartFragment.clearOrderCart(true);
                                }
                            }
                        }
                        else if (fragmentName == "ExOdFragment") {
                            var exOdFragment = (ExOdFragment)SupportFragmentManager.FindFragmentByTag(typeof(ExOdFragment).Name);
                            if (exOdFragment != null) {
                                string title = "Remove All Designs?";
                                var colorSpan = new ForegroundColorSpan(Color.Red);
                                var spannableString = new SpannableStringBuilder(title);
                                spannableString.SetSpan(colorSpan, 0, title.Length, SpanTypes.ExclusiveExclusive);

                                var builder = new AlertDialog.Builder(this, Resource.Style.alertDialogTheme);
                                builder.SetTitle(spannableString);
                                builder.SetMessage("Are you sure want to remove selection?");
                                // Offers three choices. "All" clears the whole order detail,
                                // "Products" clears only the products, and "Cancel" does nothing.
                                builder.SetPositiveButton("All", (s, e) => {
                                    exOdFragment.ClearAllDetail();
                                });
                                builder.SetNeutralButton("Cancel", (s, e) => {
                                });
                                builder.SetNegativeButton("Products", (s, e) => {
                                    exOdFragment.ClearProducts();
                                });

                                AlertDialog dialog = builder.Create();
                                dialog.Show();

                                WindowManagerLayoutParams lp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, Android.Views.WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                                lp.Gravity = GravityFlags.CenterVertical;
                                dialog.Window.SetLayout(lp.Width, lp.Height);
                            }
                        }
                        break;
                    }
                case Resource.Id.action_delete2: {
                        var addCustomerPrefsFragment = (AddCustomerPrefsFragment)SupportFragmentManager.FindFragmentByTag(typeof(AddCustomerPrefsFragment).Name);
                        if (addCustomerPrefsFragment != null) {
                            addCustomerPrefsFragment.ClearOrderDetail();
                        }
                        break;
                    }
                case Resource.Id.action_pin: {
                        // Acts only when a catalog, brand collection and category type are all
                        // selected, meaning each ID is above zero. It stores
                        // Utilities.CategoryLastPosition for that combination. A result of 0 is
                        // shown as "Position Unpinned", and any other value as "Position Pinned".
                        if (Utilities.SelectedCatalogID > 0 && Utilities.SelectedBrandCollectionID > 0 && Utilities.SelectedCategoryTypeID > 0) {
                            int result = MainApplication.dataService.UpdateLastScrollPosition(Utilities.SelectedCategoryTypeID, Utilities.SelectedCatalogID, Utilities.SelectedBrandCollectionID, Utilities.CategoryLastPosition);
                            if (result == 0)
                                Toast.MakeText(this, "Position Unpinned", ToastLength.Long).Show();
                            else
                                Toast.MakeText(this, "Position Pinned", ToastLength.Long).Show();
                        }
                        break;
                    }
                default: {
                        break;
                    }
            }
            return base.OnOptionsItemSelected(menuItem);
        }

        /// <summary>
        /// Forwards results from activities this one started. Any OK result refreshes the catalog
        /// screen. Image-cropper results pass the cropped image's Uri to whichever screen can take
        /// it.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok) {
                // This check does not look at requestCode, so an OK result from the image cropper
                // also refreshes the catalog screen.
                if (baseFragment is CatalogDetailFragment) {
                    ((baseFragment as CatalogDetailFragment)).FilterSortingEvent();
                }
            }

            if (requestCode == Xamarin.Android.ImageCropper.CropImage.CropImageActivityRequestCode) {
                // The cropper's result is read from the returned intent before resultCode is
                // checked, so on failure its Error can be shown in the toast.
                Xamarin.Android.ImageCropper.CropImage.ActivityResult result = Xamarin.Android.ImageCropper.CropImage.GetActivityResult(data);
                if (resultCode == Result.Ok) {
                    // The hosted fragment is checked first. Only when it accepts none of the four
                    // types is the cropped image given to a list adapter whose static reference
                    // image is set, checking ProductListAdapter before ParchuranOrderListAdapter.
                    if (baseFragment is JewelleryDetailFragment) {
                        ((baseFragment as JewelleryDetailFragment)).AddImage(result.Uri);
                    }
                    else if (baseFragment is ExOdFragment) {
                        ((baseFragment as ExOdFragment)).AddImage(result.Uri);
                    }
                    else if (baseFragment is OrderFormFragment) {
                        ((baseFragment as OrderFormFragment)).AddImage(result.Uri);
                    }
                    else if (baseFragment is AddCustomerPrefsFragment) {
                        ((baseFragment as AddCustomerPrefsFragment)).AddImage(result.Uri);
                    }
                    else if (ProductListAdapter.ivReferenceImage != null) {
                        ProductListAdapter.SetImage(result.Uri);
                    }
                    else if (ParchuranOrderListAdapter.ivReferenceImage != null) {
                        ParchuranOrderListAdapter.SetImage(result.Uri);
                    }
                }
                else if (result != null) {
                    // A non-OK result with no cropper result, for example when no data intent came
                    // back, shows nothing.
                    Toast.MakeText(this, "Cropping failed: " + result.Error, ToastLength.Long).Show();
                }
            }
        }

        /// <summary>
        /// Handles the toolbar navigation tap registered in OnCreate. Only the ExOd screen prompts
        /// to save. Every other screen finishes directly, without the unsaved-data check or
        /// image-zoom handling that OnBackPressed applies.
        /// </summary>
        public void OnClick(View v) {
            if (fragmentName == "ExOdFragment") {
                var exOdFragment = (ExOdFragment)SupportFragmentManager.FindFragmentByTag(typeof(ExOdFragment).Name);
                if (exOdFragment != null) {
                    AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.alertDialogTheme);
                    builder.SetTitle("Unsaved Data");
                    builder.SetMessage("You have some unsaved data, do you want to save?");
                    builder.SetPositiveButton("Yes", (s, e) => {
                        // Finishes only when SaveData succeeds; otherwise the dialog closes and
                        // the screen stays open.
                        if (exOdFragment.SaveData()) {
                            Finish();
                        }
                    });
                    builder.SetNegativeButton("No", (s, e) => {
                        Finish();
                    });

                    AlertDialog dialog = builder.Create();
                    dialog.Show();

                    WindowManagerLayoutParams lp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, Android.Views.WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                    lp.Gravity = GravityFlags.CenterVertical;
                    dialog.Window.SetLayout(lp.Width, lp.Height);
                }
                else {
                    Finish();
                }
            } else {
                Finish();
            }
        }

        /// <summary>
        /// Runs on every edit of the search text and applies it as a live filter. On the catalog
        /// screen the text becomes the global design number before the filter and sort are rerun.
        /// </summary>
        public bool OnQueryTextChange(string newText) {
            if (baseFragment is CatalogDetailFragment) {
                GlobalVariable.DesignNo = newText;
                ((baseFragment as CatalogDetailFragment)).FilterSortingEvent();
            }
            else if (baseFragment is OnlineOrderFragment) {
                // The online order list is filtered only when the text becomes empty, which clears
                // the filter. Any other text waits for submit.
                if (String.IsNullOrEmpty(newText)) {
                    ((baseFragment as OnlineOrderFragment)).FilterEvent(newText);
                }
            }
            else if (baseFragment is DraftOrderFragment) {
                ((baseFragment as DraftOrderFragment)).FilterEvent(newText);
            }
            else if (baseFragment is ParOrderListFragment) {
                ((baseFragment as ParOrderListFragment)).FilterEvent(newText);
            }
            else if (baseFragment is ParchuranOrderFragment) {
                ((baseFragment as ParchuranOrderFragment)).FilterEvent(newText);
            }
            else if (baseFragment is ExOdFragment) {
                ((baseFragment as ExOdFragment)).FilterEvent(newText);
            }
            // Returning false leaves the search view to apply its default handling of the change.
            return false;
        }

        /// <summary>
        /// Applies the submitted query to the hosted screen in the same way as a text change,
        /// including on the online order list.
        /// </summary>
        public bool OnQueryTextSubmit(string query) {
            if (baseFragment is CatalogDetailFragment) {
                GlobalVariable.DesignNo = query;
                ((baseFragment as CatalogDetailFragment)).FilterSortingEvent();
            }
            else if (baseFragment is OnlineOrderFragment) {
                ((baseFragment as OnlineOrderFragment)).FilterEvent(query);
            }
            else if (baseFragment is DraftOrderFragment) {
                ((baseFragment as DraftOrderFragment)).FilterEvent(query);
            }
            else if (baseFragment is ParOrderListFragment) {
                ((baseFragment as ParOrderListFragment)).FilterEvent(query);
            }
            else if (baseFragment is ParchuranOrderFragment) {
                ((baseFragment as ParchuranOrderFragment)).FilterEvent(query);
            }
            else if (baseFragment is ExOdFragment) {
                ((baseFragment as ExOdFragment)).FilterEvent(query);
            }
            // Returning true marks the submit as handled, so the search view does not launch its
            // own search intent.
            return true;
        }

    }
    #endregion
}
