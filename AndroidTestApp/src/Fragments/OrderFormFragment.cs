/*
 * Shows a screen with one button that opens an image crop activity with guidelines, rotation,
 * flipping and multi-touch turned on. The picked image is shown in a single ImageView.
 * OnCreateView inflates the layout, OnViewCreated finds the image view and wires the button, and
 * AddImage later sets the image it is given.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Views;
using Microsoft.AppCenter.Crashes;
using Xamarin.Android.ImageCropper;

namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// Order form screen of the side menu: it takes a cropped photo of a paper order form and
    /// shows it.
    /// </summary>
    public class OrderFormFragment : SettingFragment, View.IOnClickListener
    {
        ImageView imageView;

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setToolbarTitle("Order Form");
        }

        public override void OnResume()
        {
            base.OnResume();
            // The name is stored before the menu is invalidated, so the activity's rebuilt options
            // menu can see which screen is showing.
            BaseFragmentActivity.fragmentName = "OrderFormFragment";
            Activity.InvalidateOptionsMenu();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_form, container, false);
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            imageView = view.FindViewById<ImageView>(Resource.Id.imageView);
            view.FindViewById(Resource.Id.buttonTakePhoto).SetOnClickListener(this);
        }

        /// <summary>
        /// The crop result reaches the hosting activity, which hands it to AddImage.
        /// </summary>
        public void OnClick(View v)
        {
            try
            {
                if (v.Id == Resource.Id.buttonTakePhoto)
                {
                    CropImage.Activity().SetGuidelines(CropImageView.Guidelines.On).SetAllowRotation(true).SetAllowFlipping(true).SetMultiTouchEnabled(true).Start(Activity);
                }
            }
            catch (Exception ex)
            {
                // A failure to start the crop screen is only reported to App Center; the user sees
                // nothing.
                Crashes.TrackError(ex);
            }
        }

        public void AddImage(Android.Net.Uri uri)
        {
            // imageView is set in OnViewCreated, so this must not run before the view exists.
            imageView.SetImageURI(uri);
        }
    }
}
