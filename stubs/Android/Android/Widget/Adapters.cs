// Stand-in for Mono.Android's list adapters: IAdapter and its kin, BaseAdapter, ArrayAdapter
// (with its prefix filter), BaseExpandableListAdapter, Filter; and Android.Database's
// DataSetObserver through which adapter views hear NotifyDataSetChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Views;
using Java.Lang;

namespace Android.Database
{
    /// <summary>
    /// Imitates Android's adapter classes, where each adapter keeps an ObserverList and passes
    /// NotifyDataSetChanged or NotifyDataSetInvalidated to every registered DataSetObserver.
    /// ArrayAdapter puts each item's ToString into a TextView and filters by word prefix, keeping
    /// the unfiltered items in a separate copy. Filter hands PerformFiltering's results straight to
    /// PublishResults.
    /// </summary>
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged()
        {
        }

        public virtual void OnInvalidated()
        {
        }
    }

    /// <summary>
    /// An observer that runs an action on every change.
    /// </summary>
    internal sealed class ActionObserver : DataSetObserver
    {
        readonly Action action;

        public ActionObserver(Action action)
        {
            this.action = action;
        }

        public override void OnChanged()
        {
            action();
        }

        public override void OnInvalidated()
        {
            action();
        }
    }

    /// <summary>
    /// The observers of one adapter.
    /// </summary>
    internal sealed class ObserverList
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        public void Add(DataSetObserver observer)
        {
            // A duplicate is ignored here, and Remove of an unknown observer does nothing, whereas
            // Android's DataSetObservable throws IllegalStateException in both cases.
            if (!observers.Contains(observer))
                observers.Add(observer);
        }

        public void Remove(DataSetObserver observer)
        {
            observers.Remove(observer);
        }

        public void Changed()
        {
            foreach (DataSetObserver observer in observers.ToArray())
                observer.OnChanged();
        }

        public void Invalidated()
        {
            foreach (DataSetObserver observer in observers.ToArray())
                observer.OnInvalidated();
        }
    }
}

