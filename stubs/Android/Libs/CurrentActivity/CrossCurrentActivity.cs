// Stand-in for the Plugin.CurrentActivity library: holds the activity in front, which the app
// records from its activity lifecycle callbacks.
using Android.App;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
    }

    public static class CrossCurrentActivity
    {
        static readonly ICurrentActivity current = new CurrentActivityImplementation();

        public static ICurrentActivity Current
        {
            get { return current; }
        }
    }

    /// <summary>
    /// Keeps the activity last recorded.
    /// </summary>
    public class CurrentActivityImplementation : ICurrentActivity
    {
        public Activity Activity { get; set; }
    }
}
