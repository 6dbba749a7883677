// The stand-in's own host side: activity starts and finishes (the back stack), results,
// options menus, fragment transactions, broadcasts and outward intents.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public static partial class Host
    {
        static readonly List<Intent> outwardIntents = new List<Intent>();
        static readonly Dictionary<FragmentEngine, List<List<FragmentEngine.Op>>> pendingTransactions = new Dictionary<FragmentEngine, List<List<FragmentEngine.Op>>>();

        /// <summary>Intents for other apps (mail, phone, browser): recorded, not carried out.</summary>
        public static IList<Intent> OutwardIntents
        {
            get { return outwardIntents.AsReadOnly(); }
        }

        /// <summary>Raised when the app starts another app (mail, phone, browser ...).</summary>
        public static event Action<Intent> OutwardIntent;

        /// <summary>
        /// Starts the activity the intent names (after the current UI work, as on Android); an
        /// intent for another app is recorded. With requestCode >= 0 the result goes back to
        /// resultTo.
        /// </summary>
        internal static void StartActivity(Context from, Intent intent, int requestCode, Activity resultTo)
        {
            Type type = intent.Component == null ? null : intent.Component.Type;
            if (type == null && intent.Component != null)
                type = AppAssembly.GetType(intent.Component.ClassName);
            if (type == null)
            {
                Post(delegate
                {
                    outwardIntents.Add(intent);
                    Action<Intent> handler = OutwardIntent;
                    if (handler != null)
                        handler(intent);
                });
                return;
            }
            if (!typeof(Activity).IsAssignableFrom(type))
                throw new ActivityNotFoundException("Unable to find explicit activity class " + type.FullName);
            Post(delegate { Launch(from, intent, requestCode, resultTo, type); });
        }

        static void Launch(Context from, Intent intent, int requestCode, Activity resultTo, Type type = null)
        {
            if (type == null)
                type = intent.Component.Type;
            Activity previous = CurrentActivity;
            if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                Activity existing = activities.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
                if (existing != null)
                {
                    foreach (Activity above in activities.Skip(activities.IndexOf(existing) + 1).ToList())
                        above.Finish();
                    if ((intent.Flags & ActivityFlags.SingleTop) != 0)
                    {
                        existing.Intent = intent;
                        existing.PerformNewIntent(intent);
                        return;
                    }
                    existing.Finish();
                }
            }
            // ClearTask takes effect here on its own, whereas Android honours
            // FLAG_ACTIVITY_CLEAR_TASK only together with FLAG_ACTIVITY_NEW_TASK.
            if ((intent.Flags & ActivityFlags.ClearTask) != 0)
            {
                foreach (Activity old in activities.ToList())
                    old.Finish();
            }
            Activity activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.RequestCode = requestCode;
            activity.ResultTo = resultTo;
            if (previous != null && previous.State == ActivityState.Resumed)
                previous.PerformPause();
            activities.Add(activity);
            activity.PerformCreate(null);
            if (!activity.IsFinishing)
            {
                activity.Window.Attach();
                activity.PerformStart(false);
                activity.PerformResume();
                activity.BuildOptionsMenu();
            }
            if (previous != null && !previous.IsFinishing && previous.State == ActivityState.Paused)
            {
                previous.PerformSaveState();
                previous.PerformStop();
            }
        }

        /// <summary>
        /// Finishes the activity after the current UI work: it goes from the stack, the one
        /// below comes back (with the result, when it asked for one).
        /// </summary>
        internal static void Finish(Activity activity)
        {
            if (activity.IsFinishing)
                return;
            activity.IsFinishing = true;
            Post(delegate { Destroy(activity); });
        }

        static void Destroy(Activity activity)
        {
            if (!activities.Contains(activity))
                return;
            bool wasTop = activity == CurrentActivity;
            if (activity.State == ActivityState.Resumed)
                activity.PerformPause();
            activities.Remove(activity);
            Activity next = CurrentActivity;
            if (activity.ResultTo != null && activity.RequestCode >= 0 && activities.Contains(activity.ResultTo))
                activity.ResultTo.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            if (wasTop && next != null && next.State != ActivityState.Resumed && !next.IsFinishing)
            {
                if (next.State == ActivityState.Stopped)
                    next.PerformStart(true);
                next.PerformResume();
                if (next.MenuDirty || next.OptionsMenu == null)
                    next.BuildOptionsMenu();
            }
            if (activity.State == ActivityState.Paused || activity.State == ActivityState.Started)
                activity.PerformStop();
            activity.Window.Detach();
            if (activity.State != ActivityState.Destroyed)
                activity.PerformDestroy();
            if (activities.Count == 0)
                Exited = true;
        }

        internal static void FinishAffinity(Activity activity)
        {
            int index = activities.IndexOf(activity);
            for (int i = index; i >= 0; i--)
                activities[i].Finish();
        }

        /// <summary>
        /// The options menu is built again after the current UI work.
        /// </summary>
        internal static void InvalidateOptionsMenu(Activity activity)
        {
            if (activity.BuildingMenu || (activity.MenuDirty && activity.OptionsMenu != null))
                return;
            activity.MenuDirty = true;
            Post(delegate
            {
                if (activity.MenuDirty && activity.State == ActivityState.Resumed)
                    activity.BuildOptionsMenu();
            });
        }

        /// <summary>
        /// A committed fragment transaction runs after the current UI work.
        /// </summary>
        internal static void QueueFragmentTransaction(FragmentEngine engine, List<FragmentEngine.Op> ops)
        {
            List<List<FragmentEngine.Op>> pending;
            if (!pendingTransactions.TryGetValue(engine, out pending))
            {
                pending = new List<List<FragmentEngine.Op>>();
                pendingTransactions[engine] = pending;
            }
            pending.Add(ops);
            Post(delegate { RunPendingFragmentTransactions(engine); });
        }

        static void RunPendingFragmentTransactions(FragmentEngine engine)
        {
            List<List<FragmentEngine.Op>> pending;
            if (!pendingTransactions.TryGetValue(engine, out pending))
                return;
            pendingTransactions.Remove(engine);
            if (engine.Activity.State == ActivityState.Destroyed)
                return;
            foreach (List<FragmentEngine.Op> transaction in pending)
                engine.Execute(transaction);
        }

        /// <summary>
        /// Delivers a broadcast to the receiver the intent names, or to the app's receivers
        /// whose [IntentFilter] has its action.
        /// </summary>
        internal static void DeliverBroadcast(Intent intent)
        {
            List<Type> receivers = new List<Type>();
            Type named = intent.Component == null ? null : intent.Component.Type;
            if (named != null)
                receivers.Add(named);
            else if (intent.Action != null)
            {
                foreach (Type type in AppAssembly.GetTypes())
                {
                    if (!typeof(BroadcastReceiver).IsAssignableFrom(type) || type.IsAbstract)
                        continue;
                    foreach (IntentFilterAttribute filter in type.GetCustomAttributes<IntentFilterAttribute>())
                    {
                        // Only the action is matched in this stub, whereas Android's intent
                        // resolution also checks the filter's categories and data against the
                        // intent.
                        if (filter.Actions != null && filter.Actions.Contains(intent.Action))
                            receivers.Add(type);
                    }
                }
            }
            foreach (Type type in receivers)
            {
                BroadcastReceiver receiver = (BroadcastReceiver)Activator.CreateInstance(type);
                // Receivers run one after another before this method returns, each on a new
                // instance, whereas Android hands a sent broadcast to its receivers
                // asynchronously.
                receiver.OnReceive(Application, intent);
            }
        }
    }
}
