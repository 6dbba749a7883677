/*
 * A feedback form screen that checks the name, company, email and mobile fields with regular
 * expressions, then sends all six fields to a feedback service and reports the outcome with a
 * toast. OnViewCreated looks up the field layouts and the scroll view, so Validate and Submit
 * depend on it having run first. A click on the submit button runs Validate, which stops at the
 * first failing field and moves focus and scroll to it; only if every check passes does Submit
 * run. Submit shows a shared progress dialog, logs the request, awaits the service call and closes
 * the activity on success.
 */
using System.Text.RegularExpressions;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using System;

namespace AndroidTestApp.Fragments
{
    public class FeedbackFragment : SettingFragment, View.IOnClickListener, View.IOnFocusChangeListener
    {
        /// <summary>
        /// Assigned in OnViewCreated; until then they are null, and Validate, OnFocusChange and
        /// Submit all read them.
        /// </summary>
        public TextInputLayout til_Name, til_companyName, til_mobile_no, til_email, til_comment, til_city;
        /// <summary>
        /// Created on the first Submit and reused on later ones rather than built again.
        /// </summary>
        public ProgressDialog progress;
        public ScrollView formScroll;

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Keeps this fragment instance, and so its fields, when the activity is recreated on a
            // configuration change.
            RetainInstance = true;
            setToolbarTitle("Send Feedback");
        }