namespace Android.Widget
{
    public interface IAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }
        bool HasStableIds { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public interface IFilterable : Android.Runtime.IJavaObject
    {
        Filter Filter { get; }
    }

    public interface IExpandableListAdapter : Android.Runtime.IJavaObject
    {
        int GroupCount { get; }
        bool HasStableIds { get; }
        Java.Lang.Object GetChild(int groupPosition, int childPosition);
        long GetChildId(int groupPosition, int childPosition);
        int GetChildrenCount(int groupPosition);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        Java.Lang.Object GetGroup(int groupPosition);
        long GetGroupId(int groupPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        bool IsChildSelectable(int groupPosition, int childPosition);
        void OnGroupCollapsed(int groupPosition);
        void OnGroupExpanded(int groupPosition);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly ObserverList observers = new ObserverList();

        protected BaseAdapter()
        {
        }

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }

        public virtual bool HasStableIds
        {
            get { return false; }
        }

        public virtual int GetItemViewType(int position)
        {
            return 0;
        }

        public virtual void RegisterDataSetObserver(DataSetObserver observer)
        {
            observers.Add(observer);
        }

        public virtual void UnregisterDataSetObserver(DataSetObserver observer)
        {
            observers.Remove(observer);
        }

        public virtual void NotifyDataSetChanged()
        {
            observers.Changed();
        }

        public virtual void NotifyDataSetInvalidated()
        {
            observers.Invalidated();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position)
        {
            object item = this[position];
            return item as Java.Lang.Object ?? (item == null ? null : new Java.Lang.String(item.ToString()));
        }
    }

    /// <summary>
    /// A list adapter over a list of objects: each item's text (ToString) goes into the text
    /// view of the item layout (the layout root, or the view with textViewResourceId).
    /// </summary>
    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        readonly Context context;
        readonly int resource;
        readonly int textViewResourceId;
        int dropDownResource;
        IList objects;
        IList original;
        ArrayFilter filter;
        bool notifyOnChange = true;

        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, 0, new List<object>())
        {
        }

        public ArrayAdapter(Context context, int resource, IList objects) : this(context, resource, 0, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList objects)
        {
            this.context = context;
            this.resource = resource;
            this.textViewResourceId = textViewResourceId;
            dropDownResource = resource;
            this.objects = objects ?? new List<object>();
        }

        public ArrayAdapter(Context context, int resource, System.Array objects) : this(context, resource, 0, new List<object>(objects.Cast<object>()))
        {
        }

        public Context Context
        {
            get { return context; }
        }

        internal IList Objects
        {
            get { return objects; }
        }

        public override int Count
        {
            get { return objects.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return Wrap(objects[position]);
        }

        internal static Java.Lang.Object Wrap(object item)
        {
            return item as Java.Lang.Object ?? (item == null ? null : new Java.Lang.String(item.ToString()));
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public void SetDropDownViewResource(int resource)
        {
            dropDownResource = resource;
        }

        public void Add(Java.Lang.Object item)
        {
            AddItem(item);
        }

        internal void AddItem(object item)
        {
            // While a filter is applied, Android's ArrayAdapter changes the unfiltered values;
            // this stub changes only the shown list and leaves the copy in original as it was.
            Writable().Add(item);
            Changed();
        }

        public void Remove(Java.Lang.Object item)
        {
            IList list = Writable();
            for (int i = 0; i < list.Count; i++)
            {
                if (Equals(Wrap(list[i]), item))
                {
                    list.RemoveAt(i);
                    break;
                }
            }
            Changed();
        }

        public void Clear()
        {
            Writable().Clear();
            Changed();
        }

        IList Writable()
        {
            // Android's ArrayAdapter built from an array wraps it with Arrays.asList, so Add,
            // Remove and Clear throw UnsupportedOperationException. Here a fixed-size or read-only
            // list is copied into a new List and then changed.
            if (objects.IsFixedSize || objects.IsReadOnly)
                objects = new List<object>(objects.Cast<object>());
            return objects;
        }

        void Changed()
        {
            if (notifyOnChange)
                NotifyDataSetChanged();
        }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
            notifyOnChange = true;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return CreateView(position, convertView, parent, resource);
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return CreateView(position, convertView, parent, dropDownResource);
        }

        View CreateView(int position, View convertView, ViewGroup parent, int layout)
        {
            View view = convertView ?? LayoutInflater.From(context).Inflate(layout, parent, false);
            TextView text = textViewResourceId == 0 ? view as TextView : view.FindViewById<TextView>(textViewResourceId);
            if (text == null)
                throw new IllegalStateException("ArrayAdapter requires the resource ID to be a TextView");
            Java.Lang.Object item = GetItem(position);
            // A null item shows an empty text here, whereas Android's ArrayAdapter calls toString
            // on it and throws.
            text.Text = item == null ? "" : item.ToString();
            return view;
        }

        public virtual Filter Filter
        {
            get
            {
                if (filter == null)
                    filter = new ArrayFilter(this);
                return filter;
            }
        }

        /// <summary>
        /// Keeps the items whose text, or one of its words, starts with the typed prefix.
        /// </summary>
        sealed class ArrayFilter : Filter
        {
            readonly ArrayAdapter adapter;

            public ArrayFilter(ArrayAdapter adapter)
            {
                this.adapter = adapter;
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                if (adapter.original == null)
                    adapter.original = new List<object>(adapter.objects.Cast<object>());
                List<object> values = new List<object>();
                string prefix = constraint == null ? "" : constraint.ToString().ToLowerInvariant();
                foreach (object item in adapter.original)
                {
                    string text = (item == null ? "" : item.ToString()).ToLowerInvariant();
                    if (prefix.Length == 0 || text.StartsWith(prefix, StringComparison.Ordinal) || text.Split(' ').Any(w => w.StartsWith(prefix, StringComparison.Ordinal)))
                        values.Add(item);
                }
                FilterResults results = new FilterResults();
                results.Values = new JavaList(values);
                results.Count = values.Count;
                return results;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                adapter.objects = ((JavaList)results.Values).Items;
                if (results.Count > 0)
                    adapter.NotifyDataSetChanged();
                else
                    adapter.NotifyDataSetInvalidated();
            }
        }

        sealed class JavaList : Java.Lang.Object
        {
            public JavaList(List<object> items)
            {
                Items = items;
            }

            public List<object> Items { get; private set; }
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId)
        {
        }

        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, 0, AsList(objects))
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, AsList(objects))
        {
        }

        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, 0, AsList(objects))
        {
        }

        static IList AsList(IList<T> objects)
        {
            IList list = objects as IList;
            return list ?? new List<T>(objects);
        }

        public new T GetItem(int position)
        {
            return (T)Objects[position];
        }

        public void Add(T item)
        {
            AddItem(item);
        }
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        readonly ObserverList observers = new ObserverList();

        protected BaseExpandableListAdapter()
        {
        }

        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract int GetChildrenCount(int groupPosition);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);

        public virtual void OnGroupCollapsed(int groupPosition)
        {
        }

        public virtual void OnGroupExpanded(int groupPosition)
        {
        }

        public virtual void RegisterDataSetObserver(DataSetObserver observer)
        {
            observers.Add(observer);
        }

        public virtual void UnregisterDataSetObserver(DataSetObserver observer)
        {
            observers.Remove(observer);
        }

        public virtual void NotifyDataSetChanged()
        {
            observers.Changed();
        }

        public virtual void NotifyDataSetInvalidated()
        {
            observers.Invalidated();
        }
    }

    /// <summary>
    /// Filters an adapter's items by a typed text. Here it runs at once on the calling (UI)
    /// thread: PerformFiltering, then PublishResults.
    /// </summary>
    public abstract class Filter : Java.Lang.Object
    {
        protected Filter()
        {
        }

        protected abstract FilterResults PerformFiltering(ICharSequence constraint);

        protected abstract void PublishResults(ICharSequence constraint, FilterResults results);

        public void InvokeFilter(ICharSequence constraint)
        {
            FilterResults results = PerformFiltering(constraint);
            PublishResults(constraint, results);
        }

        public void InvokeFilter(string constraint)
        {
            InvokeFilter(constraint == null ? null : new Java.Lang.String(constraint));
        }

        public virtual ICharSequence ConvertResultToStringFormatted(Java.Lang.Object resultValue)
        {
            return resultValue == null ? new Java.Lang.String("") : new Java.Lang.String(resultValue.ToString());
        }

        public class FilterResults : Java.Lang.Object
        {
            public FilterResults()
            {
            }

            public int Count { get; set; }

            public Java.Lang.Object Values { get; set; }
        }
    }
}
