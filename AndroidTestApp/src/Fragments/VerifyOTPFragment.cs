/*
 * Checks a reset code the user types against the data service, and lets the user ask for the code
 * again. OnCreate reads the e-mail, the reset flag and the user ID from the arguments.
 * OnViewCreated shows the e-mail and wires both buttons. OnClick does the work: once ValidateData
 * passes, it sends the code with the shared user name and the ID, or it resends a code to the same
 * e-mail. Each request shows the blocking loader, awaits GlobalVariable.ServiceCalls, hides the
 * loader and reports the result in a toast.
 */
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using System;

namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// Second step of the password reset: the code mailed by AppForgotPassword is checked with
    /// AppForgotPasswordRecover, and the user then goes back to the login screen.
    /// </summary>
    public class VerifyOTPFragment : SettingFragment, View.IOnClickListener
    {
        #region Variable
        private TextInputLayout til_otp;
        private TextView tvMessage;
        private string email;
        private bool isForgot;
        private int userID;
        #endregion

        #region Override Method
        /// <summary>
        /// The e-mail, the reset flag and the user ID come from ForgotPasswordFragment's bundle.
        /// </summary>
        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // With no arguments the fields keep their type defaults: a null e-mail, false and 0.
            // The getters' fallbacks of an empty e-mail, false and -1 apply only when a key is
            // missing.
            Bundle args = Arguments;
            if (args != null)
            {
                email = args.GetString("email", "");
                isForgot = args.GetBoolean("is_forgot", false);
                userID = args.GetInt("userid", -1);
            }
            setToolbarTitle("Verify OTP");
        }

        public override void OnResume()
        {
            base.OnResume();
            BaseFragmentActivity.fragmentName = "VerifyOTPFragment";
            Activity.InvalidateOptionsMenu();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_verify_otp, container, false);
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            til_otp = view.FindViewById<TextInputLayout>(Resource.Id.til_otp);
            tvMessage = view.FindViewById<TextView>(Resource.Id.msg);
            // This runs after OnCreate, so email has already been read; a null email leaves
            // nothing after "to ".
            tvMessage.Text = "Please enter the OTP sent to " + email;
            view.FindViewById(Resource.Id.button_verify_otp).SetOnClickListener(this);
            view.FindViewById(Resource.Id.resend_otp).SetOnClickListener(this);
        }
        #endregion

        #region function
        /// <summary>
        /// This is async void because it is a click callback, so every exception is caught here.
        /// </summary>
        public async void OnClick(View v)
        {
            try
            {
                if (v.Id == Resource.Id.button_verify_otp)
                {
                    if (ValidateData())
                    {
                        ShowLoader();
                        // The user name was saved globally by the previous step, and the user ID
                        // came with the bundle.
                        var request = new ForgotPassword()
                        {
                            OTP = til_otp.EditText.Text.Trim(),
                            AppUserName = GlobalVariable.commanRequest.AppUsername,
                            UserID = userID
                        };
                        // The method name and the serialized request are written to a file on two
                        // lines before the call is made.
                        Utilities.WriteToFile(AppMethods.AppForgotPasswordRecover + "\n" + DataSerializer.Serialize(request), Context);
                        var response = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.AppForgotPasswordRecover, request);
                        // The loader is hidden before any toast, on both success and failure; an
                        // exception skips this line and is handled in the catch.
                        HideLoader();
                        if (response != null && response.IsSuccess)
                        {
                            Toast.MakeText(Context, string.IsNullOrEmpty(response.Message) ? "OTP verified successfully." : response.Message, ToastLength.Long).Show();
                            // In the reset flow the login screen is still below this one, so
                            // finishing returns there.
                            if (isForgot)
                            {
                                // Outside the reset flow, a verified code leaves this screen open.
                                Activity.Finish();
                            }
                        }
                        else if (response != null && !string.IsNullOrEmpty(response.Message))
                        {
                            Toast.MakeText(Context, response.Message, ToastLength.Long).Show();
                        }
                        else
                        {
                            // A null response, or a failure with no message, falls back to this
                            // text.
                            Toast.MakeText(Context, "Something went wrong!", ToastLength.Long).Show();
                        }
                    }
                }
                else if (v.Id == Resource.Id.resend_otp)
                {
                    ShowLoader();
                    // A resend repeats the first step's request with only the e-mail, so the user
                    // ID and any code typed so far are not sent.
                    var request = new ForgotPasswordRequest()
                    {
                        Email = email
                    };
                    var response = await GlobalVariable.ServiceCalls<ForgotPasswordResponse>(AppMethods.AppForgotPassword, request);
                    HideLoader();
                    if (response != null && response.IsSuccess)
                    {
                        Toast.MakeText(Context, "OTP has been sent again to " + email, ToastLength.Long).Show();
                    }
                    else if (response != null && !string.IsNullOrEmpty(response.Message))
                    {
                        Toast.MakeText(Context, response.Message, ToastLength.Long).Show();
                    }
                    else
                    {
                        Toast.MakeText(Context, "Something went wrong!", ToastLength.Long).Show();
                    }
                }
            }
            catch (Exception ex)
            {
                // A throw between ShowLoader and HideLoader would leave the dialog up, so it is
                // hidden here. HideLoader does nothing when the dialog was never made. The error
                // goes to App Center without a toast.
                HideLoader();
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// The code must not be blank.
        /// </summary>
        private bool ValidateData()
        {
            // Trimming makes an all-space entry count as blank, and OnClick sends the same trimmed
            // text.
            if (string.IsNullOrEmpty(til_otp.EditText.Text.Trim()))
            {
                til_otp.Error = Resources.GetString(Resource.String.err_otp);
                return false;
            }
            // Turning the error off clears a message left by an earlier failed check.
            til_otp.ErrorEnabled = false;
            return true;
        }
        #endregion
    }
}