        public override void OnResume()
        {
            base.OnResume();
            // Records this screen in a static field on the activity base class, then has the
            // activity rebuild its options menu.
            BaseFragmentActivity.fragmentName = "FeedbackFragment";
            Activity.InvalidateOptionsMenu();
        }

        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            // attachToRoot is false because the fragment framework adds the returned view to the
            // container itself.
            return layoutInflater.Inflate(Resource.Layout.fragment_feedback, viewGroup, false);
        }

        private void hideKeyboard(TextInputLayout paramTextInputLayout)
        {
            // Posting the work runs it on a later turn of the UI thread's message loop, after the
            // current event has finished.
            new Handler().Post(new HideSoftkey(this, paramTextInputLayout));
        }
        private class HideSoftkey : Java.Lang.Object, Java.Lang.IRunnable
        {
            private TextInputLayout textInputLayout;
            private FeedbackFragment feedbackFragment;

            public HideSoftkey(FeedbackFragment _feedbackFragment, TextInputLayout _textInputLayout)
            {
                feedbackFragment = _feedbackFragment;
                textInputLayout = _textInputLayout;
            }

            public void Run()
            {
                // Moves focus to the failed field, then scrolls the form so the field's top edge
                // is at the top; Top is the layout's offset within its parent.
                textInputLayout.RequestFocus();
                feedbackFragment.formScroll.ScrollTo(0, textInputLayout.Top);
            }
        }
        /// <summary>
        /// Fields are checked in form order and the first failure returns at once, so later fields
        /// keep whatever error state they had. City and comment are never checked.
        /// </summary>
        public bool Validate()
        {
            // The lookahead needs at least one non-whitespace character: "   " fails, " Al"
            // passes.
            if (!validate(til_Name, "^(?=\\s*\\S).*$", Resources.GetString(Resource.String.err_Name)))
            {
                hideKeyboard(til_Name);
                return false;
            }
            if (!validate(til_companyName, "^(?=\\s*\\S).*$", Resources.GetString(Resource.String.err_CompanyName)))
            {
                hideKeyboard(til_companyName);
                return false;
            }
            if (!validate(til_email, "[a-zA-Z0-9_\\.\\+-]+@[a-zA-Z0-9-]+\\.[a-zA-Z0-9-\\.]+", Resources.GetString(Resource.String.err_email)))
            {
                hideKeyboard(til_email);
                return false;
            }
            // An optional leading 0 or +91, then a 7, 8 or 9 and exactly nine more digits:
            // "+919876543210" and "09876543210" pass, "6876543210" fails.
            if (!validate(til_mobile_no, "^([0]|\\+91)?[789]\\d{9}$", Resources.GetString(Resource.String.err_mobile)))
            {
                hideKeyboard(til_mobile_no);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a new Regex on each call. On a match it turns ErrorEnabled off so the field's
        /// earlier error is cleared. On a miss it sets the error text and returns false.
        /// </summary>
        public static bool validate(TextInputLayout paramTextInputLayout, string paramString1, string paramString2)
        {
            Regex localRegex = new Regex(paramString1);
            if (!localRegex.IsMatch(paramTextInputLayout.EditText.Text.ToString()))
            {
                paramTextInputLayout.Error = paramString2;
                return false;
            }
            paramTextInputLayout.ErrorEnabled = false;

            return true;
        }

        /// <summary>
        /// OnFocusChangeListener View Class
        /// </summary>
        public void OnFocusChange(View view, bool hasFcus)
        {
            // Checks a field only when it loses focus. It uses the same patterns and messages as
            // Validate, but leaves focus where it is.
            if (!hasFcus)
            {
                // Matches on the id of the TextInputLayout, so this works only where the listener
                // is set on the layouts rather than on their inner EditTexts.
                switch (view.Id)
                {
                    default:
                        return;
                    case Resource.Id.input_layout_Name:
                        validate(til_Name, "^(?=\\s*\\S).*$", Resources.GetString(Resource.String.err_Name));
                        return;
                    case Resource.Id.input_layout_companyName:
                        validate(til_companyName, "^(?=\\s*\\S).*$", Resources.GetString(Resource.String.err_CompanyName));
                        return;
                    case Resource.Id.input_layout_email:
                        validate(til_email, "[a-zA-Z0-9_\\.\\+-]+@[a-zA-Z0-9-]+\\.[a-zA-Z0-9-\\.]+", Resources.GetString(Resource.String.err_email));
                        return;
                    case Resource.Id.input_layout_mobile:
                        validate(til_mobile_no, "^([0]|\\+91)?[789]\\d{9}$", Resources.GetString(Resource.String.err_mobile));
                        return;
                }
            }
        }

        /// <summary>
        /// onClick View Class
        /// </summary> 
        public void OnClick(View v)
        {
            int i = v.Id;
            // Only the button registered in OnViewCreated is handled; clicks on any other view are
            // ignored.
            if (i == Resource.Id.btnSignUp)
            {
                if (Validate())
                {
                    Submit();
                }
            }
        }

        /// <summary>
        /// Submit method
        /// </summary>
        public async void Submit()
        {
            try
            {
                if (progress == null)
                {
                    progress = new ProgressDialog(Activity);
                    progress.SetMessage(GetString(Resource.String.loading));
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.Indeterminate = true;
                    progress.SetCancelable(false);
                    progress.Show();
                }

                // Covers a reused dialog that was dismissed by an earlier Submit; a newly created
                // one is already showing.
                if (!progress.IsShowing)
                {
                    progress.Show();
                }
                var request = new FeedbackRequest
                {
                    Name = (til_Name.EditText).Text,
                    CompanyName = (til_companyName.EditText).Text,
                    City = (til_city.EditText).Text,
                    ContactNo = (til_mobile_no.EditText).Text,
                    Comment = (til_comment.EditText).Text,
                    Email = (til_email.EditText).Text
                };

                var json = DataSerializer.Serialize(request);
                // The method name and the serialized request are written to a file before the
                // network call, so a failed call still leaves a record.
                Utilities.WriteToFile(AppMethods.SendFeedback + "\n" + json, Context);

                var response = await GlobalVariable.ServiceCalls<AndroidTestApp.SharedData.Models.Response.BaseResponse>(AppMethods.SendFeedback, request);

                // Success needs both a non-null response and IsSuccess; finishing the activity
                // then closes this screen.
                if (response != null && response.IsSuccess)
                {
                    Toast.MakeText(Context, "Feedback sent successfully.", ToastLength.Long).Show();
                    Activity.Finish();
                }
                else
                {
                    // A server message is appended to the toast when there is one; otherwise the
                    // generic retry text is shown.
                    if (response != null && !string.IsNullOrEmpty(response.Message))
                    {
                        Toast.MakeText(Context, "Something went wrong! " + response.Message, ToastLength.Long).Show();
                    }
                    else
                    {
                        Toast.MakeText(Context, "Something went wrong, Please try again after sometime!", ToastLength.Long).Show();
                    }
                }


                // Reached only if nothing above throws. If an exception is caught below, the
                // dialog is dismissed there.
                if (progress != null)
                {
                    progress.Dismiss();
                }

            }
            catch (Exception e)
            {
                // async void: an exception is recorded here and the user sees the generic message.
                Crashes.TrackError(e);
                if (progress != null && progress.IsShowing)
                {
                    progress.Dismiss();
                }
                // Context is checked because the fragment may have been detached while the call
                // was awaited.
                if (Context != null)
                {
                    Toast.MakeText(Context, "Something went wrong, Please try again after sometime!", ToastLength.Long).Show();
                }
            }
        }


        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            formScroll = view.FindViewById<ScrollView>(Resource.Id.formScroll);
            til_Name = view.FindViewById<TextInputLayout>(Resource.Id.input_layout_Name);
            til_companyName = view.FindViewById<TextInputLayout>(Resource.Id.input_layout_companyName);
            til_mobile_no = view.FindViewById<TextInputLayout>(Resource.Id.input_layout_mobile);
            til_email = view.FindViewById<TextInputLayout>(Resource.Id.input_layout_email);
            til_comment = view.FindViewById<TextInputLayout>(Resource.Id.input_layout_comment);
            til_city = view.FindViewById<TextInputLayout>(Resource.Id.input_layout_city);
            // Only the submit button gets a listener here; the form's fields are located but given
            // none.
            view.FindViewById(Resource.Id.btnSignUp).SetOnClickListener(this);
        }
    }
}
