/*
 * Shows the splash layout, then signs the stored account in again on a background task and picks
 * the next screen from the result. LoginCall reads and writes the shared preferences, the local
 * user table through MainApplication.dataService, and static state in GlobalVariable and
 * Utilities. With no registered flag it goes straight to LoginActivity. Otherwise it may call the
 * server, then checks the locally saved AppUser and opens MainActivity, or BaseFragmentActivity
 * for an incomplete profile. Failures end in a dialog whose button leads to LoginActivity or the
 * store. OnCreate must look up the views before the first LoginCall, because that call writes
 * loading.Text from the task.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.Utils;
using Com.Nostra13.Universalimageloader.Utils;
using Java.IO;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using static Android.Widget.ImageView;

namespace AndroidTestApp.Views
{
    /// <summary>
    /// Not the launcher; reached only after PermissionRequestActivity has confirmed all
    /// permissions.
    /// </summary>
    [Activity(Theme = "@style/splashscreen", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, WindowSoftInputMode = SoftInput.StateHidden, Label = "Solvito Design Collection")]
    public class SplashActivity : Activity
    {
        /// <summary>
        /// Assigned from the layout in OnCreate; loading is written from LoginCall's background
        /// task through RunOnUiThread.
        /// </summary>
        TextView retry;
        TextView loading;
        TextView version;
        /// <summary>
        /// Counts Retry taps; login is re-attempted only from the sixth tap onward.
        /// </summary>
        int count = 0;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // On SDK levels below 11 the secure flag is not set, so the window content can still
            // be captured there.
            if ((int)Build.VERSION.SdkInt >= 11) Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            SetContentView(Resource.Layout.activity_splash);

            version = FindViewById<TextView>(Resource.Id.version);
            retry = FindViewById<TextView>(Resource.Id.btnRetry);
            loading = FindViewById<TextView>(Resource.Id.splashLoading);

            // A "Notification" extra marks that the app was opened from a notification, so later
            // screens can route accordingly.
            if (Intent.Extras != null)
            {
                // Only the presence of the key is checked, not its value; when the extra is absent
                // the static flag is not reset and keeps whatever value it already had.
                if (Intent.Extras.KeySet().Contains("Notification"))
                {
                    Utilities.IsRedirectNotification = true;
                }
            }
            // Set on every creation of this screen, before the sign-in outcome is known.
            Utilities.IsAppOpened = true;
            string VersionName = "";
            // Stays -1 and VersionName stays empty if the package lookup fails, so the footer then
            // shows an empty version.
            int VersionCode = -1;

            try
            {
                // Flags value 0 asks for basic package info only, which is enough for the version
                // name and code.
                PackageInfo pInfo = PackageManager.GetPackageInfo(PackageName, 0);
                VersionName = pInfo.VersionName;
                VersionCode = pInfo.VersionCode;
            }
            catch (PackageManager.NameNotFoundException e)
            { }

            // StorageUtils comes from Universal Image Loader and returns that library's cache
            // directory for this context.
            File cachedDir = StorageUtils.GetCacheDirectory(ApplicationContext);
            string[] children = cachedDir.List();

            for (int i = 0; i < children.Length; i++)
            {
                // List returns bare file names, so each name is joined back onto cachedDir before
                // it can be deleted.
                File tempW = new File(cachedDir, children[i]);
                // Only cached files whose names end in "$" are removed here; the blocked-user path
                // below clears the whole cache directory.
                if (tempW.Name.EndsWith("$"))
                    tempW.Delete();
            }

            // For example, a VersionName of 1.2 gives a footer ending in "(Version: 1.2)"; on a
            // failed lookup the parentheses hold nothing.
            version.Text = "© 2018 parthornaments. All Rights Reserved. \n(Version: " + VersionName + ")";

            // Trace: taps one to five raise count from 0 to 5 and do nothing else; the sixth tap
            // sees 5 > 4 and retries. count is never reset, so every later tap also retries.
            retry.Click += delegate
            {
                // After more than four taps the stored location is reset to "0,0" before retrying,
                // so a stale location cannot keep blocking login.
                if (count > 4)
                {
                    // commanRequest is shared static state; the reset value is persisted under
                    // prefLocation so the stored location matches the in-memory one.
                    GlobalVariable.commanRequest.LastLocation = "0,0";
                    ISharedPreferencesEditor editor = MainApplication.sharedPreferences.Edit();
                    editor.PutString(GlobalVariable.prefLocation, GlobalVariable.commanRequest.LastLocation);
                    // Commit writes synchronously, so the preference is saved before LoginCall
                    // starts its task.
                    editor.Commit();
                    LoginCall();
                }
                else count++;
            };

            // Runs once per creation; the attribute's ConfigurationChanges keeps rotation from
            // recreating the activity, so turning the device does not start a second sign-in.
            LoginCall();
        }

        /// <summary>
        /// Runs the whole sign-in off the UI thread; every view or dialog change inside must go
        /// through RunOnUiThread.
        /// </summary>
        void LoginCall()
        {
            // Exceptions thrown inside the task are caught by the outer catch below; nothing
            // awaits this Task, so it cannot report errors any other way.
            Task.Run(async () =>
            {
                try
                {
                    Intent intent;
                    // The two posts run in order on the UI thread, but they can run after later
                    // worker steps, because the worker does not wait for them.
                    RunOnUiThread(async () =>
                    {
                        loading.Text = "Loading application data! Please wait..";
                    });
                    RunOnUiThread(async () =>
                    {
                        ShowLoader();
                    });
                    // This editor is committed only in the two success branches; in every failure
                    // branch its pending puts are never written.
                    ISharedPreferencesEditor editor = MainApplication.sharedPreferences.Edit();
                    // Default target is BaseFragmentActivity, used when the profile is incomplete;
                    // it is replaced by MainActivity when every profile field is filled.
                    intent = new Intent(this, typeof(BaseFragmentActivity));
                    // Without the registered flag there is no saved account, so the user goes
                    // straight to the login screen.
                    if (MainApplication.sharedPreferences.Contains(GlobalVariable.prefIsRegistered))
                    {
                        bool failed = false;
                        string UpdateMsg = string.Empty;
                        string message = string.Empty;
                        // With no connection the server call is skipped, failed stays false, and
                        // the user continues with the last locally saved AppUser.
                        if (Utilities.IsInternetConnection(this))
                        {
                            // Missing stored password defaults to an empty string before
                            // decryption; the decrypted value is encrypted again and saved on
                            // success.
                            string Password = Utilities.DecryptPassword(this, MainApplication.sharedPreferences.GetString(GlobalVariable.prefPassword, ""));
                            try
                            {
                                // Refreshes the Utilities copies of the version fields used in the
                                // request; if the lookup fails they keep their previous values.
                                PackageInfo info = PackageManager.GetPackageInfo(PackageName, 0);
                                Utilities.VersionName = info.VersionName;
                                Utilities.VersionCode = info.VersionCode;
                            }
                            catch (PackageManager.NameNotFoundException e)
                            { }

                            // A screen diagonal of six inches or more counts as a tablet, so
                            // IsMobileDevice is false for such devices.
                            Utilities.IsMobileDevice = !IsTablet();
                            // Only these three properties are set; the others keep their default
                            // values.
                            AppLoginRequest emailSendRequest = new AppLoginRequest
                            {
                                Password = Password,
                                IsMobileDevice = Utilities.IsMobileDevice,
                                Version = Utilities.VersionName
                            };

                            // Awaited on the worker thread, so the UI stays responsive while the
                            // request is in flight.
                            AppLoginResponse response = await GlobalVariable.ServiceCalls<AppLoginResponse>(AppMethods.AppLogin, emailSendRequest);
                            // The null check comes first; because || short-circuits,
                            // response.IsSuccess is never read on a null response.
                            if (response == null || !response.IsSuccess || response.result == null)
                            {
                                // A null response is reported as bad credentials; otherwise the
                                // server's own message is shown.
                                message = response == null ? "Invalid username or password" : response.Message;
                                // A server message about the Android app version turns the failure
                                // into an update prompt instead of the generic error.
                                if (response?.Message?.Contains("Your Android App version is") == true)
                                {
                                    UpdateMsg = response.Message;
                                }
                                failed = true;
                            }
                            else if (response.Message == "Invalid Username.")
                            {
                                // Exact string match; message stays empty here, so the later
                                // failure dialog shows a title with an empty message. The next
                                // branch behaves the same way for its own text.
                                failed = true;
                            }
                            else if (response.Message == "Invalid Temp. Password.")
                            {
                                failed = true;
                            }
                            else
                            {
                                // A blocked user loses the registered flag, both sync dates, every
                                // local table and the whole image cache, forcing a fresh login and
                                // full resync.
                                if (response.result.IsBlock)
                                {
                                    // Only the loading text carries the reason; message is not
                                    // set, so the failure dialog that follows has an empty body.
                                    RunOnUiThread(() => loading.Text = "User is blocked, please contact to administrator.");
                                    ISharedPreferencesEditor editor1 = MainApplication.sharedPreferences.Edit();
                                    editor1.Remove(GlobalVariable.prefIsRegistered);
                                    editor1.Remove(GlobalVariable.prefSyncDate);
                                    editor1.Remove(GlobalVariable.prefSyncDateAppUser);
                                    editor1.Commit();
                                    // The Personal special folder plus this file name gives the
                                    // database path passed to TruncateTables.
                                    string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "samplecatalog.db3");
                                    MainApplication.dataService.TruncateTables(dbPath);
                                    File cachedDir = StorageUtils.GetCacheDirectory(ApplicationContext);
                                    string[] children = cachedDir.List();

                                    for (int i = 0; i < children.Length; i++)
                                    {
                                        File tempW = new File(cachedDir, children[i]);
                                        // Unlike the startup cleanup in OnCreate, every cache
                                        // entry is deleted here regardless of its name.
                                        tempW.Delete();
                                    }
                                    failed = true;
                                }
                                else if (!response.result.IsActive)
                                {
                                    // An inactive user only loses the registered flag; sync dates,
                                    // local tables and the cache are kept, unlike the blocked
                                    // case.
                                    RunOnUiThread(() => loading.Text = "User is in-active temporary, please contact administrator.");
                                    ISharedPreferencesEditor editor1 = MainApplication.sharedPreferences.Edit();
                                    editor1.Remove(GlobalVariable.prefIsRegistered);
                                    editor1.Commit();
                                    failed = true;
                                }
                                else if (response.result.IsAndroidSessionTimeout)
                                {
                                    // The session counter is read but never incremented in this
                                    // code; once it reaches the server's AndroidSessionTimeout,
                                    // the temporary session ends.
                                    int counter = MainApplication.sharedPreferences.GetInt(GlobalVariable.prefTemporarySessionCounter, 0);

                                    // Trace: stored counter 3 with a server timeout of 3 ends the
                                    // session, while 2 continues. With no stored counter the
                                    // default is 0, so a timeout of 0 ends the session at once.
                                    if (counter >= response.result.AndroidSessionTimeout)
                                    {
                                        // The dialog is queued on the UI thread, while the
                                        // registered flag below is removed at once on this worker
                                        // thread.
                                        RunOnUiThread(async () =>
                                        {
                                            AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.AlertDialogStyle);
                                            builder.SetTitle("Session Timeout");
                                            builder.SetCancelable(false);
                                            builder.SetMessage("Temporary session timeout, please contact administrator");
                                            builder.SetPositiveButton("OK", delegate
                                            {
                                                // Because failed is also set, the failure branch
                                                // later queues its own dialog; both are shown, and
                                                // either OK opens LoginActivity.
                                                Intent intent1 = new Intent(this, typeof(LoginActivity));
                                                StartActivity(intent1);
                                                Finish();
                                            });
                                            AlertDialog dialog = builder.Create();
                                            dialog.Show();

                                            WindowManagerLayoutParams wmlp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                                            wmlp.Gravity = GravityFlags.CenterVertical;
                                            dialog.Window.SetLayout(wmlp.Width, wmlp.Height);
                                        });
                                        ISharedPreferencesEditor editor1 = MainApplication.sharedPreferences.Edit();
                                        editor1.Remove(GlobalVariable.prefIsRegistered);
                                        editor1.Commit();
                                        failed = true;
                                    }
                                    else
                                    {
                                        // Same preference writes as the normal path below; both
                                        // must stay in sync when fields are added.
                                        editor.PutInt(GlobalVariable.prefTemporarySession, response.result.AndroidSessionTimeout);
                                        editor.PutBoolean(GlobalVariable.prefIsTemporarySession, response.result.IsAndroidSessionTimeout);
                                        editor.PutString(GlobalVariable.prefSessionID, response.result.SessionID);
                                        editor.PutString(GlobalVariable.prefAppUsername, response.result.AppUsername);
                                        editor.PutInt(GlobalVariable.prefUserID, response.result.UserID);
                                        editor.PutBoolean(GlobalVariable.prefCanSS, response.result.CanSS);
                                        // The decrypted password is encrypted again before being
                                        // stored, so the preference always holds the encrypted
                                        // form.
                                        editor.PutString(GlobalVariable.prefPassword, Utilities.EncryptPassword(this, Password));
                                        editor.PutBoolean(GlobalVariable.prefIsRegistered, true);
                                        editor.Commit();
                                        // The saved row is what GetAppUser reads back by UserID in
                                        // the checks below.
                                        MainApplication.dataService.SaveAppUser(response.result);
                                    }
                                }
                                else
                                {
                                    // In this branch IsAndroidSessionTimeout is false, so the
                                    // stored temporary-session flag is cleared to false.
                                    editor.PutInt(GlobalVariable.prefTemporarySession, response.result.AndroidSessionTimeout);
                                    editor.PutBoolean(GlobalVariable.prefIsTemporarySession, response.result.IsAndroidSessionTimeout);
                                    editor.PutString(GlobalVariable.prefSessionID, response.result.SessionID);
                                    editor.PutString(GlobalVariable.prefAppUsername, response.result.AppUsername);
                                    editor.PutInt(GlobalVariable.prefUserID, response.result.UserID);
                                    editor.PutString(GlobalVariable.prefPassword, Utilities.EncryptPassword(this, Password));
                                    editor.PutBoolean(GlobalVariable.prefCanSS, response.result.CanSS);
                                    editor.PutBoolean(GlobalVariable.prefIsRegistered, true);
                                    editor.Commit();
                                    MainApplication.dataService.SaveAppUser(response.result);
                                }
                            }
                        }
                        // The following checks read only local storage, so they also cover the
                        // offline path.
                        if (!failed)
                        {
                            // Defaults to -1 when missing; only a positive ID is accepted, so 0
                            // and -1 both take the error dialog.
                            int UserID = MainApplication.sharedPreferences.GetInt(GlobalVariable.prefUserID, -1);
                            if (UserID > 0)
                            {
                                // FirstOrDefault yields null when no row matches, which the next
                                // check turns into the storage error dialog.
                                AppUser appUser = MainApplication.dataService.GetAppUser(UserID).FirstOrDefault();
                                if (appUser != null)
                                {
                                    // Copies the session and user details into static state read
                                    // by later requests and screens.
                                    GlobalVariable.commanRequest.UserID = appUser.UserID;
                                    GlobalVariable.commanRequest.SessionID = appUser.SessionID;
                                    Utilities.CustomerID = appUser.CustomerID;
                                    Utilities.CanSS = appUser.CanSS;
                                    Utilities.IsAndroidSessionTimeout = appUser.IsAndroidSessionTimeout;
                                    // Any empty contact field, or a CityID or StateID of 0, sends
                                    // the user to the profile form instead of the main screen.
                                    if (string.IsNullOrEmpty(appUser.CustomerName) || string.IsNullOrEmpty(appUser.JewellersName) || string.IsNullOrEmpty(appUser.MobileNo1) || string.IsNullOrEmpty(appUser.OfficeNo1) || string.IsNullOrEmpty(appUser.Address) || appUser.CityID == 0 || appUser.StateID == 0)
                                    {
                                        // The extra tells BaseFragmentActivity to open
                                        // SubmitFormFragment first.
                                        intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", nameof(SubmitFormFragment));
                                    }
                                    else
                                    {
                                        // A fresh intent replaces the default, so no signup extra
                                        // reaches MainActivity.
                                        intent = new Intent(this, typeof(MainActivity));
                                    }
                                    HideLoader();
                                    // Called from the background task, not through RunOnUiThread.
                                    StartActivity(intent);
                                    // Finishing removes the splash from the back stack, so Back
                                    // from the next screen does not return here.
                                    Finish();
                                }
                                else
                                {
                                    // The builder below does not call SetCancelable(false), so
                                    // unlike the generic failure dialog this one can be dismissed
                                    // with Back, leaving the user on the splash screen.
                                    message = "Error while adding data to local storage";
                                    RunOnUiThread(() =>
                                    {
                                        AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.AlertDialogStyle);
                                        builder.SetTitle("Filure reason");
                                        builder.SetMessage(message);
                                        builder.SetPositiveButton("OK", delegate
                                        {
                                            // Reassigns the captured intent variable; its earlier
                                            // target is no longer needed once this button is
                                            // pressed.
                                            intent = new Intent(this, typeof(LoginActivity));
                                            StartActivity(intent);
                                            this.Finish();
                                        });
                                        AlertDialog dialog = builder.Create();
                                        dialog.Show();
                                        WindowManagerLayoutParams wmlp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                                        wmlp.Gravity = GravityFlags.CenterVertical;
                                        dialog.Window.SetLayout(wmlp.Width, wmlp.Height);
                                    });
                                }
                            }
                            else
                            {
                                // Reached when the stored UserID is 0 or less, which includes a
                                // missing preference.
                                message = "User ID not found in preference";
                                RunOnUiThread(() =>
                                {
                                    AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.AlertDialogStyle);
                                    builder.SetTitle("Filure reason");
                                    builder.SetMessage(message);
                                    builder.SetPositiveButton("OK", delegate
                                    {
                                        intent = new Intent(this, typeof(LoginActivity));
                                        StartActivity(intent);
                                        this.Finish();
                                    });
                                    AlertDialog dialog = builder.Create();
                                    dialog.Show();
                                    WindowManagerLayoutParams wmlp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                                    wmlp.Gravity = GravityFlags.CenterVertical;
                                    dialog.Window.SetLayout(wmlp.Width, wmlp.Height);
                                });
                            }
                        }
                        else
                        {
                            // UpdateMsg is set only when a failed server response mentions the
                            // Android app version, so a version prompt takes the place of the
                            // generic dialog.
                            if (!string.IsNullOrEmpty(UpdateMsg))
                            {
                                RunOnUiThread(() =>
                                {
                                    AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.AlertDialogStyle);
                                    builder.SetTitle("App Update");
                                    builder.SetMessage(UpdateMsg);
                                    builder.SetCancelable(false);
                                    builder.SetPositiveButton("Update", delegate
                                    {
                                        // Same package as this activity's PackageName, read
                                        // through the application context.
                                        string packageName = Application.Context.PackageName;
                                        try
                                        {
                                            // Tries the Play Store app first and falls back to the
                                            // web listing if no activity handles the market URI.
                                            Intent intent1 = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + packageName));
                                            // NewTask is required because the intent is started
                                            // from the application context rather than from an
                                            // activity.
                                            intent1.AddFlags(ActivityFlags.NewTask);
                                            Application.Context.StartActivity(intent1);
                                            // The splash screen closes only when the market intent
                                            // starts; the web fallback leaves it open.
                                            this.Finish();
                                        }
                                        catch (ActivityNotFoundException e1)
                                        {
                                            // The web URL is opened in whatever app handles http
                                            // links, such as a browser.
                                            Intent intent1 = new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=" + packageName));
                                            intent1.AddFlags(ActivityFlags.NewTask);
                                            Application.Context.StartActivity(intent1);
                                        }
                                    });
                                    AlertDialog dialog = builder.Create();
                                    dialog.Show();
                                    WindowManagerLayoutParams wmlp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                                    wmlp.Gravity = GravityFlags.CenterVertical;
                                    dialog.Window.SetLayout(wmlp.Width, wmlp.Height);
                                });
                            }
                            else
                            {
                                // message holds either the server's text, the null-response text,
                                // or an empty string for the exact-match and blocked cases.
                                RunOnUiThread(() =>
                                {
                                    AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.AlertDialogStyle);
                                    builder.SetTitle("Filure reason");
                                    builder.SetMessage(message);
                                    builder.SetCancelable(false);
                                    builder.SetPositiveButton("OK", delegate
                                    {
                                        intent = new Intent(this, typeof(LoginActivity));
                                        StartActivity(intent);
                                        this.Finish();
                                    });
                                    AlertDialog dialog = builder.Create();
                                    dialog.Show();
                                    WindowManagerLayoutParams wmlp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                                    wmlp.Gravity = GravityFlags.CenterVertical;
                                    dialog.Window.SetLayout(wmlp.Width, wmlp.Height);
                                });
                            }
                        }
                    }
                    else
                    {
                        intent = new Intent(this, typeof(LoginActivity));
                        StartActivity(intent);
                        Finish();
                    }
                }
                catch (Exception ex)
                {
                    // Reports the exception to App Center; no dialog or navigation follows, so the
                    // user stays on the splash screen with Retry as the only way forward.
                    Crashes.TrackError(ex);
                    RunOnUiThread(async () =>
                    {
                        HideLoader();
                    });
                }
            });
        }
        /**
      * Method to verify device is tablet or not
      */
        public bool IsTablet()
        {
            try
            {
                // Pixels divided by dots per inch give inches; the float Xdpi and Ydpi make this
                // floating-point division, not integer division.
                DisplayMetrics metrics = Resources.DisplayMetrics;
                float widthInches = metrics.WidthPixels / metrics.Xdpi;
                float heightInches = metrics.HeightPixels / metrics.Ydpi;
                // Trace: 1080 x 1920 pixels at 420 dpi gives 2.57 by 4.57 inches and a diagonal
                // near 5.24, so a phone. 1600 x 2560 at 320 dpi gives 5 by 8 inches and about
                // 9.43, so a tablet.
                double diagonal = System.Math.Sqrt(System.Math.Pow(widthInches, 2) + System.Math.Pow(heightInches, 2));
                return diagonal >= 6;
            }
            catch (Exception ex)
            {
                // Logged under a fixed tag; the exception is not sent to App Center here, unlike
                // failures inside LoginCall.
                Log.Error("ErrorTitle", "Failed to compute screen size", ex);
                // Falls back to reporting a phone if display metrics cannot be read.
                return false;
            }
        }

        /// <summary>
        /// Both loader methods are empty, so ShowLoader and HideLoader have no visible effect on
        /// this screen.
        /// </summary>
        void ShowLoader()
        {
        }

        /// <summary>
        /// Called from the worker thread after a successful sign-in and from the UI thread in the
        /// catch block.
        /// </summary>
        void HideLoader()
        {
        }
    }
}
