// Stand-in for Mono.Android's Android.Views menus: IMenu, IMenuItem and MenuInflater (reading
// the app's Resources/menu XML).
using System;
using System.Collections.Generic;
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
        IMenuItem Add(int groupId, int itemId, int order, string title);
    }

    public interface IMenuItem : Android.Runtime.IJavaObject
    {
        int ItemId { get; }
        string TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        View ActionView { get; }
        Drawable Icon { get; }
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetTitle(string title);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetActionView(View view);
        IMenuItem SetActionView(int resId);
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
            }
            return null;
        }

        /// <summary>
        /// The groupId and order arguments are ignored in this stub, which appends each item at the
        /// end, whereas Android keeps the group and places items by their order value.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            MenuItem item = new MenuItem(this, itemId, title);
            items.Add(item);
            return item;
        }
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        readonly Menu menu;
        bool visible = true;
        bool enabled = true;

        public MenuItem(Menu menu, int itemId, string title)
        {
            this.menu = menu;
            ItemId = itemId;
            TitleFormatted = title;
        }

        public int ItemId { get; private set; }
        public string TitleFormatted { get; private set; }
        public View ActionView { get; private set; }
        public Drawable Icon { get; private set; }

        public bool IsVisible
        {
            get { return visible; }
        }

        public bool IsEnabled
        {
            get { return enabled; }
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

        public IMenuItem SetTitle(string title)
        {
            TitleFormatted = title;
            return this;
        }

        public IMenuItem SetIcon(int iconRes)
        {
            Icon = new ResourceDrawable(iconRes);
            return this;
        }

        public IMenuItem SetActionView(View view)
        {
            ActionView = view;
            // This stub marks the action view attached as soon as it is set, whereas on Android it
            // is attached only when the item is shown in an app bar.
            if (view != null)
                view.DispatchAttached();
            return this;
        }

        public IMenuItem SetActionView(int resId)
        {
            return SetActionView(LayoutInflater.From(menu.Context).Inflate(resId, null));
        }

        public override string ToString()
        {
            return TitleFormatted;
        }
    }

    /// <summary>
    /// Fills a menu from Resources/menu/NAME.xml: item id, title, icon, visible, enabled,
    /// actionLayout and actionViewClass.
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

        /// <summary>
        /// This stub reads neither group attributes nor an item's nested submenu, and of an item's
        /// attributes it reads only those below, whereas Android's MenuInflater also applies group
        /// settings, builds submenus and reads attributes such as showAsAction and checkable.
        /// </summary>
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
                if ((value = (string)element.Attribute(app + "actionLayout") ?? (string)element.Attribute(android + "actionLayout")) != null)
                    item.SetActionView(Host.Table.IdOfReference(value));
                if ((value = (string)element.Attribute(app + "actionViewClass") ?? (string)element.Attribute(android + "actionViewClass")) != null)
                {
                    Type type = LayoutInflater.ResolveViewType(value);
                    if (type == null)
                        throw new InflateException("menu: unknown actionViewClass " + value);
                    item.SetActionView((View)Activator.CreateInstance(type, context));
                }
            }
        }
    }
}
