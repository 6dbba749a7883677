using System;
using Android.Content;
using Android.Graphics;
using Java.Lang.Reflect;

public class TypefaceUtil
{
    /**
   * Using reflection to override default typeface
   * NOTICE: DO NOT FORGET TO SET TYPEFACE FOR APP THEME AS DEFAULT TYPEFACE WHICH WILL BE OVERRIDDEN
   * @param context                    to work with assets
   * @param defaultFontNameToOverride  for example "monospace"
   * @param customFontFileNameInAssets file name of the font from assets
   */
    public static void overrideFont(Context context, String defaultFontNameToOverride, String customFontFileNameInAssets)
    {
        try
        {
           
            // The path is relative to the assets folder, for example "fonts/Roboto-Regular.ttf".
            Typeface customFontTypeface = Typeface.CreateFromAsset(context.Assets, customFontFileNameInAssets);
           
            // The name must match a static field declared on Typeface, such as "SERIF".
            Field defaultFontTypefaceField = Java.Lang.Class.FromType(typeof(Typeface)).GetDeclaredField(defaultFontNameToOverride);
            // Reflection cannot write the field unless it is made accessible first.
            defaultFontTypefaceField.Accessible = true;
            // Null is the instance because the field is static.
            defaultFontTypefaceField.Set(null, customFontTypeface);
        }
        catch (Exception e)
        {

        }
    }
}
