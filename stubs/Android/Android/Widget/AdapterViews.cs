// Stand-in for Mono.Android's adapter views: AdapterView, AbsListView, ListView,
// ExpandableListView, AbsSpinner, Spinner and AutoCompleteTextView. They build their item views
// through their adapter when it is set or notified (so the items are on the screen as child
// views) and raise their item events when the device taps an item.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// A list's item build (adapter views and RecyclerView): a change that comes while the items
    /// are being built does not build inside the build, it has the build run again after it.
    /// </summary>
    internal sealed class RebuildGuard
    {
        bool building;
        bool dirty;

        /// <summary>
        /// Runs build until no change came during it; false when a build was already running
        /// (it is then only told to run again).
        /// </summary>
        public bool Run(Action build)
        {
            if (building)
            {
                dirty = true;
                return false;
            }
            building = true;
            try
            {
                do
                {
                    dirty = false;
                    build();
                }
                while (dirty);
            }
            finally
            {
                building = false;
            }
            return true;
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        DataSetObserver observer;
        IAdapter observed;
        readonly RebuildGuard rebuilding = new RebuildGuard();

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AdapterView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The adapter, whatever its kind.</summary>
        internal abstract IAdapter AnyAdapter { get; }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public IOnItemClickListener OnItemClickListener { get; set; }
        public int Count
        {
            get { return AnyAdapter == null ? 0 : AnyAdapter.Count; }
        }

        public int SelectedItemPosition { get; internal set; }

        public Java.Lang.Object SelectedItem
        {
            get { return SelectedItemPosition < 0 || SelectedItemPosition >= Count ? null : AnyAdapter.GetItem(SelectedItemPosition); }
        }

        public long GetItemIdAtPosition(int position)
        {
            return AnyAdapter == null || position < 0 || position >= Count ? long.MinValue : AnyAdapter.GetItemId(position);
        }

        /// <summary>
        /// The position of the item that holds view (the item's own view or one inside it).
        /// </summary>
        public virtual int GetPositionForView(View view)
        {
            for (View v = view; v != null; v = v.Parent as View)
            {
                if (v.Parent == this)
                    return IndexOfChild(v);
            }
            return -1;
        }

        public virtual void SetSelection(int position)
        {
            Select(position);
        }

        /// <summary>
        /// ItemSelected is raised at once on every call, even for the position already selected,
        /// and a negative position raises nothing. Android reports a selection after layout and
        /// only when the selected position or id changes, and calls onNothingSelected when there is
        /// none.
        /// </summary>
        internal void Select(int position)
        {
            SelectedItemPosition = position;
            if (position < 0)
                return;
            View view = ItemView(position);
            long id = GetItemIdAtPosition(position);
            if (ItemSelected != null)
                ItemSelected(this, new ItemSelectedEventArgs(this, view, position, id));
        }

        /// <summary>
        /// The view of the item at position, as built for the screen.
        /// </summary>
        internal virtual View ItemView(int position)
        {
            return GetChildAt(position);
        }

        /// <summary>
        /// Calls the item click listener and ItemClick handlers; true when there was one.
        /// </summary>
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            bool handled = false;
            if (OnItemClickListener != null)
            {
                OnItemClickListener.OnItemClick(this, view, position, id);
                handled = true;
            }
            if (ItemClick != null)
            {
                ItemClick(this, new ItemClickEventArgs(this, view, position, id));
                handled = true;
            }
            return handled;
        }

        /// <summary>
        /// The device taps item position of the list.
        /// </summary>
        internal virtual void TapItem(int position)
        {
            View view = ItemView(position);
            PerformItemClick(view, position, GetItemIdAtPosition(position));
        }

        internal virtual void HoldItem(int position)
        {
            View view = ItemView(position);
            // Only the item view's own long click runs here. Android's list offers a held item to
            // its item long-click listener and, if that does not handle it, to the context menu.
            if (view != null)
                view.PerformLongClick();
        }

        internal override IList<View> ListItems
        {
            get
            {
                List<View> items = new List<View>();
                for (int i = 0; i < ChildCount; i++)
                    items.Add(GetChildAt(i));
                return items;
            }
        }

        internal override void TapListItem(int n)
        {
            TapItem(n);
        }

        internal override void HoldListItem(int n)
        {
            HoldItem(n);
        }

        /// <summary>
        /// Watches the adapter and builds the items now.
        /// </summary>
        internal void Observe(IAdapter adapter)
        {
            if (observed != null && observer != null)
                observed.UnregisterDataSetObserver(observer);
            observed = adapter;
            if (observer == null)
                observer = new ActionObserver(Rebuild);
            if (adapter != null)
                adapter.RegisterDataSetObserver(observer);
            Rebuild();
        }

        /// <summary>
        /// Builds every item view afresh through the adapter (a change during the build builds
        /// again after it).
        /// </summary>
        internal void Rebuild()
        {
            if (rebuilding.Run(delegate { RemoveAllViews(); BuildItems(); }))
                AfterRebuild();
        }

        internal virtual void BuildItems()
        {
            IAdapter adapter = AnyAdapter;
            if (adapter == null)
                return;
            int count = adapter.Count;
            // Every item gets a view up front, with null as convertView, and stays a child.
            // Android's list views create views only for visible positions during layout and
            // recycle them.
            for (int i = 0; i < count; i++)
                AddView(adapter.GetView(i, null, this));
        }

        internal virtual void AfterRebuild()
        {
        }

        public interface IOnItemClickListener : Android.Runtime.IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public abstract T Adapter { get; set; }

        internal override IAdapter AnyAdapter
        {
            get { return Adapter; }
        }
    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        readonly HashSet<int> checkedItems = new HashSet<int>();

        protected AbsListView(Context context) : base(context)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ChoiceMode ChoiceMode { get; set; }

        public void SetItemChecked(int position, bool value)
        {
            // With ChoiceMode None this stub still clears the set and records the item, whereas
            // Android ignores setItemChecked in that mode.
            if (ChoiceMode == ChoiceMode.Single || ChoiceMode == ChoiceMode.None)
                checkedItems.Clear();
            if (value)
                checkedItems.Add(position);
            else
                checkedItems.Remove(position);
        }

        /// <summary>
        /// This does nothing here, while Android scrolls the list toward the position.
        /// </summary>
        public void SmoothScrollToPosition(int position)
        {
        }
    }

    public class ListView : AbsListView
    {
        IListAdapter adapter;

        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override IListAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                Observe(value);
            }
        }
    }

    /// <summary>
    /// A list of groups, each expandable into its children. The rows on the screen are the
    /// groups and, under each expanded group, its children.
    /// </summary>
    public class ExpandableListView : ListView
    {
        IExpandableListAdapter expandable;
        readonly HashSet<int> expanded = new HashSet<int>();
        readonly List<long> rows = new List<long>();

        public const int PackedPositionTypeGroup = 0;
        public const int PackedPositionTypeChild = 1;
        public const int PackedPositionTypeNull = 2;

        public ExpandableListView(Context context) : base(context)
        {
        }

        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ChildClickEventArgs> ChildClick;
        public event EventHandler<GroupExpandEventArgs> GroupExpand;
        public event EventHandler<GroupCollapseEventArgs> GroupCollapse;

        public void SetAdapter(IExpandableListAdapter adapter)
        {
            if (expandable != null)
                expandable.UnregisterDataSetObserver(GroupObserver);
            expandable = adapter;
            expanded.Clear();
            if (adapter != null)
                adapter.RegisterDataSetObserver(GroupObserver);
            Rebuild();
        }

        DataSetObserver groupObserver;

        DataSetObserver GroupObserver
        {
            get
            {
                if (groupObserver == null)
                    groupObserver = new ActionObserver(Rebuild);
                return groupObserver;
            }
        }

        internal override void BuildItems()
        {
            rows.Clear();
            if (expandable == null)
                return;
            int groups = expandable.GroupCount;
            for (int g = 0; g < groups; g++)
            {
                bool open = expanded.Contains(g);
                AddView(expandable.GetGroupView(g, open, null, this));
                rows.Add(GetPackedPositionForGroup(g));
                if (!open)
                    continue;
                int children = expandable.GetChildrenCount(g);
                for (int c = 0; c < children; c++)
                {
                    AddView(expandable.GetChildView(g, c, c == children - 1, null, this));
                    rows.Add(GetPackedPositionForChild(g, c));
                }
            }
        }

        public bool ExpandGroup(int groupPosition)
        {
            if (!expanded.Add(groupPosition))
                return false;
            expandable.OnGroupExpanded(groupPosition);
            if (GroupExpand != null)
                GroupExpand(this, new GroupExpandEventArgs(groupPosition));
            Rebuild();
            return true;
        }

        public bool ExpandGroup(int groupPosition, bool animate)
        {
            // The animate flag is ignored here. On Android, when animate is true, the expanded
            // group is also scrolled into view.
            return ExpandGroup(groupPosition);
        }

        public bool CollapseGroup(int groupPosition)
        {
            if (!expanded.Remove(groupPosition))
                return false;
            expandable.OnGroupCollapsed(groupPosition);
            if (GroupCollapse != null)
                GroupCollapse(this, new GroupCollapseEventArgs(groupPosition));
            Rebuild();
            return true;
        }

        public bool IsGroupExpanded(int groupPosition)
        {
            return expanded.Contains(groupPosition);
        }

        public long GetExpandableListPosition(int flatListPosition)
        {
            return flatListPosition >= 0 && flatListPosition < rows.Count ? rows[flatListPosition] : 0xFFFFFFFFL;
        }

        public static long GetPackedPositionForGroup(int groupPosition)
        {
            return (long)(groupPosition & 0x7fffffff) << 32;
        }

        public static long GetPackedPositionForChild(int groupPosition, int childPosition)
        {
            return long.MinValue | ((long)(groupPosition & 0x7fffffff) << 32) | (uint)childPosition;
        }

        public static int GetPackedPositionGroup(long packedPosition)
        {
            return packedPosition == 0xFFFFFFFFL ? -1 : (int)((packedPosition & 0x7fffffff00000000L) >> 32);
        }

        public static int GetPackedPositionChild(long packedPosition)
        {
            return packedPosition < 0 ? (int)(packedPosition & 0xFFFFFFFFL) : -1;
        }

        public static int GetPackedPositionType(long packedPosition)
        {
            if (packedPosition == 0xFFFFFFFFL)
                return PackedPositionTypeNull;
            return packedPosition < 0 ? PackedPositionTypeChild : PackedPositionTypeGroup;
        }

        /// <summary>
        /// A tap on a group row toggles it; a tap on a child row raises ChildClick.
        /// </summary>
        internal override void TapItem(int position)
        {
            long packed = GetExpandableListPosition(position);
            View view = GetChildAt(position);
            int group = GetPackedPositionGroup(packed);
            if (GetPackedPositionType(packed) == PackedPositionTypeChild)
            {
                int child = GetPackedPositionChild(packed);
                if (ChildClick != null)
                    ChildClick(this, new ChildClickEventArgs(false, this, view, group, child, expandable.GetChildId(group, child)));
                return;
            }
            if (IsGroupExpanded(group))
                CollapseGroup(group);
            else
                ExpandGroup(group);
        }

        public class ChildClickEventArgs : EventArgs
        {
            public ChildClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id)
            {
                Handled = handled;
                Parent = parent;
                ClickedView = clickedView;
                GroupPosition = groupPosition;
                ChildPosition = childPosition;
                Id = id;
            }

            public bool Handled { get; set; }
            public ExpandableListView Parent { get; private set; }
            public View ClickedView { get; private set; }
            public int GroupPosition { get; private set; }
            public int ChildPosition { get; private set; }
            public long Id { get; private set; }
        }

        public class GroupExpandEventArgs : EventArgs
        {
            public GroupExpandEventArgs(int groupPosition)
            {
                GroupPosition = groupPosition;
            }

            public int GroupPosition { get; private set; }
        }

        public class GroupCollapseEventArgs : EventArgs
        {
            public GroupCollapseEventArgs(int groupPosition)
            {
                GroupPosition = groupPosition;
            }

            public int GroupPosition { get; private set; }
        }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        ISpinnerAdapter adapter;

        protected AbsSpinner(Context context) : base(context)
        {
        }

        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// Setting an adapter selects its first item (the selection event follows on the UI
        /// queue, as after Android's first layout).
        /// </summary>
        public override ISpinnerAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                Observe(value);
                int position = value != null && value.Count > 0 ? 0 : -1;
                Android.App.Host.Post(delegate
                {
                    if (adapter == value && SelectedItemPosition == position)
                        Select(position);
                });
                SelectedItemPosition = position;
            }
        }

        /// <summary>
        /// The children here are drop-down views for all items. An Android spinner shows only its
        /// selected item, built with GetView, and builds drop-down views in its popup.
        /// </summary>
        internal override void BuildItems()
        {
            if (adapter == null)
                return;
            int count = adapter.Count;
            for (int i = 0; i < count; i++)
                AddView(adapter.GetDropDownView(i, null, this));
        }

        /// <summary>
        /// Tapping an item of a spinner selects it.
        /// </summary>
        internal override void TapItem(int position)
        {
            SetSelection(position);
        }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// The handle and ownership are ignored, and a new spinner is built for the current
        /// activity. Mono.Android's constructor wraps the existing Java object instead.
        /// </summary>
        protected Spinner(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : this(Android.App.Host.CurrentActivity)
        {
        }
    }

    /// <summary>
    /// An edit box with suggestions: typing filters the adapter (when enough is typed) and the
    /// matching items show in its drop-down; choosing one puts its text in the box.
    /// </summary>
    public class AutoCompleteTextView : EditText
    {
        IListAdapter adapter;
        ListView dropDown;
        bool choosing;

        public AutoCompleteTextView(Context context) : base(context)
        {
            Threshold = 2;
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Threshold = 2;
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Threshold = 2;
        }

        protected AutoCompleteTextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Threshold = 2;
        }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public AdapterView.IOnItemClickListener OnItemClickListener { get; set; }

        /// <summary>
        /// Any value is stored here, while Android raises a threshold below 1 to 1.
        /// </summary>
        public int Threshold { get; set; }

        public bool IsPopupShowing { get; private set; }

        public IListAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                DropDown.Adapter = value;
            }
        }

        public void SetAdapter<T>(T value) where T : class, IListAdapter, IFilterable
        {
            Adapter = value;
        }

        /// <summary>The suggestion list (its items are the drop-down's rows).</summary>
        internal ListView DropDown
        {
            get
            {
                if (dropDown == null)
                    dropDown = new ListView(Context);
                return dropDown;
            }
        }

        public virtual bool EnoughToFilter()
        {
            return Text.Length >= Threshold;
        }

        public void ShowDropDown()
        {
            if (adapter != null)
                IsPopupShowing = true;
        }

        public void DismissDropDown()
        {
            IsPopupShowing = false;
        }

        protected virtual void PerformFiltering(Java.Lang.ICharSequence text, int keyCode)
        {
            IFilterable filterable = adapter as IFilterable;
            if (filterable != null && filterable.Filter != null)
                filterable.Filter.InvokeFilter(text);
        }

        protected virtual Java.Lang.ICharSequence ConvertSelectionToStringFormatted(Java.Lang.Object selectedItem)
        {
            IFilterable filterable = adapter as IFilterable;
            if (filterable != null && filterable.Filter != null)
                return filterable.Filter.ConvertResultToStringFormatted(selectedItem);
            return new Java.Lang.String(selectedItem == null ? "" : selectedItem.ToString());
        }

        protected override void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
            base.OnTextChanged(text, start, lengthBefore, lengthAfter);
            if (choosing || adapter == null)
                return;
            if (EnoughToFilter())
            {
                PerformFiltering(text, 0);
                // The drop-down is shown at once, even when nothing matches. Android filters on a
                // worker thread and shows the drop-down only when the results arrive and are not
                // empty.
                ShowDropDown();
            }
            else
                DismissDropDown();
        }

        internal override IList<View> ListItems
        {
            get { return IsPopupShowing ? DropDown.ListItems : null; }
        }

        internal override void TapListItem(int n)
        {
            ChooseItem(n);
        }

        /// <summary>
        /// The device picks suggestion position: its text goes into the box, then the item
        /// click listener and ItemClick handlers are told.
        /// </summary>
        internal void ChooseItem(int position)
        {
            Java.Lang.Object item = adapter.GetItem(position);
            choosing = true;
            try
            {
                Text = ConvertSelectionToStringFormatted(item).ToString();
            }
            finally
            {
                choosing = false;
            }
            DismissDropDown();
            View view = DropDown.GetChildAt(position);
            long id = adapter.GetItemId(position);
            if (OnItemClickListener != null)
                OnItemClickListener.OnItemClick(DropDown, view, position, id);
            if (ItemClick != null)
                ItemClick(this, new AdapterView.ItemClickEventArgs(DropDown, view, position, id));
        }
    }
}
