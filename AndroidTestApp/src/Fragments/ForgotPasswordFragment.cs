/*
 * Runs a forgot-password screen whose view holds one email field and a reset button. Leaving the
 * field or tapping reset checks the text against an email pattern. A valid reset shows a blocking
 * spinner and sends the trimmed email through GlobalVariable.ServiceCalls. On success it copies
 * the returned user name and id into the shared GlobalVariable.commanRequest, then opens the OTP
 * step in a new activity. The spinner dialog is created once and reused, and HideLoader dismisses
 * it after each finished request, in the catch block and on destroy.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.Views;
using System;
using System.Text.RegularExpressions;

namespace AndroidTestApp.Fragments
{
    public class ForgotPasswordFragment : SettingFragment, View.IOnClickListener, View.IOnFocusChangeListener
    {
        #region Variable
        /// <summary>
        /// Set in OnViewCreated; every other method reads the email text through it, so they only
        /// work after the view exists.
        /// </summary>
        private TextInputLayout tilForgotPWDEmail;
        private string email;
        /// <summary>
        /// Created lazily on the first valid reset and kept for later taps; Dismiss hides it but
        /// does not clear this field.
        /// </summary>
        private ProgressDialog progress;
        #endregion

        #region Override Method
        public override void OnDestroy()
        {
            // Dismisses a spinner that is still showing before the fragment goes away, for example
            // when it is destroyed while the request is still awaited.
            HideLoader();
            base.OnDestroy();
        }

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setToolbarTitle("Forgot Password");
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.ForgotPasswordFragment, container, false);
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            tilForgotPWDEmail = view.FindViewById<TextInputLayout>(Resource.Id.tilForgotPWDEmail);
            view.FindViewById(Resource.Id.btnReset).SetOnClickListener(this);
            // Validation on blur is hooked up here through the FocusChange event, not through the
            // OnFocusChange listener method below.
            tilForgotPWDEmail.EditText.FocusChange += EditText_FocusChange;
        }
        #endregion

        #region function
        /// <summary>
        /// async void, so nothing outside can observe a failure; every exception, including one
        /// from the awaited service call, is caught below, reported to Crashes and the spinner
        /// hidden.
        /// </summary>
        public async void OnClick(View v)
        {
            var id = v.Id;
            if (id == Resource.Id.btnReset)
            {
                try
                {
                    // An invalid email only shows the field error; no dialog is shown and no
                    // request is made.
                    if (ValidateData())
                    {
                        // Non-cancelable so the user cannot close it and tap reset again while the
                        // request is pending; an existing but hidden dialog is simply shown again.
                        if (progress == null)
                        {
                            progress = new ProgressDialog(Activity);
                            progress.SetMessage(GetString(Resource.String.please_wait));
                            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                            progress.Indeterminate = true;
                            progress.SetCancelable(false);
                            progress.Show();
                        }
                        else if (!progress.IsShowing)
                        {
                            progress.Show();
                        }
                        email = tilForgotPWDEmail.EditText.Text.ToString().Trim();
                        var request = new ForgotPasswordRequest()
                        {
                            Email = email
                        };
                        var response = await GlobalVariable.ServiceCalls<ForgotPasswordResponse>(AppMethods.AppForgotPassword, request);

                        if (response != null)
                        {
                            if (response.IsSuccess)
                            {
                                // These must be written before MoveToOTP, which reads UserID back
                                // from the same shared object to pass to the next screen.
                                GlobalVariable.commanRequest.AppUsername = response.Result.AppUsername;
                                GlobalVariable.commanRequest.UserID = response.Result.UserID;
                                MoveToOTP(email);
                            }
                            else
                            {
                                Toast.MakeText(Context, response.Message, ToastLength.Long).Show();
                            }
                        }
                        else
                        {
                            Toast.MakeText(Context, "Something went wrong!", ToastLength.Long).Show();
                        }
                        // Also runs after MoveToOTP has already finished the activity, so the
                        // dialog is dismissed on that path too.
                        HideLoader();
                    }
                }
                catch (Exception ex)
                {
                    HideLoader();
                    Crashes.TrackError(ex);
                }
            }
        }
        /// <summary>
        /// validate data
        /// </summary>
        /// <returns>True if valid</returns>
        private bool ValidateData()
        {
            var pattern = new Regex(@"[a-zA-Z0-9_\.\+-]+@[a-zA-Z0-9-]+\.[a-zA-Z0-9-\.]+");
            if (pattern.IsMatch(tilForgotPWDEmail.EditText.Text.ToString()))
            {
                tilForgotPWDEmail.ErrorEnabled = false;
                return true;
            }
            else
            {
                // Setting Error turns the layout's error display on; the valid branch above turns
                // it off again.
                tilForgotPWDEmail.Error = Resources.GetString(Resource.String.email_error);
                return false;
            }
        }
        /// <summary>
        /// Move to OTP page
        /// </summary>
        private void MoveToOTP(string email)
        {
            // The target activity gets the fragment name in the EXTRA_FRAGMENT_SIGNUP extra, and
            // the email, the is_forgot flag and the user id inside the nested bundle extra.
            var intent = new Intent(Activity, typeof(BaseFragmentActivity));
            var bundle = new Bundle();
            bundle.PutString("email", email);
            bundle.PutBoolean("is_forgot", true);
            bundle.PutInt("userid", GlobalVariable.commanRequest.UserID);
            intent.PutExtra("bundle", bundle);
            intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "VerifyOTPFragment");
            StartActivity(intent);
            // Finishing removes this screen, so going back from the OTP step does not return to
            // it.
            Activity.Finish();
        }
        /// <summary>
        /// Hide the loader
        /// </summary>
        private void HideLoader()
        {
            if (progress != null)
            {
                progress.Dismiss();
            }
        }
        private void EditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                ValidateData();
            }
        }

        /// <summary>
        /// Listener callback that validates only when the view losing focus is etForgotPWDEmail;
        /// other views, and gaining focus, are ignored.
        /// </summary>
        public void OnFocusChange(View v, bool hasFocus)
        {
            if (!hasFocus)
            {
                var id = v.Id;
                if (id == Resource.Id.etForgotPWDEmail)
                {
                    ValidateData();
                }
                return;
            }
        }


        #endregion
    }
}
