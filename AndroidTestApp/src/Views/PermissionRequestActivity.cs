/*
 * Acts as the launcher activity that gathers seven runtime permissions before handing off to
 * SplashActivity. OnCreate shows the splash layout and, if every permission in Permissions is
 * already granted, redirects at once; otherwise it requests the whole array with request code 111.
 * OnRequestPermissionsResult redirects when all results are granted, and otherwise shows a
 * non-cancelable dialog whose Ok button asks again, so the user stays here until every permission
 * is granted. RedirectToMain finishes this activity after starting the next one.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidTestApp.SharedData;

namespace AndroidTestApp.Views
{
    [Activity(Theme = "@style/splashscreen", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, MainLauncher = true, WindowSoftInputMode = SoftInput.StateHidden, Label = "Solvito Design Collection")]
    public class PermissionRequestActivity : Activity
    {
        /// <summary>
        /// The order here matters: OnRequestPermissionsResult checks grantResults by index 0 to 6,
        /// which lines up with these seven entries because the array is requested as a whole.
        /// </summary>
        readonly string[] Permissions =
        {
            Manifest.Permission.ReadExternalStorage,
            Manifest.Permission.WriteExternalStorage,
            Manifest.Permission.CallPhone,
            Manifest.Permission.Camera,
            Manifest.Permission.GetAccounts,
            Manifest.Permission.ReadPhoneState,
            Manifest.Permission.AccessFineLocation
        };
        PackageInfo info;
        const int RequestStorageId = 111;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The Secure flag stops the window content from appearing in screenshots or on
            // non-secure displays; it is set before the layout is shown.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 11) Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            SetContentView(Resource.Layout.activity_splash);

            // Each permission is checked separately; if any one is missing, for example Camera
            // alone, the whole array is requested again, not just the missing one.
            if (CheckSelfPermission(Manifest.Permission.ReadExternalStorage) == Android.Content.PM.Permission.Granted &&
                CheckSelfPermission(Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted &&
                CheckSelfPermission(Manifest.Permission.CallPhone) == Android.Content.PM.Permission.Granted &&
                CheckSelfPermission(Manifest.Permission.Camera) == Android.Content.PM.Permission.Granted &&
                CheckSelfPermission(Manifest.Permission.GetAccounts) == Android.Content.PM.Permission.Granted &&
                CheckSelfPermission(Manifest.Permission.ReadPhoneState) == Android.Content.PM.Permission.Granted &&
                CheckSelfPermission(Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
            {
                RedirectToMain();
            }
            else
            {
                RequestPermissions(Permissions, RequestStorageId);
            }

        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            switch (requestCode)
            {
                case RequestStorageId:
                    {
                        // Expects grantResults to hold one entry per requested permission; an empty
                        // array, as when the request is interrupted, is treated as a denial.
                        if (grantResults.Length >= Permissions.Length &&
                            grantResults[0] == Android.Content.PM.Permission.Granted &&
                            grantResults[1] == Android.Content.PM.Permission.Granted &&
                            grantResults[2] == Android.Content.PM.Permission.Granted &&
                            grantResults[3] == Android.Content.PM.Permission.Granted &&
                            grantResults[4] == Android.Content.PM.Permission.Granted &&
                            grantResults[5] == Android.Content.PM.Permission.Granted &&
                            grantResults[6] == Android.Content.PM.Permission.Granted)
                        {
                            RedirectToMain();
                        }
                        else
                        {
                            // Example: granting all but Camera leaves grantResults[3] as Denied,
                            // so this dialog appears; SetCancelable(false) means the only way out
                            // is Ok, which repeats the same request and so comes back to this
                            // method.
                            AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.AlertDialogStyle);
                            builder.SetTitle("Grant Permission");
                            builder.SetMessage("Please grant permissions for uninterrupted application service! Kindly don't check \"Don't ask again\"");
                            builder.SetCancelable(false);
                            builder.SetPositiveButton("Ok", delegate
                            {
                                RequestPermissions(Permissions, RequestStorageId);
                            });
                            AlertDialog dialog = builder.Create();
                            dialog.Show();

                            // Only the width (match parent) and height (wrap content) of these
                            // params are passed to the dialog window, making it span the screen
                            // width.
                            WindowManagerLayoutParams wmlp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                            wmlp.Gravity = GravityFlags.CenterVertical;
                            dialog.Window.SetLayout(wmlp.Width, wmlp.Height);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // A request code of 100 leads to the same redirect whatever resultCode is.
            if (requestCode == 100)
            {
                RedirectToMain();
            }
        }
        void RedirectToMain()
        {
            // Finish removes this activity from the back stack, so pressing back in the next
            // screen does not return to the permission flow.
            Intent intent = new Intent(this, typeof(SplashActivity));
            StartActivity(intent);
            Finish();
        }
    }
}
