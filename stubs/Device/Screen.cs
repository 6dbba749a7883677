// Stand-in for the device's display: what a person would see on the screen, as plain text lines.
// The current activity and its fragments, every visible view that has an id or text (id name,
// type, text, hint, error, states), list items numbered, the options menu, then the open dialog
// and the system's permission prompt.
namespace Device
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Text.RegularExpressions;
    using Android.App;
    using Android.Support.Design.Widget;
    using Android.Support.V4.View;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Android.Webkit;
    using Android.Widget;

    /// <summary>
    /// One line of the screen; Parent is the line it is indented under (null at the top).
    /// </summary>
    public sealed class ScreenLine
    {
        public ScreenLine(string text, ScreenLine parent)
        {
            Text = text;
            Parent = parent;
            Depth = parent == null ? 0 : parent.Depth + 1;
            Key = (parent == null ? "" : parent.Key + "\n") + Text;
        }

        public string Text { get; private set; }
        public ScreenLine Parent { get; private set; }
        public int Depth { get; private set; }

        /// <summary>The line with the lines above it: the same text under another parent is another line.</summary>
        public string Key { get; private set; }

        public override string ToString()
        {
            return new string(' ', 2 * Depth) + Text;
        }
    }

    /// <summary>
    /// Reads the screen off the Android stand-in's Host.
    /// </summary>
    public static class Screen
    {
        /// <summary>
        /// The current activity with its shown fragments, e.g. "BaseFragmentActivity  fragment ForgotPasswordFragment".
        /// </summary>
        public static string Title()
        {
            Activity activity = Host.CurrentActivity;
            if (activity == null)
                return Host.Exited ? "(the app has exited)" : "(no activity)";
            List<string> fragments = new List<string>();
            foreach (FragmentEngine engine in activity.FragmentEngines)
            {
                foreach (IHostedFragment fragment in engine.Added)
                {
                    if (fragment.Record.View != null && fragment.Record.View.IsShown)
                        fragments.Add(fragment.GetType().Name);
                }
            }
            return activity.GetType().Name + (fragments.Count == 0 ? "" : "  fragment " + string.Join(", ", fragments));
        }

        /// <summary>
        /// Every line of the screen, top first.
        /// </summary>
        public static List<ScreenLine> Read()
        {
            List<ScreenLine> lines = new List<ScreenLine>();
            ScreenLine top = new ScreenLine(Title(), null);
            lines.Add(top);
            Activity activity = Host.CurrentActivity;
            if (activity != null)
            {
                AddChildren(lines, activity.Window.DecorView, top);
                IList<IMenuItem> menu = Host.MenuItems;
                if (menu.Count > 0)
                    lines.Add(new ScreenLine("menu: " + string.Join(", ", menu.Select(MenuItem)), top));
            }
            foreach (Dialog dialog in Host.Dialogs)
            {
                ScreenLine header = new ScreenLine("dialog" + (dialog.TitleText == null ? "" : " " + Quote(dialog.TitleText)), null);
                lines.Add(header);
                if (!string.IsNullOrEmpty(dialog.MessageText))
                    lines.Add(new ScreenLine(Quote(dialog.MessageText), header));
                AddChildren(lines, dialog.Window.DecorView, header);
                if (dialog.Buttons.Count > 0)
                    lines.Add(new ScreenLine("buttons: " + string.Join(" ", dialog.Buttons.Select(b => "[" + b.Text + "]")), header));
            }
            PermissionPrompt prompt = Host.Prompt;
            if (prompt != null)
            {
                ScreenLine header = new ScreenLine("permission prompt  (allow / deny)", null);
                lines.Add(header);
                lines.Add(new ScreenLine(string.Join(", ", prompt.Permissions.Select(p => p.Substring(p.LastIndexOf('.') + 1))), header));
            }
            return lines;
        }

        /// <summary>One menu item: its id name, title and the texts of its action view.</summary>
        public static string MenuItem(IMenuItem item)
        {
            string text = Host.ResourceName(item.ItemId) ?? item.ItemId.ToString();
            if (!string.IsNullOrEmpty(item.TitleFormatted))
                text += " " + Quote(item.TitleFormatted);
            if (item.ActionView != null)
            {
                string inside = Flatten(item.ActionView);
                if (inside.Length > 0)
                    text += " (" + inside + ")";
            }
            if (!item.IsEnabled)
                text += " disabled";
            return text;
        }

        static void AddChildren(List<ScreenLine> lines, View view, ScreenLine parent)
        {
            ViewGroup group = view as ViewGroup;
            if (group == null)
                return;
            for (int i = 0; i < group.ChildCount; i++)
                Add(lines, group.GetChildAt(i), parent);
        }

        /// <summary>
        /// A visible view: its line when it has an id or text, then what it holds (a list's items
        /// numbered, a pager's current page, a layout's children).
        /// </summary>
        static void Add(List<ScreenLine> lines, View view, ScreenLine parent)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            IList<View> items = view.ListItems;
            ScreenLine line = parent;
            if (Shows(view) || items != null)
            {
                line = new ScreenLine(Describe(view, true), parent);
                lines.Add(line);
            }
            ViewPager pager = view as ViewPager;
            if (pager != null)
            {
                if (pager.CurrentPage < items.Count && items[pager.CurrentPage] != null)
                    Add(lines, items[pager.CurrentPage], line);
                return;
            }
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    List<View> lists = new List<View>();
                    ScreenLine itemLine = new ScreenLine(i + ". " + Flatten(items[i], lists), line);
                    lines.Add(itemLine);
                    foreach (View list in lists)
                        Add(lines, list, itemLine);
                }
                return;
            }
            AddChildren(lines, view, line);
        }

        /// <summary>Whether the view gets a line of its own: it has an id or shows text.</summary>
        static bool Shows(View view)
        {
            if (view.Id != View.NoId && Host.ResourceName(view.Id) != null)
                return true;
            TextView text = view as TextView;
            return text != null && (!string.IsNullOrEmpty(text.Text) || !string.IsNullOrEmpty(text.Hint));
        }

        /// <summary>
        /// One list item on one line: its texts (with their id names), images and states, and
        /// the id names of the views in it that take a tap. Lists inside it are put in lists.
        /// </summary>
        public static string Flatten(View item, List<View> lists = null)
        {
            List<string> parts = new List<string>();
            Flatten(item, parts, lists);
            return string.Join("  ", parts);
        }

        static void Flatten(View view, List<string> parts, List<View> lists)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            if (lists != null && view.ListItems != null)
            {
                lists.Add(view);
                return;
            }
            string text = Describe(view, false);
            string id = view.Id == View.NoId ? null : Host.ResourceName(view.Id);
            if (text.Length > 0 && (text != id || view.HasOnClickListeners))
                parts.Add(text);
            ViewGroup group = view as ViewGroup;
            if (group == null)
                return;
            for (int i = 0; i < group.ChildCount; i++)
                Flatten(group.GetChildAt(i), parts, lists);
        }

        /// <summary>
        /// The view's id name, type (when asked), text and states, e.g.
        /// login_password  EditText  "****"  hint "Password"  password.
        /// </summary>
        public static string Describe(View view, bool withType)
        {
            List<string> parts = new List<string>();
            string id = view.Id == View.NoId ? null : Host.ResourceName(view.Id);
            if (id != null)
                parts.Add(id);
            if (withType)
                parts.Add(view.GetType().Name);
            TextView text = view as TextView;
            if (text != null)
            {
                if (text.IsPassword && text.Text.Length > 0)
                    parts.Add(Quote(new string('*', text.Text.Length)));
                else if (text.Text.Length > 0)
                    parts.Add(Quote(text.Text));
                if (!string.IsNullOrEmpty(text.Hint))
                    parts.Add("hint " + Quote(text.Hint));
                if (text.IsPassword)
                    parts.Add("password");
                if (text.Error != null)
                    parts.Add("error " + Quote(text.Error));
            }
            CompoundButton check = view as CompoundButton;
            if (check != null)
                parts.Add(check.Checked ? "checked" : "unchecked");
            TextInputLayout input = view as TextInputLayout;
            if (input != null)
            {
                if (!string.IsNullOrEmpty(input.Hint))
                    parts.Add("hint " + Quote(input.Hint));
                if (input.Error != null)
                    parts.Add("error " + Quote(input.Error));
            }
            Toolbar toolbar = view as Toolbar;
            if (toolbar != null && !string.IsNullOrEmpty(toolbar.Title))
                parts.Add("title " + Quote(toolbar.Title));
            SearchView search = view as SearchView;
            if (search != null && !string.IsNullOrEmpty(search.Query))
                parts.Add("query " + Quote(search.Query));
            ImageView image = view as ImageView;
            if (image != null && image.ImageSource != null)
                parts.Add("image " + ShortSource(image.ImageSource));
            WebView web = view as WebView;
            if (web != null && web.Url != null)
                parts.Add("url " + web.Url);
            if (web != null && web.Html != null)
                parts.Add("text " + Quote(PageText(web.Html)));
            ViewPager pager = view as ViewPager;
            if (pager != null && pager.ListItems.Count > 0)
                parts.Add("page " + pager.CurrentPage + " of " + pager.ListItems.Count);
            AbsSpinner spinner = view as AbsSpinner;
            if (spinner != null && spinner.SelectedItemPosition >= 0)
                parts.Add("selected " + spinner.SelectedItemPosition);
            IList<View> items = view.ListItems;
            if (items != null && pager == null)
                parts.Add(items.Count == 1 ? "1 item" : items.Count + " items");
            if (!view.Enabled)
                parts.Add("disabled");
            return string.Join("  ", parts);
        }

        /// <summary>
        /// An image's source, short: a URL's last query value or file name (the picture's name).
        /// </summary>
        static string ShortSource(string source)
        {
            if (!source.StartsWith("http://") && !source.StartsWith("https://"))
                return source;
            string last = source.Substring(source.LastIndexOfAny(new char[] { '/', '=' }) + 1);
            return last.Length == 0 ? source : last;
        }

        /// <summary>
        /// The words an HTML page shows: its tags dropped, entities decoded, spaces collapsed.
        /// </summary>
        static string PageText(string html)
        {
            string text = Regex.Replace(html, "<[^>]*>", " ");
            return Regex.Replace(WebUtility.HtmlDecode(text), "\\s+", " ").Trim();
        }

        /// <summary>The text in double quotes, on one line.</summary>
        public static string Quote(string text)
        {
            return "\"" + text.Replace("\r", "").Replace("\n", " / ") + "\"";
        }
    }
}
