// Stand-in for the device's touch screen and keys: runs one typed command against the Android
// stand-in (tap, type, back, the permission prompt, network, alarms ...), runs the UI thread until
// it is idle, and returns what appeared: toasts, notifications and crashes as they came, then the
// lines of the screen that are new (the whole screen after a change of activity or fragment).
namespace Device
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using Android.App;
    using Android.Content;
    using Android.Support.Design.Widget;
    using Android.Views;

    /// <summary>
    /// The device's command interpreter over the one app the Host runs. Only one shell at a time:
    /// the Host is process-wide.
    /// </summary>
    public sealed class Shell : IDisposable
    {
        const string Commands = "screen, type ID TEXT, tap ID [ITEM[.SUB]], hold ID [ITEM[.SUB]], item ID N[.SUB], menu [ID], press LABEL, back, up, allow, deny, offline, online, alarm, wait SECONDS, quit";

        readonly Assembly app;
        readonly string dataPath;
        readonly object gate = new object();
        readonly StringBuilder events = new StringBuilder();
        List<ScreenLine> shown = new List<ScreenLine>();

        public Shell(Assembly app, string dataPath)
        {
            this.app = app;
            this.dataPath = dataPath;
            Host.ToastShown += OnToast;
            Host.NotificationPosted += OnNotification;
            Host.Crashed += OnCrash;
            Host.OutwardIntent += OnOutwardIntent;
        }

        /// <summary>True after quit, or when the app has closed its last activity.</summary>
        public bool Ended { get; private set; }

        /// <summary>
        /// Starts the app as Android does (the [Application] class, then the launcher activity),
        /// on a device with or without a network connection, and returns the first screen.
        /// </summary>
        public string Start(bool online = true)
        {
            NewProcess();
            Host.Load(app, dataPath);
            Host.SetOnline(online);
            Host.Start();
            return Output(true, true);
        }

        /// <summary>
        /// The app's static fields as a new process has them, taken at the first start.
        /// </summary>
        static List<KeyValuePair<FieldInfo, object>> initialStatics;

        /// <summary>
        /// Android starts the app in a new process, so the app's own static state (its assembly's
        /// and those of its own libraries, named after it) starts afresh: each static field gets
        /// back the value it had at the first start in this process, and a field that held an
        /// object made by a plain constructor (an empty cart, say) gets a new one.
        /// </summary>
        void NewProcess()
        {
            if (initialStatics == null)
            {
                string name = app.GetName().Name + ".";
                var own = new[] { app }.Concat(app.GetReferencedAssemblies().Where(a => a.Name.StartsWith(name, StringComparison.Ordinal)).Select(Assembly.Load));
                initialStatics = new List<KeyValuePair<FieldInfo, object>>();
                foreach (Type type in own.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters))
                {
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsLiteral && !field.IsInitOnly)
                            initialStatics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
                    }
                }
                return;
            }
            foreach (var pair in initialStatics)
            {
                object value = pair.Value;
                if (value != null && !(value is string) && !(value is Delegate) && !(value is Array) && !value.GetType().IsValueType && value.GetType().GetConstructor(Type.EmptyTypes) != null)
                    value = Activator.CreateInstance(value.GetType());
                pair.Key.SetValue(null, value);
            }
        }

        /// <summary>
        /// Runs one command line and returns what it printed (lines ending in a newline).
        /// </summary>
        public string Run(string command)
        {
            string line = (command ?? "").Trim();
            if (line.Length == 0)
                return "";
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            bool full;
            try
            {
                full = Do(verb.ToLowerInvariant(), rest);
            }
            catch (Exception e)
            {
                if (!(e is InvalidOperationException || e is FormatException || e is ArgumentException))
                    throw;
                return Output(false, true, "error: " + e.Message);
            }
            if (Ended)
                return "";
            bool idle = Host.Pump();
            return Output(full, idle);
        }

        /// <summary>
        /// Carries out a command; true when the whole screen is to be printed.
        /// </summary>
        bool Do(string verb, string rest)
        {
            string[] words = rest.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (verb)
            {
                case "screen":
                    return true;
                case "type":
                    {
                        if (words.Length < 1)
                            throw new FormatException("usage: type ID TEXT");
                        string text = rest.Substring(words[0].Length).TrimStart();
                        View view = Find(words[0]);
                        TextInputLayout input = view as TextInputLayout;
                        if (input != null && input.EditText != null)
                            view = input.EditText;
                        Host.Type(view, text);
                        return false;
                    }
                case "tap":
                case "hold":
                    {
                        if (words.Length < 1 || words.Length > 2)
                            throw new FormatException("usage: " + verb + " ID [ITEM[.SUB]]");
                        int sub = -1;
                        int item = words.Length == 2 ? Number(words[1], out sub) : -1;
                        View view = item < 0 ? Find(words[0]) : sub < 0 ? Host.FindView(words[0], item) : Host.FindView(words[0], item, sub);
                        ViewGroup row = view == null && sub < 0 ? Find(words[0]) as ViewGroup : null;
                        // A layout that is no list (a row of page buttons ...): its item-th child.
                        if (row != null && row.ListItems == null && item < row.ChildCount)
                            view = row.GetChildAt(item);
                        if (view != null && sub >= 0 && view.ListItems != null && Host.ResourceName(view.Id) == words[0])
                        {
                            if (verb == "tap")
                                Host.TapItem(view, sub);
                            else
                                Host.HoldItem(view, sub);
                        }
                        else if (view == null)
                        {
                            if (sub >= 0)
                                throw new InvalidOperationException("item " + item + "." + sub + " has no " + words[0]);
                            View list = Find(words[0]);
                            if (list.ListItems == null)
                                throw new InvalidOperationException("item " + item + " has no " + words[0]);
                            if (verb == "tap")
                                Host.TapItem(list, item);
                            else
                                Host.HoldItem(list, item);
                        }
                        else if (verb == "tap")
                            Host.Tap(view);
                        else
                            Host.Hold(view);
                        return false;
                    }
                case "item":
                    {
                        if (words.Length != 2)
                            throw new FormatException("usage: item ID N[.SUB]");
                        int sub;
                        int n = Number(words[1], out sub);
                        if (sub < 0)
                        {
                            Host.TapItem(Find(words[0]), n);
                            return false;
                        }
                        View list = Host.FindView(words[0], n, sub);
                        if (list == null || list.ListItems == null || Host.ResourceName(list.Id) != words[0])
                            throw new InvalidOperationException("item " + n + " has no list " + words[0]);
                        Host.TapItem(list, sub);
                        return false;
                    }
                case "menu":
                    if (rest.Length == 0)
                    {
                        IList<IMenuItem> items = Host.MenuItems;
                        Note(items.Count == 0 ? "menu: (none)" : "menu:");
                        foreach (IMenuItem item in items)
                            Note("  " + Screen.MenuItem(item));
                        return false;
                    }
                    Host.SelectMenuItem(rest);
                    return false;
                case "press":
                    if (rest.Length == 0)
                        throw new FormatException("usage: press LABEL");
                    Host.Press(rest);
                    return false;
                case "back":
                    Host.Back();
                    return false;
                case "up":
                    Host.Up();
                    return false;
                case "allow":
                    Host.Allow();
                    return false;
                case "deny":
                    Host.Deny();
                    return false;
                case "offline":
                case "online":
                    Host.SetOnline(verb == "online");
                    Note("network: " + verb);
                    return false;
                case "alarm":
                    {
                        int delivered = Host.DeliverAlarms();
                        Note(delivered == 1 ? "alarm: 1 delivered" : "alarm: " + delivered + " delivered");
                        return false;
                    }
                case "wait":
                    {
                        double seconds;
                        if (words.Length != 1 || !double.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                            throw new FormatException("usage: wait SECONDS");
                        Host.Wait((int)(seconds * 1000));
                        return false;
                    }
                case "quit":
                    Host.Exit();
                    Ended = true;
                    return false;
                default:
                    throw new FormatException("unknown command " + verb + "; commands: " + Commands);
            }
        }

        static View Find(string idName)
        {
            View view = Host.FindView(idName);
            if (view == null)
                throw new InvalidOperationException("no " + idName + " on the screen");
            return view;
        }

        /// <summary>
        /// An item number, or ITEM.SUB: item SUB of the list inside item ITEM (sub is -1 without one).
        /// </summary>
        static int Number(string text, out int sub)
        {
            sub = -1;
            int dot = text.IndexOf('.');
            if (dot < 0)
                return Number(text);
            sub = Number(text.Substring(dot + 1));
            return Number(text.Substring(0, dot));
        }

        static int Number(string text)
        {
            int n;
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) || n < 0)
                throw new FormatException(text + " is not an item number");
            return n;
        }

        /// <summary>
        /// What appeared: the events noted, then the whole screen (when asked, or when the
        /// activity or its fragments changed) or else the screen lines that are new, each under
        /// the lines it is indented under; dialogs and prompts that went are named.
        /// </summary>
        string Output(bool full, bool idle, string first = null)
        {
            StringBuilder text = new StringBuilder();
            if (first != null)
                text.AppendLine(first);
            lock (gate)
            {
                text.Append(events);
                events.Clear();
            }
            List<ScreenLine> now = Screen.Read();
            List<ScreenLine> before = shown;
            shown = now;
            if (Host.CurrentActivity == null && Host.Exited)
                Ended = true;
            if (full || before.Count == 0 || before[0].Text != now[0].Text)
            {
                foreach (ScreenLine line in now)
                    text.AppendLine(line.ToString());
            }
            else if (first == null)
            {
                foreach (ScreenLine line in before.Skip(1))
                {
                    if (line.Depth == 0 && !now.Any(l => l.Key == line.Key))
                        text.AppendLine("closed: " + line.Text);
                }
                Dictionary<string, int> old = new Dictionary<string, int>();
                foreach (ScreenLine line in before)
                {
                    int count;
                    old.TryGetValue(line.Key, out count);
                    old[line.Key] = count + 1;
                }
                HashSet<ScreenLine> printed = new HashSet<ScreenLine>();
                foreach (ScreenLine line in now)
                {
                    int count;
                    if (old.TryGetValue(line.Key, out count) && count > 0)
                    {
                        old[line.Key] = count - 1;
                        continue;
                    }
                    List<ScreenLine> chain = new List<ScreenLine>();
                    for (ScreenLine l = line; l != null && !printed.Contains(l); l = l.Parent)
                        chain.Insert(0, l);
                    foreach (ScreenLine l in chain)
                    {
                        text.AppendLine(l.ToString());
                        printed.Add(l);
                    }
                }
            }
            if (text.Length == 0)
                text.AppendLine("(no change)");
            if (!idle)
                text.AppendLine("(still busy after " + Host.PumpLimitMilliseconds / 1000 + " s)");
            return text.ToString();
        }

        void Note(string line)
        {
            lock (gate)
                events.AppendLine(line);
        }

        void OnToast(string text)
        {
            Note("toast: " + text);
        }

        void OnNotification(Notification notification)
        {
            Note("notification: " + notification);
        }

        void OnOutwardIntent(Intent intent)
        {
            Note("intent for another app: " + intent);
        }

        /// <summary>
        /// An exception escaped the app: its type, message and the method it came from.
        /// </summary>
        void OnCrash(Exception e)
        {
            string where = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("at "));
            if (where != null && where.IndexOf(" in ") > 0)
                where = where.Substring(0, where.IndexOf(" in "));
            Note("crash: " + e.GetType().FullName + ": " + e.Message + (where == null ? "" : " (" + where + ")"));
        }

        public void Dispose()
        {
            Host.ToastShown -= OnToast;
            Host.NotificationPosted -= OnNotification;
            Host.Crashed -= OnCrash;
            Host.OutwardIntent -= OnOutwardIntent;
        }
    }
}
