// Stand-in for Mono.Android's Android.Views.View: a node of the view tree that keeps its state
// (id, visibility, enabled, tag, focus, layout params) and raises its events and listeners
// (click, long click, focus) when the device acts on it. Nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum FocusSearchDirection
    {
        Backward = 1,
        Forward = 2,
        Left = 17,
        Up = 33,
        Right = 66,
        Down = 130
    }

    public enum TextAlignment
    {
        Inherit = 0,
        Gravity = 1,
        TextStart = 2,
        TextEnd = 3,
        Center = 4,
        ViewStart = 5,
        ViewEnd = 6
    }

    public interface IViewParent : Android.Runtime.IJavaObject
    {
        IViewParent Parent { get; }
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        readonly Context context;
        ViewStates visibility = ViewStates.Visible;
        bool enabled = true;
        bool attached;
        internal ViewGroup parent;
        internal View focused;
        IOnClickListener clickListener;
        IOnLongClickListener longClickListener;
        IOnKeyListener keyListener;
        EventHandler click;
        EventHandler<LongClickEventArgs> longClick;
        EventHandler<FocusChangeEventArgs> focusChange;
        public View(Context context)
        {
            this.context = context;
            Id = NoId;
        }

        /// <summary>
        /// This constructor and the two below ignore the attribute set and style arguments in this
        /// stub, whereas Android reads view attributes such as id, visibility and background from
        /// them.
        /// </summary>
        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context)
        {
        }

        protected View(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            context = Android.App.Host.CurrentActivity ?? (Context)Android.App.Host.Application;
            Id = NoId;
        }

        public Context Context
        {
            get { return context; }
        }

        public virtual int Id { get; set; }

        public virtual ViewStates Visibility
        {
            get { return visibility; }
            set { visibility = value; }
        }

        public virtual bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public Java.Lang.Object Tag { get; set; }

        public IViewParent Parent
        {
            get { return parent; }
        }

        public View RootView
        {
            get
            {
                View view = this;
                while (view.parent != null)
                    view = view.parent;
                return view;
            }
        }

        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public bool Focusable { get; set; }
        public virtual bool Selected { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public Drawable Background { get; set; }

        /// <summary>The drawable resource set as background (recorded only).</summary>
        internal int BackgroundResource;

        public int Width
        {
            get { return Right - Left; }
        }

        public int Height
        {
            get { return Bottom - Top; }
        }

        public bool IsAttachedToWindow
        {
            get { return attached; }
        }

        /// <summary>
        /// Visible itself and every ancestor visible, in a window.
        /// </summary>
        public bool IsShown
        {
            get
            {
                for (View view = this; view != null; view = view.parent)
                {
                    if (view.visibility != ViewStates.Visible)
                        return false;
                }
                return attached;
            }
        }

        public ViewStates WindowVisibility
        {
            get { return attached ? ViewStates.Visible : ViewStates.Gone; }
        }

        public IBinder WindowToken
        {
            get { return attached ? RootView.windowToken : null; }
        }

        readonly Binder windowToken = new Binder();

        /// <summary>
        /// This stub builds a new Handler on each read, whereas Android returns the handler of the
        /// window the view is attached to.
        /// </summary>
        public Handler Handler
        {
            get { return attached ? new Handler() : null; }
        }

        // Events and listeners.

        public event EventHandler Click
        {
            add
            {
                click += value;
                clickListener = new ClickDispatcher(this);
            }
            remove
            {
                click -= value;
            }
        }

        public event EventHandler<LongClickEventArgs> LongClick
        {
            add
            {
                longClick += value;
                longClickListener = new LongClickDispatcher(this);
            }
            remove
            {
                longClick -= value;
            }
        }

        public event EventHandler<FocusChangeEventArgs> FocusChange
        {
            add { focusChange += value; }
            remove { focusChange -= value; }
        }

        public void SetOnClickListener(IOnClickListener listener)
        {
            clickListener = listener;
        }

        public void SetOnKeyListener(IOnKeyListener listener)
        {
            keyListener = listener;
        }

        public IOnFocusChangeListener OnFocusChangeListener { get; set; }

        public bool HasOnClickListeners
        {
            get { return clickListener != null; }
        }

        internal bool HasOnLongClickListeners
        {
            get { return longClickListener != null; }
        }

        /// <summary>
        /// Calls the click listener (the Click event or SetOnClickListener); true when there was one.
        /// </summary>
        public virtual bool PerformClick()
        {
            if (clickListener == null)
                return false;
            clickListener.OnClick(this);
            return true;
        }

        public virtual bool PerformLongClick()
        {
            if (longClickListener == null)
                return false;
            return longClickListener.OnLongClick(this);
        }

        public virtual bool CanScrollVertically(int direction)
        {
            return false;
        }

        public virtual bool CanScrollHorizontally(int direction)
        {
            return false;
        }

        /// <summary>
        /// This stub always returns false, whereas Android's View returns true when the view is
        /// clickable or long-clickable.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        // Focus.

        public bool IsFocused
        {
            get { return RootView.focused == this; }
        }

        internal bool HasFocusIn(View ancestor)
        {
            for (View v = this; v != null; v = v.parent)
            {
                if (v == ancestor)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// This stub always succeeds, whatever Focusable, Visibility or Enabled say, whereas
        /// Android returns false and leaves focus unchanged for a view that is not focusable or not
        /// visible.
        /// </summary>
        public bool RequestFocus()
        {
            View root = RootView;
            if (root.focused == this)
                return true;
            View old = root.focused;
            root.focused = this;
            if (old != null)
                old.FocusChanged(false);
            FocusChanged(true);
            return true;
        }

        void FocusChanged(bool hasFocus)
        {
            OnFocusChanged(hasFocus, FocusSearchDirection.Forward, null);
            if (OnFocusChangeListener != null)
                OnFocusChangeListener.OnFocusChange(this, hasFocus);
            if (focusChange != null)
                focusChange(this, new FocusChangeEventArgs(hasFocus));
        }

        protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
        }

        /// <summary>The items of a list view as on the screen; null for other views.</summary>
        internal virtual IList<View> ListItems
        {
            get { return null; }
        }

        /// <summary>The device taps item n of this list view.</summary>
        internal virtual void TapListItem(int n)
        {
        }

        internal virtual void HoldListItem(int n)
        {
        }

        /// <summary>The device types text into this view; false when it takes no text.</summary>
        internal virtual bool TypeText(string text)
        {
            return false;
        }

        protected virtual void OnFinishInflate()
        {
        }

        internal void FinishInflate()
        {
            OnFinishInflate();
        }

        // Window attachment.

        protected virtual void OnAttachedToWindow()
        {
        }

        protected virtual void OnDetachedFromWindow()
        {
        }

        internal virtual void DispatchAttached()
        {
            if (attached)
                return;
            attached = true;
            OnAttachedToWindow();
        }

        internal virtual void DispatchDetached()
        {
            if (!attached)
                return;
            attached = false;
            OnDetachedFromWindow();
        }

        // Lookup.

        public View FindViewById(int id)
        {
            return FindViewTraversal(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewTraversal(id);
        }

        internal virtual View FindViewTraversal(int id)
        {
            return id == Id ? this : null;
        }

        // Appearance and layout: recorded, nothing drawn.

        public virtual void SetBackgroundColor(Color color)
        {
            Background = new ColorDrawable(color);
        }

        /// <summary>
        /// This stub records only the id and leaves Background unchanged, whereas Android loads the
        /// drawable and sets it as the background.
        /// </summary>
        public virtual void SetBackgroundResource(int resid)
        {
            BackgroundResource = resid;
        }

        float x, y;

        /// <summary>
        /// This stub always returns 0, since nothing writes x, whereas Android gives Left plus the
        /// horizontal translation.
        /// </summary>
        public float GetX()
        {
            return x;
        }

        public float GetY()
        {
            return y;
        }

        public void SetY(float value)
        {
            y = value;
        }

        /// <summary>
        /// This stub stores the bounds without calling OnSizeChanged, whereas Android calls it when
        /// the width or height changes and then calls OnLayout.
        /// </summary>
        public void Layout(int l, int t, int r, int b)
        {
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        public virtual void Draw(Canvas canvas)
        {
        }

        /// <summary>
        /// This stub leaves the body empty, whereas Android moves the view's scroll position and
        /// redraws it.
        /// </summary>
        public void ScrollTo(int x, int y)
        {
        }

        public bool Post(Action action)
        {
            Android.App.Host.Post(action);
            return true;
        }

        public bool Post(Java.Lang.IRunnable action)
        {
            Android.App.Host.Post(action.Run);
            return true;
        }

        // Listener interfaces and event arguments.

        public interface IOnClickListener : Android.Runtime.IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnLongClickListener : Android.Runtime.IJavaObject
        {
            bool OnLongClick(View v);
        }

        public interface IOnFocusChangeListener : Android.Runtime.IJavaObject
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public interface IOnKeyListener : Android.Runtime.IJavaObject
        {
            bool OnKey(View v, Keycode keyCode, KeyEvent e);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; private set; }
        }

        sealed class ClickDispatcher : Java.Lang.Object, IOnClickListener
        {
            readonly View view;

            public ClickDispatcher(View view)
            {
                this.view = view;
            }

            public void OnClick(View v)
            {
                EventHandler handler = view.click;
                if (handler != null)
                    handler(v, EventArgs.Empty);
            }
        }

        sealed class LongClickDispatcher : Java.Lang.Object, IOnLongClickListener
        {
            readonly View view;

            public LongClickDispatcher(View view)
            {
                this.view = view;
            }

            public bool OnLongClick(View v)
            {
                EventHandler<LongClickEventArgs> handler = view.longClick;
                if (handler == null)
                    return false;
                LongClickEventArgs args = new LongClickEventArgs(true);
                handler(v, args);
                return args.Handled;
            }
        }
    }
}
