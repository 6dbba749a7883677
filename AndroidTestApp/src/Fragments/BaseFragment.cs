/*
 * Displays a fixed contact screen with a phone number, an email address and a web address, and
 * lets the user call or email from it. Tapping the call area first checks the CALL_PHONE
 * permission. If the permission is missing, it is requested with code 123, and
 * OnRequestPermissionsResult places the call only if the request is granted. The call is made by
 * refresh, which dials whatever number is in the mProgress text view, so OnViewCreated must have
 * run first. Tapping the button area opens a chooser for a prefilled email.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;


namespace AndroidTestApp.Fragments
{
    public class BaseFragment : Android.App.Fragment, View.IOnClickListener
    {
        string TAG = "SupportFragment";

        /// <summary>
        /// Set in OnAttach so that OnCreate can set the activity title before any view exists.
        /// </summary>
        Activity mActivity;
        LinearLayout mButton;
        LinearLayout mContext;
        TextView mFilename;
        TextView mId;
        TextView mPath;
        TextView mProgress;
        RelativeLayout mTitle;

        /// <summary>
        /// Prefixes the text of mProgress with "tel:" and starts an ACTION_CALL intent with it. If
        /// the text is empty, nothing is started.
        /// </summary>
        void refresh()
        {
            string data = mProgress.Text.ToString();

            if (data != null && data.Length > 0)
            {
                Intent intent = new Intent(Intent.ActionCall);
                intent.SetData(Android.Net.Uri.Parse("tel:" + data));
                StartActivity(intent);
            }
        }

        
        public override void OnAttach(Context paramContext)
        {
            base.OnAttach(paramContext);
            this.mActivity = (Activity)paramContext;
        }

        public override void OnCreate(Bundle paramBundle)
        {
            base.OnCreate(paramBundle);
            this.mActivity.SetTitle(Resource.String.abc);
        }

        public override View OnCreateView(LayoutInflater paramLayoutInflater, ViewGroup paramViewGroup, Bundle paramBundle)
        {
            return paramLayoutInflater.Inflate(Resource.Layout.fragment_base, paramViewGroup, false);
        }

        /// <summary>
        /// Handles only request code 123, the code used when asking for CALL_PHONE; every other
        /// code goes to the base class.
        /// </summary>
        public override void OnRequestPermissionsResult(int paramInt, string[] paramArrayOfString, [Android.Runtime.GeneratedEnum] Permission[] paramArrayOfInt)
        {
            if (paramInt == 123)
            {
                // Only the first result is checked because the request asks for a single
                // permission. An empty result array counts as a denial.
                if (paramArrayOfInt.Length > 0 && paramArrayOfInt[0] == Permission.Granted)
                {
                    refresh();
                }
                else
                {
                    Toast.MakeText(Activity, "CALL can not be initiated", ToastLength.Short).Show();
                }
            }
            else
            {
                base.OnRequestPermissionsResult(paramInt, paramArrayOfString, paramArrayOfInt);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnViewCreated(View paramView, Bundle paramBundle)
        {
            base.OnViewCreated(paramView, paramBundle);
            this.mTitle = (RelativeLayout)paramView.FindViewById(Resource.Id.fg_base_title);
            this.mId = (TextView)paramView.FindViewById(Resource.Id.fg_base_id);
            this.mPath = (TextView)paramView.FindViewById(Resource.Id.fg_base_path);
            this.mFilename = (TextView)paramView.FindViewById(Resource.Id.fg_base_filename);
            this.mContext = (LinearLayout)paramView.FindViewById(Resource.Id.fg_base_context);
            this.mButton = (LinearLayout)paramView.FindViewById(Resource.Id.fg_base_button);
            this.mProgress = (TextView)paramView.FindViewById(Resource.Id.fg_base_progress);
            // The number written here is the one refresh dials.
            this.mProgress.Text = "5550100123";
            this.mPath.Text = "contact@company.example";
            this.mId.Text = "www.company.example";

            // Only these two areas respond to taps, and both route to the explicit OnClick below.
            this.mContext.SetOnClickListener(this);
            this.mButton.SetOnClickListener(this);
        }

        void View.IOnClickListener.OnClick(View v)
        {
            int id = v.Id;
            switch (id)
            {
                case Resource.Id.fg_base_context:
                    // Without the permission the call is deferred: the permission is requested,
                    // and refresh runs later from OnRequestPermissionsResult if it is granted.
                    if (ContextCompat.CheckSelfPermission(this.Activity, "android.permission.CALL_PHONE") != Permission.Granted)
                    {
                        this.RequestPermissions(new string[] { "android.permission.CALL_PHONE" }, 123);
                        return;
                    }
                    refresh();
                    return;
                case Resource.Id.fg_base_button:
                    // ACTION_SENDTO with a mailto URI addresses the message to the fixed address
                    // and limits the chooser to email apps. The subject and body are prefilled.
                    Intent localIntent = new Intent(Intent.ActionSendto, Android.Net.Uri.FromParts("mailto", "contact@company.example", null));
                    localIntent.PutExtra(Intent.ExtraSubject, "Subject");
                    localIntent.PutExtra(Intent.ExtraText, " \n\n\n------------------------------------ \nSample App User: ");
                    this.StartActivity(Intent.CreateChooser(localIntent, "Send email"));
                    return;
            }
        }
    }
}
