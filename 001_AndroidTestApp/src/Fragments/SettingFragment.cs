using AndroidTestApp.Views;

namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// Base of the screens that BaseFragmentActivity hosts by name. It gives them the hosting
    /// activity and sets the title shown in that activity's toolbar.
    /// </summary>
    public class SettingFragment : Android.Support.V4.App.Fragment
    {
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
    }
}
