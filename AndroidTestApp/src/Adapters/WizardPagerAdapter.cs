/*
 * Shows a set of image names as swipeable, zoomable pages in a ViewPager, building each URL from
 * one of three global templates. Each page's image loads asynchronously with a progress bar and
 * falls back to a placeholder on failure. Successful loads drop the disk-cached copy and clear any
 * failure record, and file-not-found failures are saved through the data service.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Com.Davemorrissey.Labs.Subscaleview;
using Microsoft.AppCenter.Crashes;
using Com.Nostra13.Universalimageloader.Core.Assist;
using System;
using System.Collections.Generic;
using System.IO;
using Android.Support.V4.View;

namespace AndroidTestApp.Adapters
{
	class WizardPagerAdapter : PagerAdapter
	{
		Context context;
		string[] images;
		LayoutInflater layoutInflater;
		/// <summary>
		/// 1 selects the GP template, 2 the product-reference template, and any other value the
		/// reference template.
		/// </summary>
		int ReferenceImage = 0;
		public WizardPagerAdapter(Context context, string[] images, int ReferenceImage)
		{
			this.images = images;
			this.context = context;
			layoutInflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
			this.ReferenceImage = ReferenceImage;
		}

		public override int Count
		{
			get
			{
				return images.Length;
			}
		}

		public override bool IsViewFromObject(View view, Java.Lang.Object obj)
		{
			// Pages match only if WizardLayout's root is a RelativeLayout, since InstantiateItem
			// returns that root and DestroyItem casts to it.
			return view == obj as RelativeLayout;
		}

		public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
		{
			container.RemoveView((RelativeLayout)objectValue);
		}
		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
		{
			View view = layoutInflater.Inflate(Resource.Layout.WizardLayout, container, false);
			try
			{
				SubsamplingScaleImageView imageViewLarge = view.FindViewById<SubsamplingScaleImageView>(Resource.Id.imageViewLarge);
				var progressBar = view.FindViewById(Resource.Id.progressBar) as ProgressBar;
				var imageViewError = view.FindViewById<ImageView>(Resource.Id.imageViewError);
				// This adapter has no remove action, so the error/remove icon is always hidden.
				imageViewError.Visibility = ViewStates.Gone;
				string ImageURL = string.Empty;
				// A null or empty name yields a page with no image and no placeholder.
				if (!string.IsNullOrEmpty(images[position]))
				{
					try
					{
						if (ReferenceImage == 1)
							ImageURL = string.Format(SharedData.GlobalVariable.GPImageUrl, images[position]);
						else if (ReferenceImage == 2)
							ImageURL = string.Format(SharedData.GlobalVariable.ProductReferenceImageUrl, images[position]);
						else
							ImageURL = string.Format(SharedData.GlobalVariable.ReferenceImageUrl, images[position]);
						// The bitmap callback shows the image; the fail-reason callback records
						// only file-not-found causes; the last callback shows the placeholder and
						// drops the cached copy.
						MainApplication.imageLoader.LoadImage(ImageURL, new Utils.ImageLoadingListener((imageURL, view1, bitmap) =>
						{
							imageViewLarge.SetImage(ImageSource.CachedBitmap(bitmap));
							progressBar.Visibility = ViewStates.Gone;
							MainApplication.imageLoader.DiskCache.Remove(imageURL);
							MainApplication.dataService.RemoveFailedImages(imageURL);
						}, (imageURL, view1) =>
						{
							progressBar.Visibility = ViewStates.Visible;
						}, (imageURL, view1, failReason) =>
						{
							progressBar.Visibility = ViewStates.Gone;
							imageViewLarge.SetBackgroundResource(Resource.Drawable.default_placeholder);
							if (failReason.Cause is Java.IO.FileNotFoundException)
							{
								MainApplication.dataService.SaveFailedImages(new SharedData.Models.FailedImages
								{
									ImageName = imageURL
								});
							}
						}, (imageURL, view1) =>
						{
							progressBar.Visibility = ViewStates.Gone;
							imageViewLarge.SetBackgroundResource(Resource.Drawable.default_placeholder);
							MainApplication.imageLoader.DiskCache.Remove(imageURL);
						}));
					}
					catch (Exception)
					{
						imageViewLarge.SetBackgroundResource(Resource.Drawable.default_placeholder);
					}
				}
				container.AddView(view);
			}
			catch (Exception ex)
			{
				// The view is returned even when an exception skipped AddView.
				Crashes.TrackError(ex);
			}
			return view;
		}
	}
}
