/*
 * Binds the profile layout's input fields and fills them, first from the stored app user and then,
 * when online, from the server; on submit it sends the edited values back. City and state are
 * typed into autocomplete boxes backed by master data lists. Those same lists turn saved IDs into
 * names for display (SetCityState) and typed names back into IDs (GetMasterID) for validation and
 * the request, so they must be loaded before either runs. The submit button leads to Validate,
 * which stops at the first bad field, and only then to Submit, which updates the local user after
 * a successful call and closes the activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Adapters;
using AndroidTestApp.Fragments;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Views
{
    /// <summary>
    /// Profile form of the logged-in customer. It opens after log-in while the profile is
    /// incomplete, and from the side menu. The fields start from the local user and, when online,
    /// from the server's profile (GetCustomerProfileData); saving sends UpdateCustomerProfile and
    /// keeps the local user in step, so the next start goes straight to home.
    /// </summary>
    public class SubmitFormFragment : SettingFragment, View.IOnClickListener
    {
        #region Variable
        /// <summary>
        /// Each layout's EditText holds the value and its Error shows the validation message. City
        /// and state take their text from the autocomplete boxes instead.
        /// </summary>
        TextInputLayout til_Name, til_jName, til_email, til_mobile_no, til_office_no, til_address_line_1, til_city, til_state;
        AutoCompleteTextView actvCity, actvState;
        ScrollView formScroll;
        /// <summary>
        /// Replaced in OnViewCreated from stored master data. If that lookup throws first, these
        /// stay empty and every name lookup returns 0.
        /// </summary>
        List<OMasterDataList> cityList = new List<OMasterDataList>();
        List<OMasterDataList> stateList = new List<OMasterDataList>();
        /// <summary>
        /// Set when the side menu opened the form. Without it the form is the step after log-in,
        /// and saving goes on to the home screen.
        /// </summary>
        string pageType;
        #endregion

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // No arguments, or no PageType key, leaves pageType null.
            if (Arguments != null)
            {
                pageType = Arguments.GetString("PageType", null);
            }
            setToolbarTitle("Profile");
        }

        public override void OnResume()
        {
            base.OnResume();
            // Records this fragment in the static fragmentName; InvalidateOptionsMenu then makes
            // the activity rebuild its options menu.
            BaseFragmentActivity.fragmentName = "SubmitFormFragment";
            Activity.InvalidateOptionsMenu();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment framework adds the returned view to the
            // container itself.
            return inflater.Inflate(Resource.Layout.fragment_profile, container, false);
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            // Any exception while binding or filling is reported to Crashes and leaves the form as
            // far as it got.
            try
            {
                formScroll = view.FindViewById<ScrollView>(Resource.Id.formScroll);
                til_Name = view.FindViewById<TextInputLayout>(Resource.Id.til_Name);
                til_jName = view.FindViewById<TextInputLayout>(Resource.Id.til_jName);
                til_email = view.FindViewById<TextInputLayout>(Resource.Id.til_email);
                til_mobile_no = view.FindViewById<TextInputLayout>(Resource.Id.til_mobile_no);
                til_office_no = view.FindViewById<TextInputLayout>(Resource.Id.til_office_no);
                til_address_line_1 = view.FindViewById<TextInputLayout>(Resource.Id.til_address_line_1);
                til_city = view.FindViewById<TextInputLayout>(Resource.Id.til_city);
                til_state = view.FindViewById<TextInputLayout>(Resource.Id.til_state);
                actvCity = view.FindViewById<AutoCompleteTextView>(Resource.Id.actvCity);
                actvState = view.FindViewById<AutoCompleteTextView>(Resource.Id.actvState);
                view.FindViewById(Resource.Id.button_submit).SetOnClickListener(this);

                // Cities and states come from the master data saved at log-in.
                cityList = MainApplication.dataService.GetMasterDataList(Utilities.MasterData_City);
                stateList = MainApplication.dataService.GetMasterDataList(Utilities.MasterData_State);
                // A Threshold of 1 shows suggestions after the first typed character.
                actvCity.Threshold = 1;
                // The adapters get names only, so the chosen text is mapped back to an ID by
                // GetMasterID on validate and on submit.
                actvCity.Adapter = new AutoAdapter(Context, Android.Resource.Layout.SimpleDropDownItem1Line, cityList.Select(x => x.Name).ToList());
                actvState.Threshold = 1;
                actvState.Adapter = new AutoAdapter(Context, Android.Resource.Layout.SimpleDropDownItem1Line, stateList.Select(x => x.Name).ToList());

                // FirstOrDefault gives null when no local user is stored for this ID, which leaves
                // the fields empty.
                var appUser = MainApplication.dataService.GetAppUser(GlobalVariable.commanRequest.UserID).FirstOrDefault();
                if (appUser != null)
                {
                    til_Name.EditText.Text = appUser.CustomerName;
                    til_jName.EditText.Text = appUser.JewellersName;
                    til_mobile_no.EditText.Text = appUser.MobileNo1;
                    til_office_no.EditText.Text = appUser.OfficeNo1;
                    til_address_line_1.EditText.Text = appUser.Address;
                    SetCityState(appUser.CityID, appUser.StateID);
                }

                // LoadProfile is async void and returns at its first await, so this method ends
                // before the server values arrive and overwrite the local ones.
                if (Utilities.IsInternetConnection(Context))
                {
                    LoadProfile();
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        void SetCityState(int cityID, int stateID)
        {
            // An ID with no entry in the list, such as 0, blanks the box instead of keeping the
            // old text.
            var city = cityList.Where(x => x.ID == cityID).FirstOrDefault();
            actvCity.Text = city != null ? city.Name : "";
            var state = stateList.Where(x => x.ID == stateID).FirstOrDefault();
            actvState.Text = state != null ? state.Name : "";
        }

        /// <summary>
        /// Fills the form from the server's copy of the profile, which also holds the e-mail that
        /// the local user does not. A failed call leaves the local values.
        /// </summary>
        async void LoadProfile()
        {
            try
            {
                ShowLoader();
                // The request is a freshly constructed CommanRequest; nothing from the form goes
                // into it.
                var response = await GlobalVariable.ServiceCalls<CustomerProfileDataResponse>(AppMethods.CustomerProfileData, new CommanRequest());
                // Hidden before the result is checked, so every path that does not throw closes
                // the dialog; the catch covers the path that does.
                HideLoader();
                if (response != null && response.IsSuccess && response.Result != null)
                {
                    til_Name.EditText.Text = response.Result.CustomerName;
                    til_jName.EditText.Text = response.Result.JewellersName;
                    til_email.EditText.Text = response.Result.EmailID1;
                    til_mobile_no.EditText.Text = response.Result.MobileNo1;
                    til_office_no.EditText.Text = response.Result.OfficeNo1;
                    til_address_line_1.EditText.Text = response.Result.Address;
                    // Server IDs go through the same lookup as local ones, so a city or state
                    // missing from the stored master data shows as blank.
                    SetCityState(response.Result.CityID, response.Result.StateID);
                }
            }
            catch (Exception ex)
            {
                HideLoader();
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Gives the failing field focus and scrolls formScroll to that field's Top value.
        /// </summary>
        private void hideKeyboard(TextInputLayout paramTextInputLayout)
        {
            // Posted so the focus and scroll run after the current event has been handled.
            new Handler().Post(() =>
            {
                paramTextInputLayout.RequestFocus();
                formScroll.ScrollTo(0, paramTextInputLayout.Top);
            });
        }

        /// <summary>
        /// Checks the fields in form order and stops at the first failure, which gets focus and
        /// its error. These are the fields the log-in checks before it opens home.
        /// </summary>
        public bool Validate()
        {
            // This pattern only needs one non-whitespace character somewhere: "  " fails and " a"
            // passes.
            if (!validate(til_Name, "^(?=\\s*\\S).*$", Resources.GetString(Resource.String.err_Name)))
            {
                hideKeyboard(til_Name);
                return false;
            }
            if (!validate(til_jName, "^(?=\\s*\\S).*$", Resources.GetString(Resource.String.err_jeweller_name)))
            {
                hideKeyboard(til_jName);
                return false;
            }
            if (!validate(til_email, "[a-zA-Z0-9_\\.\\+-]+@[a-zA-Z0-9-]+\\.[a-zA-Z0-9-\\.]+", Resources.GetString(Resource.String.err_email)))
            {
                hideKeyboard(til_email);
                return false;
            }
            // Anchored: an optional leading 0 or +91, then 7, 8 or 9, then exactly nine digits. So
            // 9123456789 and +919123456789 pass, while 5123456789 or a nine-digit number fail.
            if (!validate(til_mobile_no, "^([0]|\\+91)?[789]\\d{9}$", Resources.GetString(Resource.String.err_mobile)))
            {
                hideKeyboard(til_mobile_no);
                return false;
            }
            // The office number only needs to be non-blank, unlike the mobile number, which must
            // match a format.
            if (!validate(til_office_no, "^(?=\\s*\\S).*$", Resources.GetString(Resource.String.err_jeweller_phone_no)))
            {
                hideKeyboard(til_office_no);
                return false;
            }
            if (!validate(til_address_line_1, "^(?=\\s*\\S).*$", Resources.GetString(Resource.String.err_not_empty)))
            {
                hideKeyboard(til_address_line_1);
                return false;
            }
            // State and city must be names from the master data, since only their IDs are sent.
            if (GetMasterID(stateList, actvState.Text) < 1)
            {
                til_state.Error = Resources.GetString(Resource.String.err_state);
                hideKeyboard(til_state);
                return false;
            }
            // Clearing ErrorEnabled removes an error left over from an earlier failed attempt.
            // State is checked before city.
            til_state.ErrorEnabled = false;
            if (GetMasterID(cityList, actvCity.Text) < 1)
            {
                til_city.Error = Resources.GetString(Resource.String.err_city);
                hideKeyboard(til_city);
                return false;
            }
            til_city.ErrorEnabled = false;
            return true;
        }

        /// <summary>
        /// Builds the Regex from the pattern on each call and tests the EditText's text. On failure
        /// it sets the given message as the layout's Error; on success it clears any earlier one.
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
        /// The name is matched ignoring case and surrounding spaces; 0 means no match.
        /// </summary>
        static int GetMasterID(List<OMasterDataList> list, string name)
        {
            // Null or empty text returns 0, which Validate treats as no match because it requires
            // at least 1.
            if (string.IsNullOrEmpty(name))
                return 0;
            // Both sides are trimmed and lower-cased, so " abc " matches a stored "ABC". With
            // duplicate names, the first one in the list wins.
            var item = list.Where(x => x.Name != null && x.Name.Trim().ToLower() == name.Trim().ToLower()).FirstOrDefault();
            return item != null ? item.ID : 0;
        }

        public void OnClick(View v)
        {
            // The submit button is the only view given this listener.
            if (v.Id == Resource.Id.button_submit)
            {
                // Submit runs only after every field passes.
                if (Validate())
                {
                    Submit();
                }
            }
        }

        /// <summary>
        /// Sends the profile, then copies it into the local user. This is async void, so
        /// exceptions are caught here.
        /// </summary>
        async void Submit()
        {
            try
            {
                // Checked before ShowLoader, so when offline there is no dialog to hide.
                if (!Utilities.IsInternetConnection(Context))
                {
                    Toast.MakeText(Context, "No internet connection.", ToastLength.Long).Show();
                    return;
                }
                ShowLoader();
                var request = new UpdateUserProfileRequest
                {
                    CustomerName = til_Name.EditText.Text.Trim(),
                    JewellersName = til_jName.EditText.Text.Trim(),
                    EmailID1 = til_email.EditText.Text.Trim(),
                    MobileNo1 = til_mobile_no.EditText.Text.Trim(),
                    OfficeNo1 = til_office_no.EditText.Text.Trim(),
                    Address = til_address_line_1.EditText.Text.Trim(),
                    CityID = GetMasterID(cityList, actvCity.Text),
                    StateID = GetMasterID(stateList, actvState.Text),
                    SelectedCategory = GlobalVariable.SelectedCategory
                };
                var json = DataSerializer.Serialize(request);
                // The request JSON is logged before the call, as the reset methods of
                // ResetServiceActivity also do.
                Utilities.WriteToFile(AppMethods.UpdateCustomerProfile + "\n" + json, Context);
                var response = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.UpdateCustomerProfile, request);
                // Hidden before the result is handled, so the toasts below appear without the
                // dialog.
                HideLoader();
                if (response != null && response.IsSuccess)
                {
                    // The local user is what the start-up screen checks offline, so it gets the
                    // same values.
                    var appUser = MainApplication.dataService.GetAppUser(GlobalVariable.commanRequest.UserID).FirstOrDefault();
                    // With no local user, only the server is updated. EmailID1 and
                    // SelectedCategory are sent but not copied into the local user.
                    if (appUser != null)
                    {
                        appUser.CustomerName = request.CustomerName;
                        appUser.JewellersName = request.JewellersName;
                        appUser.MobileNo1 = request.MobileNo1;
                        appUser.OfficeNo1 = request.OfficeNo1;
                        appUser.Address = request.Address;
                        appUser.CityID = request.CityID;
                        appUser.StateID = request.StateID;
                        MainApplication.dataService.SaveAppUser(appUser);
                    }
                    Toast.MakeText(Context, "Profile updated successfully.", ToastLength.Long).Show();
                    // MainActivity is started only in the after-log-in case. Finish runs in both
                    // cases and closes the activity hosting this fragment.
                    if (string.IsNullOrEmpty(pageType))
                    {
                        var intent = new Intent(Activity, typeof(MainActivity));
                        StartActivity(intent);
                    }
                    Activity.Finish();
                }
                else if (response != null && !string.IsNullOrEmpty(response.Message))
                {
                    Toast.MakeText(Context, "Something went wrong! " + response.Message, ToastLength.Long).Show();
                }
                else
                {
                    // Reached on a null response, or on a failure that has no message.
                    Toast.MakeText(Context, "Something went wrong, Please try again after sometime!", ToastLength.Long).Show();
                }
            }
            catch (Exception ex)
            {
                // Also hides the dialog, which would stay up if the call throws before the
                // HideLoader above.
                HideLoader();
                Crashes.TrackError(ex);
            }
        }
    }
}
