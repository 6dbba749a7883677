/*
 * Shows an alert titled Special Remark with the given text and an Ok button whose empty handler
 * just lets the dialog close, then sizes the dialog to the full screen width.
 */
using Android.Content;
using Android.Views;
using Android.App;

namespace  AndroidTestApp.Adapters
{
    public class ShowAlert
    {
        public static void ShowMessage(Context context, string SpecialRemark)
        {            
            AlertDialog.Builder builder = new AlertDialog.Builder(context, Resource.Style.MyAlertDialogStyle);

            builder.SetTitle("Special Remark");
            builder.SetMessage(SpecialRemark);            
            builder.SetPositiveButton("Ok", (s, e) =>
            {            
            });
            
            AlertDialog dialog = builder.Create();

            dialog.Show();

            // Only the Width and Height of these params reach the window, as match-parent and
            // wrap-content. Sizing is applied after Show, once the dialog window exists.
            WindowManagerLayoutParams wmlp = new WindowManagerLayoutParams(
                WindowManagerLayoutParams.MatchParent,
                WindowManagerLayoutParams.WrapContent,
                WindowManagerTypes.Phone, // type
                WindowManagerFlags.Fullscreen, // flags                        
                Android.Graphics.Format.Translucent // format
            );
            wmlp.Gravity = GravityFlags.CenterVertical;
            dialog.Window.SetLayout(wmlp.Width, wmlp.Height);
        }
    }    
}
