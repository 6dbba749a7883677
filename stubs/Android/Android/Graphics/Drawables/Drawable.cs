// Stand-in for Mono.Android's Android.Graphics.Drawables: drawables that only remember what
// they show (a colour, a bitmap or a drawable resource).
using System;
using Android.Graphics;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public void SetBounds(int left, int top, int right, int bottom)
        {
        }

        public void SetColorFilter(ColorFilter colorFilter)
        {
        }

        public virtual void Draw(Canvas canvas)
        {
        }

        /// <summary>What the drawable shows, for the device's screen.</summary>
        internal abstract string Describe();
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable()
        {
        }

        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        internal override string Describe()
        {
            return Color.ToString();
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; private set; }

        internal override string Describe()
        {
            return Bitmap == null ? "bitmap" : Bitmap.Source ?? ("bitmap " + Bitmap.Width + "x" + Bitmap.Height);
        }
    }

    /// <summary>
    /// A drawable resource of the app (its picture is not loaded).
    /// </summary>
    internal sealed class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }

        internal override string Describe()
        {
            return "@drawable/" + (Android.App.Host.ResourceName(Id) ?? Id.ToString());
        }
    }
}
