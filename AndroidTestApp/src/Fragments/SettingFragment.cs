using Android.App;
using Android.Content;
using AndroidTestApp.Helper;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;

namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// Base of the screens that BaseFragmentActivity hosts by name. It gives them the hosting
    /// activity, sets the title shown in that activity's toolbar, and has the "please wait"
    /// dialog and the sending of a just-saved order that several of them use.
    /// </summary>
    public class SettingFragment : Android.Support.V4.App.Fragment
    {
        private ProgressDialog progress;

        /// <summary>
        /// The hosting activity, or null before the fragment is attached or when another activity
        /// hosts it.
        /// </summary>
        public BaseFragmentActivity baseActivity
        {
            get
            {
                return Activity as BaseFragmentActivity;
            }
        }

        /// <summary>
        /// The activity's title is what its support toolbar shows, so setting it from OnCreate
        /// titles the screen before it is drawn.
        /// </summary>
        public void setToolbarTitle(string title)
        {
            Activity.Title = title;
        }

        /// <summary>
        /// Dismissing the dialog here avoids a window leak when the fragment is destroyed while a
        /// request is still running.
        /// </summary>
        public override void OnDestroy()
        {
            HideLoader();
            base.OnDestroy();
        }

        /// <summary>
        /// The dialog is created once and reused; it cannot be cancelled, which blocks repeat taps
        /// while a request is pending.
        /// </summary>
        protected void ShowLoader()
        {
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
        }

        protected void HideLoader()
        {
            if (progress != null)
            {
                progress.Dismiss();
            }
        }

        /// <summary>
        /// A pending order just saved: online it goes at once to AlarmReceiver, the app's sender
        /// of pending orders; offline it waits there for the next alarm. Returns what to tell
        /// the user.
        /// </summary>
        protected string SendSavedOrder(bool isDraft)
        {
            if (Utilities.IsInternetConnection(Context))
            {
                var sendIntent = new Intent(Activity, typeof(AlarmReceiver));
                sendIntent.SetAction(AlarmReceiver.ACTION);
                Activity.SendBroadcast(sendIntent);
                return isDraft ? "Draft saved, it is being sent now." : "Order saved, it is being sent now.";
            }
            return "No internet connection. Order saved offline, it will be sent automatically.";
        }
    }
}
