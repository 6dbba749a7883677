/*
 * Runs the change-password screen. OnViewCreated binds the three input layouts and registers the
 * fragment as the button's click listener, so the fields are set before any click reaches OnClick.
 * A click validates the fields, checks connectivity, and shows the shared loader. It then awaits
 * the service call and hides the loader before reporting the outcome in a toast. On success it
 * also ends the hosting activity.
 */
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using System;
using System.Text.RegularExpressions;

namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// Changes the account password on the server with the old and the new password. The new one
    /// is also kept as the saved password, which the start-up log-in uses.
    /// </summary>
    public class ChangePasswordFragment : SettingFragment, View.IOnClickListener
    {
        #region Variable
        /// <summary>
        /// Null until OnViewCreated assigns them.
        /// </summary>
        private TextInputLayout tilOldPWD, tilNewPWD, tilConfirmNewPWD;
        #endregion

        #region Override Method
        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setToolbarTitle("Change Password");
        }

        public override void OnResume()
        {
            base.OnResume();
            // Set again on each resume, so coming back to this screen restores the static name
            // before the menu is rebuilt.
            BaseFragmentActivity.fragmentName = "ChangePasswordFragment";
            Activity.InvalidateOptionsMenu();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            return inflater.Inflate(Resource.Layout.fragment_change_password, container, false);
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            tilOldPWD = view.FindViewById<TextInputLayout>(Resource.Id.tilOldPWD);
            tilNewPWD = view.FindViewById<TextInputLayout>(Resource.Id.tilNewPWD);
            tilConfirmNewPWD = view.FindViewById<TextInputLayout>(Resource.Id.tilConfirmNewPWD);
            view.FindViewById(Resource.Id.buttonChangePWD).SetOnClickListener(this);
        }
        #endregion

        #region function
        /// <summary>
        /// Fields are checked in order and checking stops at the first failure. The new password
        /// follows the log-in rule of at least six characters.
        /// </summary>
        private bool ValidateData()
        {
            // The lookahead needs one non-space character anywhere: "   " fails and " a" passes.
            if (!Validate(tilOldPWD, "^(?=\\s*\\S).*$", Resources.GetString(Resource.String.err_old_password)))
                return false;
            // Counts any characters except a newline: "abc12" (5) fails, "abc123" passes.
            if (!Validate(tilNewPWD, "^.{6,}$", Resources.GetString(Resource.String.err_password)))
                return false;
            // Exact, case-sensitive comparison. Because checking stops early, errors from an
            // earlier tap on later fields stay shown until those fields are checked again.
            if (tilNewPWD.EditText.Text != tilConfirmNewPWD.EditText.Text)
            {
                tilConfirmNewPWD.Error = Resources.GetString(Resource.String.err_password_not_match);
                return false;
            }
            tilConfirmNewPWD.ErrorEnabled = false;
            return true;
        }

        private static bool Validate(TextInputLayout textInputLayout, string pattern, string errorMsg)
        {
            // The ^ and $ anchors make the pattern test the whole text rather than a substring.
            if (new Regex(pattern).IsMatch(textInputLayout.EditText.Text.ToString()))
            {
                textInputLayout.ErrorEnabled = false;
                return true;
            }
            textInputLayout.Error = errorMsg;
            return false;
        }

        /// <summary>
        /// This is async void because it is a click callback, so every exception is caught here.
        /// </summary>
        public async void OnClick(View v)
        {
            if (v.Id != Resource.Id.buttonChangePWD)
                return;
            try
            {
                if (!ValidateData())
                    return;
                // Checked before ShowLoader, so no dialog appears when offline.
                if (!Utilities.IsInternetConnection(Context))
                {
                    Toast.MakeText(Context, "No internet connection.", ToastLength.Long).Show();
                    return;
                }
                ShowLoader();
                // Captures the field text at this moment, and the success branch saves the same
                // value.
                var request = new ChangePasswordRequest()
                {
                    OldPassword = tilOldPWD.EditText.Text,
                    NewPassword = tilNewPWD.EditText.Text
                };
                var response = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.AppChangePassword, request);
                // Hidden before branching, so the loader is dismissed on every outcome that
                // returns normally.
                HideLoader();
                if (response != null && response.IsSuccess)
                {
                    // The saved password is what SplashActivity logs in with on the next start,
                    // so it has to follow the change.
                    ISharedPreferencesEditor editor = MainApplication.sharedPreferences.Edit();
                    editor.PutString(GlobalVariable.prefPassword, Utilities.EncryptPassword(Context, request.NewPassword));
                    // Commit writes synchronously, so the new password is stored before the
                    // activity finishes.
                    editor.Commit();
                    Toast.MakeText(Context, "Password changed successfully.", ToastLength.Long).Show();
                    // Closes the whole hosting activity, not just this fragment.
                    Activity.Finish();
                }
                else if (response != null && !string.IsNullOrEmpty(response.Message))
                {
                    // A failed response that carries a server message shows that message; a null
                    // response or an empty message falls to the generic text.
                    Toast.MakeText(Context, "Something went wrong! " + response.Message, ToastLength.Long).Show();
                }
                else
                {
                    Toast.MakeText(Context, "Something went wrong, Please try again after sometime!", ToastLength.Long).Show();
                }
            }
            catch (Exception ex)
            {
                // An exception thrown after ShowLoader would otherwise leave the non-cancellable
                // dialog on screen. Only the crash report is made, and the user gets no toast.
                HideLoader();
                Crashes.TrackError(ex);
            }
        }
        #endregion
    }
}
