// Stand-in for Mono.Android's Android.Views menus: IMenu, IMenuItem, MenuInflater (reading the
// app's Resources/menu XML), and ISubMenu.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public interface IMenu : Android.Runtime.IJavaObject
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        ISubMenu AddSubMenu(string title);
        void RemoveItem(int id);
        void Clear();
        bool HasVisibleItems { get; }
    }

    public interface ISubMenu : IMenu
    {
        IMenuItem Item { get; }
    }

    public interface IMenuItem : Android.Runtime.IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        string TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        bool IsCheckable { get; }
        bool HasSubMenu { get; }
        ISubMenu SubMenu { get; }
        View ActionView { get; }
        Drawable Icon { get; }
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetChecked(bool isChecked);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(int title);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetActionView(View view);
        IMenuItem SetActionView(int resId);
        IMenuItem SetShowAsAction(ShowAsAction actionEnum);
    }

    [Flags]
    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1,
        Always = 2,
        WithText = 4,
        CollapseActionView = 8
    }

    /// <summary>
    /// A menu: items in the order added.
    /// </summary>
    internal class Menu : Java.Lang.Object, IMenu
    {
        readonly Context context;
        readonly List<MenuItem> items = new List<MenuItem>();

        public Menu(Context context)
        {
            this.context = context;
        }

        internal Context Context
        {
            get { return context; }
        }

        internal IList<MenuItem> Items
        {
            get { return items; }
        }

        public int Size()
        {
            return items.Count;
        }

        public IMenuItem GetItem(int index)
        {
            return items[index];
        }

        public IMenuItem FindItem(int id)
        {
            foreach (MenuItem item in items)
            {
                if (item.ItemId == id)
                    return item;
                if (item.SubMenuImpl != null)
                {
                    IMenuItem found = item.SubMenuImpl.FindItem(id);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        public IMenuItem Add(string title)
        {
            return Add(0, 0, 0, title);
        }

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            MenuItem item = new MenuItem(this, groupId, itemId, order, title);
            items.Add(item);
            return item;
        }

        public ISubMenu AddSubMenu(string title)
        {
            MenuItem item = (MenuItem)Add(title);
            item.SubMenuImpl = new SubMenu(context, item);
            return item.SubMenuImpl;
        }

        public void RemoveItem(int id)
        {
            items.RemoveAll(i => i.ItemId == id);
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool HasVisibleItems
        {
            get { return items.Any(i => i.IsVisible); }
        }
    }

    internal sealed class SubMenu : Menu, ISubMenu
    {
        readonly MenuItem item;

        public SubMenu(Context context, MenuItem item) : base(context)
        {
            this.item = item;
        }

        public IMenuItem Item
        {
            get { return item; }
        }
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        readonly Menu menu;
        bool visible = true;
        bool enabled = true;

        public MenuItem(Menu menu, int groupId, int itemId, int order, string title)
        {
            this.menu = menu;
            GroupId = groupId;
            ItemId = itemId;
            Order = order;
            TitleFormatted = title;
        }

        public int ItemId { get; private set; }
        public int GroupId { get; private set; }
        public int Order { get; private set; }
        public string TitleFormatted { get; private set; }
        public bool IsChecked { get; private set; }
        public bool IsCheckable { get; private set; }
        public View ActionView { get; private set; }
        public Drawable Icon { get; private set; }
        public ShowAsAction ShowAs { get; private set; }
        internal SubMenu SubMenuImpl;

        public bool IsVisible
        {
            get { return visible; }
        }

        public bool IsEnabled
        {
            get { return enabled; }
        }

        public bool HasSubMenu
        {
            get { return SubMenuImpl != null; }
        }

        public ISubMenu SubMenu
        {
            get { return SubMenuImpl; }
        }

        public IMenuItem SetVisible(bool visible)
        {
            this.visible = visible;
            return this;
        }

        public IMenuItem SetEnabled(bool enabled)
        {
            this.enabled = enabled;
            return this;
        }

        public IMenuItem SetChecked(bool isChecked)
        {
            IsChecked = isChecked;
            return this;
        }

        public IMenuItem SetCheckable(bool checkable)
        {
            IsCheckable = checkable;
            return this;
        }

        public IMenuItem SetTitle(string title)
        {
            TitleFormatted = title;
            return this;
        }

        public IMenuItem SetTitle(int title)
        {
            TitleFormatted = menu.Context.GetString(title);
            return this;
        }

        public IMenuItem SetIcon(int iconRes)
        {
            Icon = new ResourceDrawable(iconRes);
            return this;
        }

        public IMenuItem SetIcon(Drawable icon)
        {
            Icon = icon;
            return this;
        }

        public IMenuItem SetActionView(View view)
        {
            ActionView = view;
            if (view != null)
                view.DispatchAttached();
            return this;
        }

        public IMenuItem SetActionView(int resId)
        {
            return SetActionView(LayoutInflater.From(menu.Context).Inflate(resId, null));
        }

        public IMenuItem SetShowAsAction(ShowAsAction actionEnum)
        {
            ShowAs = actionEnum;
            return this;
        }

        public override string ToString()
        {
            return TitleFormatted;
        }
    }

    /// <summary>
    /// Fills a menu from Resources/menu/NAME.xml: item id, title, icon, visible, enabled,
    /// showAsAction, actionLayout and actionViewClass; nested menus become sub-menus.
    /// </summary>
    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;

        public MenuInflater(Context context)
        {
            this.context = context;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            Fill(Host.Table.Xml(menuRes), menu);
        }

        void Fill(XElement root, IMenu menu)
        {
            XNamespace android = ResourceTable.AndroidNs;
            XNamespace app = ResourceTable.AppNs;
            foreach (XElement element in root.Elements())
            {
                if (element.Name.LocalName == "group")
                {
                    Fill(element, menu);
                    continue;
                }
                if (element.Name.LocalName != "item")
                    continue;
                string id = (string)element.Attribute(android + "id");
                string title = (string)element.Attribute(android + "title");
                IMenuItem item = menu.Add(0, id == null ? 0 : Host.Table.IdOfReference(id), 0, title == null ? null : Host.Table.Text(title));
                string value;
                if ((value = (string)element.Attribute(android + "icon")) != null && value.StartsWith("@", StringComparison.Ordinal))
                    item.SetIcon(Host.Table.IdOfReference(value));
                if ((value = (string)element.Attribute(android + "visible")) != null)
                    item.SetVisible(value != "false");
                if ((value = (string)element.Attribute(android + "enabled")) != null)
                    item.SetEnabled(value != "false");
                if ((value = (string)element.Attribute(android + "checkable")) != null)
                    item.SetCheckable(value == "true");
                if ((value = (string)element.Attribute(app + "showAsAction") ?? (string)element.Attribute(android + "showAsAction")) != null)
                    item.SetShowAsAction(value.Contains("always") ? ShowAsAction.Always : value.Contains("ifRoom") ? ShowAsAction.IfRoom : ShowAsAction.Never);
                if ((value = (string)element.Attribute(app + "actionLayout") ?? (string)element.Attribute(android + "actionLayout")) != null)
                    item.SetActionView(Host.Table.IdOfReference(value));
                if ((value = (string)element.Attribute(app + "actionViewClass") ?? (string)element.Attribute(android + "actionViewClass")) != null)
                {
                    Type type = LayoutInflater.ResolveViewType(value);
                    if (type == null)
                        throw new InflateException("menu: unknown actionViewClass " + value);
                    item.SetActionView((View)Activator.CreateInstance(type, context));
                }
                XElement sub = element.Element("menu");
                if (sub != null)
                {
                    MenuItem owner = (MenuItem)item;
                    owner.SubMenuImpl = new SubMenu(context, owner);
                    Fill(sub, owner.SubMenuImpl);
                }
            }
        }
    }
}
