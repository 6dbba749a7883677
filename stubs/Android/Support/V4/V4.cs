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

        /// <summary>
        /// Back first undoes the last fragment transaction put on the back stack.
        /// </summary>
        public override void OnBackPressed()
        {
            if (!supportEngine.PopBackStack())
                base.OnBackPressed();
        }

        public virtual void SupportInvalidateOptionsMenu()
        {
            InvalidateOptionsMenu();
        }
    }

    public class ActivityCompat : Java.Lang.Object
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            activity.RequestPermissions(permissions, requestCode);
        }

        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission)
        {
            return false;
        }

        public static void FinishAffinity(Android.App.Activity activity)
        {
            activity.FinishAffinity();
        }

        public interface IOnRequestPermissionsResultCallback : Android.Runtime.IJavaObject
        {
            void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults);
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
            return context.Resources.GetColor(id, null);
        }

        public static Drawable GetDrawable(Context context, int id)
        {
            return context.Resources.GetDrawable(id);
        }
    }

    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            return Android.Net.Uri.Parse("content://" + authority + "/" + file.Name);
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

        public static void SetShowAsAction(IMenuItem item, int actionEnum)
        {
            item.SetShowAsAction((ShowAsAction)actionEnum);
        }
    }

    public class ViewCompat : Java.Lang.Object
    {
        public static void SetElevation(Android.Views.View view, float elevation)
        {
            view.Elevation = elevation;
        }

        public static void SetNestedScrollingEnabled(Android.Views.View view, bool enabled)
        {
        }
    }

    public class GravityCompat : Java.Lang.Object
    {
        public const int Start = 8388611;
        public const int End = 8388613;
    }
}

namespace Android.Support.V4.Graphics.Drawable
{
    public class DrawableCompat : Java.Lang.Object
    {
        public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable)
        {
            return drawable;
        }

        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint)
        {
        }
    }
}
