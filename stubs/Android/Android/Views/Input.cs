// Stand-in for Mono.Android's key and touch events (KeyEvent, Keycode, MotionEvent), ActionMode,
// Android.Views.Animations and Android.Views.InputMethods (the soft keyboard: recorded only).
using System;
using Android.Content;
using Android.OS;

namespace Android.Views
{
    public enum Keycode
    {
        Unknown = 0,
        Back = 4,
        Num0 = 7,
        Num1 = 8,
        Del = 67,
        Enter = 66,
        Tab = 61,
        Space = 62,
        Menu = 82,
        Search = 84
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
        Multiple = 2
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; private set; }

        public Keycode KeyCode { get; private set; }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3
    }

    public class MotionEvent : Java.Lang.Object
    {
        MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            RawX = x;
            RawY = y;
        }

        public MotionEventActions Action { get; private set; }

        public float RawX { get; private set; }

        public float RawY { get; private set; }

        public float GetX()
        {
            // This is the same as RawX because this stub has no view offset, while Android's GetX
            // is relative to the view receiving the event and RawX to the screen.
            return RawX;
        }

        public float GetY()
        {
            return RawY;
        }
    }

    /// <summary>
    /// A contextual action bar (never started by the stand-in).
    /// </summary>
    public abstract class ActionMode : Java.Lang.Object
    {
        public abstract void Finish();

        public abstract MenuInflater MenuInflater { get; }

        public interface ICallback : Android.Runtime.IJavaObject
        {
            bool OnActionItemClicked(ActionMode mode, IMenuItem item);
            bool OnCreateActionMode(ActionMode mode, IMenu menu);
            void OnDestroyActionMode(ActionMode mode);
            bool OnPrepareActionMode(ActionMode mode, IMenu menu);
        }
    }
}

namespace Android.Views.Animations
{
    /// <summary>
    /// An animation (loaded but never run: nothing is drawn).
    /// </summary>
    public class Animation : Java.Lang.Object
    {
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2
    }

    /// <summary>
    /// The soft keyboard: there is none; requests only change whether it "shows".
    /// </summary>
    public class InputMethodManager : Java.Lang.Object
    {
        internal bool Showing { get; private set; }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            Showing = false;
            return true;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, int flags)
        {
            Showing = false;
            return true;
        }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            // The view and flags are ignored: the keyboard always counts as shown and true is
            // returned.
            Showing = true;
            return true;
        }

        public bool ShowSoftInput(View view, int flags)
        {
            Showing = true;
            return true;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
            Showing = !Showing;
        }

        public void ToggleSoftInput(int showFlags, int hideFlags)
        {
            Showing = !Showing;
        }
    }
}
