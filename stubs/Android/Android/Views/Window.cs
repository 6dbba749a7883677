// Stand-in for Mono.Android's Android.Views.Window, IWindowManager, Display and the window
// flags: a window holds its content view under a decor view; sizes and flags are recorded.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        readonly Context context;
        FrameLayout decor;

        internal Window(Context context)
        {
            this.context = context;
            Attributes = new WindowManagerLayoutParams();
        }

        public Context Context
        {
            get { return context; }
        }

        /// <summary>
        /// The window's root view; the content view is its only child.
        /// </summary>
        public View DecorView
        {
            get
            {
                if (decor == null)
                {
                    decor = new FrameLayout(context);
                    // Here the decor view itself carries the Content id, so the content view is
                    // its direct child. On Android the content frame with that id sits deeper
                    // inside the decor view.
                    decor.Id = Android.Resource.Id.Content;
                }
                return decor;
            }
        }

        internal FrameLayout Decor
        {
            get { return (FrameLayout)DecorView; }
        }

        internal View ContentView
        {
            get { return Decor.ChildCount == 0 ? null : Decor.GetChildAt(0); }
        }

        public WindowManagerLayoutParams Attributes { get; set; }

        public WindowManagerFlags Flags
        {
            get { return Attributes.Flags; }
        }

        public void SetContentView(int layoutResID)
        {
            Decor.RemoveAllViews();
            LayoutInflater.From(context).Inflate(layoutResID, Decor, true);
        }

        public void SetContentView(View view)
        {
            Decor.RemoveAllViews();
            if (view.Parent is ViewGroup)
                ((ViewGroup)view.Parent).RemoveView(view);
            Decor.AddView(view);
        }

        /// <summary>
        /// Makes the content live: its views are attached (OnAttachedToWindow).
        /// </summary>
        internal void Attach()
        {
            Decor.DispatchAttached();
        }

        internal void Detach()
        {
            if (decor != null)
                decor.DispatchDetached();
        }

        public View FindViewById(int id)
        {
            return DecorView.FindViewById(id);
        }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
            Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        }

        public void AddFlags(WindowManagerFlags flags)
        {
            Attributes.Flags |= flags;
        }

        public void SetLayout(int width, int height)
        {
            Attributes.Width = width;
            Attributes.Height = height;
        }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        AllowLockWhileScreenOn = 1,
        DimBehind = 2,
        NotFocusable = 8,
        NotTouchModal = 32,
        KeepScreenOn = 128,
        LayoutInScreen = 256,
        LayoutNoLimits = 512,
        Fullscreen = 1024,
        ForceNotFullscreen = 2048,
        Secure = 8192,
        TranslucentStatus = 67108864,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000)
    }

    public enum WindowManagerTypes
    {
        BaseApplication = 1,
        Application = 2,
        ApplicationPanel = 1000,
        Phone = 2002,
        SystemAlert = 2003,
        Toast = 2005,
        ApplicationOverlay = 2038
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateUnchanged = 1,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        StateVisible = 4,
        StateAlwaysVisible = 5,
        AdjustResize = 16,
        AdjustPan = 32,
        AdjustNothing = 48
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Top = 48,
        Bottom = 80,
        Center = 17,
        FillHorizontal = 7,
        FillVertical = 112,
        Fill = 119,
        Start = 8388611,
        End = 8388613
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        /// <summary>
        /// Type and Format keep their zero defaults here, whereas Android's parameterless
        /// constructor sets type to TYPE_APPLICATION and format to OPAQUE.
        /// </summary>
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public WindowManagerLayoutParams(int w, int h, WindowManagerTypes type, WindowManagerFlags flags, Android.Graphics.Format format) : base(w, h)
        {
            Type = type;
            Flags = flags;
            Format = format;
        }

        public WindowManagerTypes Type { get; set; }
        public WindowManagerFlags Flags { get; set; }
        public Android.Graphics.Format Format { get; set; }
        public GravityFlags Gravity { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }

    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay
        {
            get { return new Display(); }
        }
    }

    /// <summary>
    /// The phone's one screen.
    /// </summary>
    public class Display : Java.Lang.Object
    {
        public void GetMetrics(DisplayMetrics outMetrics)
        {
            outMetrics.SetToDevice();
        }

        /// <summary>
        /// The width and height are fixed values here, whatever the device, while Android's Display
        /// reports the actual screen.
        /// </summary>
        public int Width
        {
            get { return 1080; }
        }

        public int Height
        {
            get { return 1920; }
        }
    }
}
