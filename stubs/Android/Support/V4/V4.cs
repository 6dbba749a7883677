// Stand-in for the Android Support V4 library: FragmentActivity (with its support fragment
// manager), ActivityCompat, ContextCompat, MenuItemCompat, ViewCompat, DrawableCompat.
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Android.App.Activity
    {
        readonly FragmentEngine supportEngine;
        FragmentManager supportManager;

        public FragmentActivity()
        {
            supportEngine = new FragmentEngine(this);
            FragmentEngines.Add(supportEngine);
        }

        public FragmentManager SupportFragmentManager
        {
            get
            {
                if (supportManager == null)
                    supportManager = new FragmentManager(supportEngine);
                return supportManager;
            }
        }
    }

    public class ActivityCompat : Java.Lang.Object
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            activity.RequestPermissions(permissions, requestCode);
        }
    }
}

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            return context.CheckSelfPermission(permission);
        }

        public static int GetColor(Context context, int id)
        {
            // Passes a null theme, where the support library resolves the color against the
            // context's theme on API 23 and later.
            return context.Resources.GetColor(id, null);
        }
    }
}

namespace Android.Support.V4.View
{
    public class MenuItemCompat : Java.Lang.Object
    {
        public static IMenuItem SetActionView(IMenuItem item, int resId)
        {
            return item.SetActionView(resId);
        }

        public static IMenuItem SetActionView(IMenuItem item, Android.Views.View view)
        {
            return item.SetActionView(view);
        }

        public static Android.Views.View GetActionView(IMenuItem item)
        {
            return item.ActionView;
        }
    }
}

namespace Android.Support.V4.Graphics.Drawable
{
    /// <summary>
    /// Empty, where the support library offers static helpers such as Wrap and SetTint.
    /// </summary>
    public class DrawableCompat : Java.Lang.Object
    {
    }
}
