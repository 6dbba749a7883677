// The stand-in's own host side: what the device changes or does (network, alarms,
// the permission prompt, taps, typing, list items, menus, dialog buttons, back and up) and the
// manifest it reads. Every action runs on the UI thread; the device pumps the queue afterwards.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// The package name and version of the app, from Properties/AndroidManifest.xml.
    /// </summary>
    public sealed class AppManifest
    {
        internal AppManifest(string packageName, string versionName, int versionCode)
        {
            PackageName = packageName;
            VersionName = versionName;
            VersionCode = versionCode;
        }

        public string PackageName { get; private set; }
        public string VersionName { get; private set; }
        public int VersionCode { get; private set; }
    }

    /// <summary>
    /// The system's "allow access?" prompt, open until the device answers.
    /// </summary>
    public sealed class PermissionPrompt
    {
        internal PermissionPrompt(Activity activity, string[] permissions, int requestCode, IHostedFragment fragment)
        {
            Activity = activity;
            Permissions = permissions;
            RequestCode = requestCode;
            Fragment = fragment;
        }

        public Activity Activity { get; private set; }
        public string[] Permissions { get; private set; }
        internal int RequestCode { get; private set; }
        internal IHostedFragment Fragment { get; private set; }
    }

    /// <summary>
    /// An alarm the app set.
    /// </summary>
    public sealed class Alarm
    {
        internal Alarm(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
            Type = type;
            TriggerAtMillis = triggerAtMillis;
            IntervalMillis = intervalMillis;
            Operation = operation;
        }

        public AlarmType Type { get; private set; }
        public long TriggerAtMillis { get; internal set; }
        public long IntervalMillis { get; private set; }
        internal PendingIntent Operation { get; private set; }

        public override string ToString()
        {
            return Operation.Intent + (IntervalMillis > 0 ? " every " + TimeSpan.FromMilliseconds(IntervalMillis) : "");
        }
    }

    public static partial class Host
    {
        static readonly HashSet<string> granted = new HashSet<string>();
        static readonly List<Alarm> alarms = new List<Alarm>();

        public static AppManifest Manifest { get; private set; }

        /// <summary>The permission prompt showing, or null.</summary>
        public static PermissionPrompt Prompt { get; private set; }

        /// <summary>Whether the device has a network connection.</summary>
        public static bool Online { get; private set; }

        /// <summary>The alarms set and not yet delivered (or repeating).</summary>
        public static IList<Alarm> Alarms
        {
            get { return alarms.AsReadOnly(); }
        }

        static void ResetDevice()
        {
            Prompt = null;
            Online = true;
            alarms.Clear();
            granted.Clear();
            outwardIntents.Clear();
            pendingTransactions.Clear();
            PendingIntent.Reset();
            Manifest = new AppManifest("app", "1.0", 1);
        }

        static void LoadPermissions()
        {
            string manifestPath = Path.Combine(Path.GetDirectoryName(ResourcesPath), "Properties", "AndroidManifest.xml");
            if (File.Exists(manifestPath))
            {
                XElement root = XDocument.Load(manifestPath).Root;
                XNamespace android = Android.Content.Res.ResourceTable.AndroidNs;
                int code;
                int.TryParse((string)root.Attribute(android + "versionCode"), out code);
                Manifest = new AppManifest((string)root.Attribute("package"), (string)root.Attribute(android + "versionName"), code);
            }
            else
                Manifest = new AppManifest(AppAssembly.GetName().Name.ToLowerInvariant(), "1.0", 1);
            string path = Path.Combine(DataPath, "permissions.txt");
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    if (line.Length > 0)
                        granted.Add(line);
                }
            }
        }

        internal static bool IsGranted(string permission)
        {
            return granted.Contains(permission);
        }

        /// <summary>
        /// Asks the user for the permissions not yet granted (the prompt waits for allow or
        /// deny); when all are granted the answer comes at once.
        /// </summary>
        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode, IHostedFragment fragment = null)
        {
            PermissionPrompt prompt = new PermissionPrompt(activity, permissions, requestCode, fragment);
            if (permissions.All(IsGranted))
                Post(delegate { Answer(prompt); });
            else
                Post(delegate { Prompt = prompt; });
        }

        static void Answer(PermissionPrompt prompt)
        {
            Permission[] results = prompt.Permissions.Select(p => IsGranted(p) ? Permission.Granted : Permission.Denied).ToArray();
            if (prompt.Fragment != null)
                prompt.Fragment.PerformRequestPermissionsResult(prompt.RequestCode, prompt.Permissions, results);
            else
                prompt.Activity.OnRequestPermissionsResult(prompt.RequestCode, prompt.Permissions, results);
        }

        /// <summary>
        /// The device's "allow": grants what the prompt asks (remembered in the data folder).
        /// </summary>
        public static void Allow()
        {
            PermissionPrompt prompt = RequirePrompt();
            RunOnUi(delegate
            {
                Prompt = null;
                foreach (string permission in prompt.Permissions)
                    granted.Add(permission);
                File.WriteAllLines(Path.Combine(DataPath, "permissions.txt"), granted.OrderBy(p => p, StringComparer.Ordinal));
                Answer(prompt);
            });
        }

        /// <summary>
        /// The device's "deny": the prompt's permissions stay denied.
        /// </summary>
        public static void Deny()
        {
            PermissionPrompt prompt = RequirePrompt();
            RunOnUi(delegate
            {
                Prompt = null;
                Answer(prompt);
            });
        }

        static PermissionPrompt RequirePrompt()
        {
            if (Prompt == null)
                throw new InvalidOperationException("no permission prompt is showing");
            return Prompt;
        }

        public static void SetOnline(bool online)
        {
            Online = online;
        }

        internal static void SetAlarm(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
            lock (alarms)
            {
                alarms.RemoveAll(a => a.Operation == operation);
                alarms.Add(new Alarm(type, triggerAtMillis, intervalMillis, operation));
            }
        }

        internal static void CancelAlarms(PendingIntent operation)
        {
            lock (alarms)
                alarms.RemoveAll(a => a.Operation == operation);
        }

        /// <summary>
        /// The device's "alarm": time passes until every alarm set is due; each is delivered
        /// (a broadcast to its receiver, or an activity start). Repeating alarms stay set.
        /// Returns how many were delivered.
        /// </summary>
        public static int DeliverAlarms()
        {
            List<Alarm> due;
            lock (alarms)
            {
                due = alarms.ToList();
                alarms.RemoveAll(a => a.IntervalMillis <= 0);
            }
            RunOnUi(delegate
            {
                foreach (Alarm alarm in due)
                {
                    if (alarm.IntervalMillis > 0)
                        alarm.TriggerAtMillis += alarm.IntervalMillis;
                    Run(alarm.Operation.Send);
                }
            });
            return due.Count;
        }

        // What the device sees and acts on.

        /// <summary>
        /// The root views on the screen, top first: the open dialog's window, or the current
        /// activity's window.
        /// </summary>
        public static View ScreenRoot
        {
            get
            {
                Dialog dialog = CurrentDialog;
                if (dialog != null)
                    return dialog.Window.DecorView;
                Activity activity = CurrentActivity;
                return activity == null ? null : activity.Window.DecorView;
            }
        }

        /// <summary>
        /// The items of a list view as they are on the screen (null for a view that is no list).
        /// </summary>
        public static IList<View> ListItems(View list)
        {
            return list.ListItems;
        }

        /// <summary>
        /// The view with that id name on the screen (in item ITEM of a list when item >= 0), or
        /// null. Shown views come first; the options menu's action views are looked in last.
        /// </summary>
        public static View FindView(string idName, int item = -1)
        {
            View root = ScreenRoot;
            if (root == null)
                return null;
            List<View> found = new List<View>();
            if (item < 0)
                Collect(root, idName, found);
            else
            {
                foreach (View list in Lists(root))
                {
                    IList<View> items = list.ListItems;
                    if (item < items.Count)
                        Collect(items[item], idName, found);
                    if (found.Count > 0)
                        break;
                }
            }
            View shown = found.FirstOrDefault(v => v.IsShown);
            if (shown != null)
                return shown;
            if (found.Count > 0)
                return found[0];
            Activity activity = CurrentActivity;
            if (item < 0 && CurrentDialog == null && activity != null && activity.OptionsMenu != null)
            {
                int id = ResourceId("id", idName);
                IMenuItem menuItem = activity.OptionsMenu.FindItem(id);
                if (menuItem != null && menuItem.ActionView != null)
                    return menuItem.ActionView;
            }
            return null;
        }

        /// <summary>
        /// For a list nested in a list item (a home row's products): the view with that id name
        /// in item sub of the list inside item `item` of a list on the screen, else the inner list
        /// itself when the id names it, else null.
        /// </summary>
        public static View FindView(string idName, int item, int sub)
        {
            View root = ScreenRoot;
            if (root == null)
                return null;
            View named = null;
            foreach (View list in Lists(root))
            {
                IList<View> items = list.ListItems;
                if (item >= items.Count || items[item] == null)
                    continue;
                foreach (View inner in Lists(items[item]))
                {
                    List<View> found = new List<View>();
                    if (sub < inner.ListItems.Count)
                        Collect(inner.ListItems[sub], idName, found);
                    if (found.Count > 0)
                        return found.FirstOrDefault(v => v.IsShown) ?? found[0];
                    if (named == null && inner.Id != View.NoId && ResourceName(inner.Id) == idName)
                        named = inner;
                }
            }
            return named;
        }

        static void Collect(View view, string idName, List<View> found)
        {
            if (view.Id != View.NoId && ResourceName(view.Id) == idName)
                found.Add(view);
            ViewGroup group = view as ViewGroup;
            if (group == null)
                return;
            for (int i = 0; i < group.ChildCount; i++)
                Collect(group.GetChildAt(i), idName, found);
        }

        static IEnumerable<View> Lists(View view)
        {
            if (view.ListItems != null)
            {
                yield return view;
                yield break;
            }
            ViewGroup group = view as ViewGroup;
            if (group == null)
                yield break;
            for (int i = 0; i < group.ChildCount; i++)
            {
                foreach (View list in Lists(group.GetChildAt(i)))
                    yield return list;
            }
        }

        /// <summary>
        /// A tap: a focusable view takes focus, then its click listener runs; a tap inside a
        /// list item with no listener of its own taps the item.
        /// </summary>
        public static void Tap(View view)
        {
            RequireUsable(view);
            RunOnUi(delegate
            {
                if (view.Focusable)
                    view.RequestFocus();
                if (view.PerformClick())
                    return;
                for (View v = view; v != null; v = v.Parent as View)
                {
                    View parent = v.Parent as View;
                    if (parent != null && parent.ListItems != null && parent.ListItems.Contains(v))
                    {
                        parent.TapListItem(parent.ListItems.IndexOf(v));
                        return;
                    }
                    if (v != view && v.PerformClick())
                        return;
                }
            });
        }

        /// <summary>A long press.</summary>
        public static void Hold(View view)
        {
            RequireUsable(view);
            RunOnUi(delegate
            {
                if (view.PerformLongClick())
                    return;
                for (View v = view; v != null; v = v.Parent as View)
                {
                    View parent = v.Parent as View;
                    if (parent != null && parent.ListItems != null && parent.ListItems.Contains(v))
                    {
                        parent.HoldListItem(parent.ListItems.IndexOf(v));
                        return;
                    }
                }
            });
        }

        /// <summary>Typing: the view takes focus and its text becomes text.</summary>
        public static void Type(View view, string text)
        {
            RequireUsable(view);
            RunOnUi(delegate
            {
                view.RequestFocus();
                if (!view.TypeText(text))
                    throw new InvalidOperationException(ResourceName(view.Id) + " does not take text");
            });
        }

        /// <summary>A tap on item n (from 0) of a list view.</summary>
        public static void TapItem(View list, int n)
        {
            RequireItem(list, n);
            RunOnUi(delegate { list.TapListItem(n); });
        }

        /// <summary>A long press on item n (from 0) of a list view.</summary>
        public static void HoldItem(View list, int n)
        {
            RequireItem(list, n);
            RunOnUi(delegate { list.HoldListItem(n); });
        }

        static void RequireItem(View list, int n)
        {
            IList<View> items = list.ListItems;
            if (items == null)
                throw new InvalidOperationException(ResourceName(list.Id) + " is not a list");
            if (n < 0 || n >= items.Count)
                throw new InvalidOperationException(ResourceName(list.Id) + " has no item " + n);
        }

        static void RequireUsable(View view)
        {
            if (!view.IsShown)
                throw new InvalidOperationException(ResourceName(view.Id) + " is not showing");
            if (!view.Enabled)
                throw new InvalidOperationException(ResourceName(view.Id) + " is disabled");
        }

        /// <summary>The visible items of the current activity's options menu.</summary>
        public static IList<IMenuItem> MenuItems
        {
            get
            {
                Activity activity = CurrentActivity;
                if (activity == null || activity.OptionsMenu == null)
                    return new IMenuItem[0];
                List<IMenuItem> items = new List<IMenuItem>();
                for (int i = 0; i < activity.OptionsMenu.Size(); i++)
                {
                    IMenuItem item = activity.OptionsMenu.GetItem(i);
                    if (item.IsVisible)
                        items.Add(item);
                }
                return items;
            }
        }

        /// <summary>
        /// Chooses the menu item with that id name (or title): an item with an action view that
        /// listens for clicks gets the click, any other goes to OnOptionsItemSelected.
        /// </summary>
        public static void SelectMenuItem(string idNameOrTitle)
        {
            IMenuItem item = MenuItems.FirstOrDefault(i => ResourceName(i.ItemId) == idNameOrTitle)
                ?? MenuItems.FirstOrDefault(i => string.Equals(i.TitleFormatted, idNameOrTitle, StringComparison.OrdinalIgnoreCase));
            if (item == null)
                throw new InvalidOperationException("no menu item " + idNameOrTitle);
            if (!item.IsEnabled)
                throw new InvalidOperationException("menu item " + idNameOrTitle + " is disabled");
            Activity activity = CurrentActivity;
            RunOnUi(delegate
            {
                if (item.ActionView != null && item.ActionView.HasOnClickListeners)
                    item.ActionView.PerformClick();
                else
                    activity.OnOptionsItemSelected(item);
            });
        }

        /// <summary>
        /// Presses the open dialog's button (or list item) labelled label.
        /// </summary>
        public static void Press(string label)
        {
            Dialog dialog = CurrentDialog;
            if (dialog == null)
                throw new InvalidOperationException("no dialog is showing");
            Button button = dialog.Buttons.FirstOrDefault(b => Same(b.Text, label));
            if (button == null)
                button = AllViews(dialog.Window.DecorView).OfType<Button>().FirstOrDefault(b => b.IsShown && Same(b.Text, label));
            if (button != null)
            {
                Button pressed = button;
                RunOnUi(delegate { pressed.PerformClick(); });
                return;
            }
            ListView items = dialog.ItemList;
            if (items != null)
            {
                for (int i = 0; i < items.ChildCount; i++)
                {
                    TextView text = items.GetChildAt(i) as TextView;
                    if (text != null && Same(text.Text, label))
                    {
                        int position = i;
                        RunOnUi(delegate { items.TapListItem(position); });
                        return;
                    }
                }
            }
            throw new InvalidOperationException("the dialog has no button " + label);
        }

        static bool Same(string a, string b)
        {
            return string.Equals((a ?? "").Trim(), (b ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
        }

        internal static IEnumerable<View> AllViews(View view)
        {
            yield return view;
            ViewGroup group = view as ViewGroup;
            if (group == null)
                yield break;
            for (int i = 0; i < group.ChildCount; i++)
            {
                foreach (View child in AllViews(group.GetChildAt(i)))
                    yield return child;
            }
        }

        /// <summary>
        /// The back key: answers an open permission prompt with deny, cancels an open dialog,
        /// collapses an expanded action view, else goes to the activity.
        /// </summary>
        public static void Back()
        {
            if (Prompt != null)
            {
                Deny();
                return;
            }
            RunOnUi(delegate
            {
                Dialog dialog = CurrentDialog;
                if (dialog != null)
                    dialog.OnBackPressed();
                else if (CurrentActivity != null && !CollapseActionView(CurrentActivity))
                    CurrentActivity.OnBackPressed();
            });
        }

        /// <summary>The toolbar's up (navigation) button: it collapses an expanded action view first.</summary>
        public static void Up()
        {
            Activity activity = CurrentActivity;
            if (activity == null)
                throw new InvalidOperationException("no activity");
            RunOnUi(delegate
            {
                if (!CollapseActionView(activity))
                    activity.NavigateUp();
            });
        }

        static bool CollapseActionView(Activity activity)
        {
            if (activity.OptionsMenu == null)
                return false;
            for (int i = 0; i < activity.OptionsMenu.Size(); i++)
            {
                Android.Support.V7.Widget.SearchView search = activity.OptionsMenu.GetItem(i).ActionView as Android.Support.V7.Widget.SearchView;
                if (search != null && search.Collapse())
                    return true;
            }
            return false;
        }
    }
}
