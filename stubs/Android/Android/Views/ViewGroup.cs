// Stand-in for Mono.Android's Android.Views.ViewGroup: a view holding child views, with its
// LayoutParams classes.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        IViewParent IViewParent.Parent
        {
            get { return Parent; }
        }

        public int ChildCount
        {
            get { return children.Count; }
        }

        public View GetChildAt(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }

        public int IndexOfChild(View child)
        {
            return children.IndexOf(child);
        }

        public virtual void AddView(View child)
        {
            AddView(child, -1, child.LayoutParameters);
        }

        public virtual void AddView(View child, int index)
        {
            AddView(child, index, child.LayoutParameters);
        }

        public virtual void AddView(View child, LayoutParams parameters)
        {
            AddView(child, -1, parameters);
        }

        public virtual void AddView(View child, int width, int height)
        {
            AddView(child, -1, new LayoutParams(width, height));
        }

        /// <summary>
        /// Adds the child at index (-1: at the end). A view can have only one parent.
        /// </summary>
        public virtual void AddView(View child, int index, LayoutParams parameters)
        {
            if (child == null)
                throw new ArgumentNullException("child");
            if (child.parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            // A null parameters keeps whatever LayoutParameters the child already has, even null.
            // Android instead generates default layout params for a child that has none.
            if (parameters != null)
                child.LayoutParameters = parameters;
            child.parent = this;
            // An index past the end appends the child here, where Android throws
            // IndexOutOfBoundsException.
            if (index < 0 || index > children.Count)
                children.Add(child);
            else
                children.Insert(index, child);
            if (IsAttachedToWindow)
                child.DispatchAttached();
        }

        public virtual void RemoveView(View view)
        {
            int index = children.IndexOf(view);
            if (index >= 0)
                RemoveViewAt(index);
        }

        public virtual void RemoveViewAt(int index)
        {
            View child = children[index];
            children.RemoveAt(index);
            Detach(child);
        }

        public virtual void RemoveAllViews()
        {
            View[] old = children.ToArray();
            children.Clear();
            foreach (View child in old)
            {
                Detach(child);
            }
        }

        void Detach(View child)
        {
            View root = RootView;
            if (root.focused != null && root.focused.HasFocusIn(child))
                root.focused = null;
            child.parent = null;
            child.DispatchDetached();
        }

        /// <summary>
        /// This defaults to false here, while Android's ViewGroup clips its children by default.
        /// </summary>
        public bool ClipChildren { get; set; }

        public void SetClipChildren(bool clipChildren)
        {
            ClipChildren = clipChildren;
        }

        internal override void DispatchAttached()
        {
            base.DispatchAttached();
            foreach (View child in children.ToArray())
                child.DispatchAttached();
        }

        internal override void DispatchDetached()
        {
            foreach (View child in children.ToArray())
                child.DispatchDetached();
            base.DispatchDetached();
        }

        internal override View FindViewTraversal(int id)
        {
            if (id == Id)
                return this;
            foreach (View child in children)
            {
                View found = child.FindViewTraversal(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Width and height a view asks of its parent: a size in pixels, MatchParent or WrapContent.
        /// </summary>
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source)
            {
                Width = source.Width;
                Height = source.Height;
            }

            /// <summary>
            /// The attributes are ignored here and both sizes become WrapContent, unlike Android,
            /// which reads layout_width and layout_height from them.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) : this(WrapContent, WrapContent)
            {
            }

            public int Width { get; set; }

            public int Height { get; set; }

            /// <summary>The layout's android:layout_gravity, as written.</summary>
            internal string GravityName { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
            }

            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
            }
        }
    }
}
