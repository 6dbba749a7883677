/*
 * Shows the cart's products as swipeable pages in a ViewPager, each loading a zoomable product
 * image from a URL built from one of two global templates. Each page also shows a remove icon that
 * asks for confirmation, then deletes the item from the stored cart and the shared cart map. It
 * then tells the open fragments and activities held in Utilities to refresh, and installs a new
 * adapter over the same, now shorter, list. Load success and failure are recorded through the data
 * service.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Fragments;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using Com.Davemorrissey.Labs.Subscaleview;
using Microsoft.AppCenter.Crashes;
using Com.Nostra13.Universalimageloader.Core.Assist;
using System;
using System.Collections.Generic;
using System.IO;
using Android.Support.V4.View;

namespace AndroidTestApp.Adapters
{
	class CartWizardPagerAdapter : PagerAdapter
	{
		Context context;
		/// <summary>
		/// Removal deletes from this list in place, and the same list object is passed to the
		/// replacement adapter, so the caller's list shrinks too.
		/// </summary>
		List<OProductGPList> products;

		LayoutInflater layoutInflater;
		ViewPager viewPager;
		/// <summary>
		/// When true, pages use the product-reference URL template with ReferenceImageName;
		/// otherwise the GP template with ImageName.
		/// </summary>
		bool IsReference = false;
		OrderCartFragment fragment;
		public CartWizardPagerAdapter(Context context, List<OProductGPList> products, ViewPager viewPager, bool IsReference, OrderCartFragment _fragment)
		{
			this.products = products;
			this.context = context;
			this.viewPager = viewPager;
			this.IsReference = IsReference;
			fragment = _fragment;
			layoutInflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
		}

		public override int Count
		{
			get
			{
				return products.Count;
			}
		}

		/// <summary>
		/// InstantiateItem returns the inflated root, so a page matches only if WizardLayout's root
		/// is a RelativeLayout; DestroyItem's cast relies on the same.
		/// </summary>
		public override bool IsViewFromObject(View view, Java.Lang.Object obj)
		{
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
				string ImageURL = string.Empty;
				// With no ImageName nothing is loaded, but the page still gets its remove icon and
				// is added.
				if (!string.IsNullOrEmpty(products[position].ImageName))
				{
					try
					{
						if (IsReference)
						{
							ImageURL = string.Format(SharedData.GlobalVariable.ProductReferenceImageUrl, products[position].ReferenceImageName);
						}
						else
						{
							ImageURL = string.Format(SharedData.GlobalVariable.GPImageUrl, products[position].ImageName);
						}
						// The callback that receives a bitmap shows it; the two-argument callback
						// that only shows the progress bar marks the start. The one with a fail
						// reason and the last one fall back to the placeholder.
						MainApplication.imageLoader.LoadImage(ImageURL, new Utils.ImageLoadingListener((imageURL, view1, bitmap) =>
						{
							imageViewLarge.SetImage(ImageSource.CachedBitmap(bitmap));
							progressBar.Visibility = ViewStates.Gone;
							// After display, the disk-cached copy is dropped and any earlier
							// failure record for this URL is cleared.
							MainApplication.imageLoader.DiskCache.Remove(imageURL);
							MainApplication.dataService.RemoveFailedImages(imageURL);
						}, (imageURL, view1) =>
						{
							progressBar.Visibility = ViewStates.Visible;
						}, (imageURL, view1, failReason) =>
						{
							progressBar.Visibility = ViewStates.Gone;
							imageViewLarge.SetBackgroundResource(Resource.Drawable.default_placeholder);
							// Only a file-not-found cause is saved as a failed image; other
							// failures just show the placeholder.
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
				imageViewError.Visibility = ViewStates.Visible;
				// Guards against adding a second Click handler to this icon.
				if (!imageViewError.HasOnClickListeners)
				{
					imageViewError.Click += (a, b) =>
					{
						// position is captured when the page is built; the handler reads
						// products[position] when clicked.
						int ProductID = products[position].ID;
						AlertDialog.Builder builder = new AlertDialog.Builder(this.context, Resource.Style.MyDialogTheme);
						AlertDialog alertDialog = null;
						builder.SetTitle("Confirm remove");
						builder.SetMessage("Are you sure want to remove " + products[position].DesignNo + "?");
						builder.SetPositiveButton("Remove", (sender, args) =>
						{
							if (Utilities.gCartItem.ContainsKey(products[position].ID))
							{
								CartItem gCart = Utilities.gCartItem[products[position].ID];
								MainApplication.dataService.RemoveCartItemList(gCart.CartItemID);
								Utilities.gCartItem.Remove(products[position].ID);
								if (Utilities.catalogFragment != null)
								{
									Utilities.catalogFragment.UpdateDataset();
								}
								if (Utilities.homeFragment != null)
								{
									Utilities.homeFragment.UpdateDataset();
								}
								if (Utilities.baseFragmentActivity != null)
								{
									Utilities.baseFragmentActivity.SetMenuItem();
								}
								if (Utilities.mainActivity != null)
								{
									Utilities.mainActivity.SetMenuItem();
								}
								// Removal runs only if the product's ID is in the shared cart map;
								// otherwise the dialog closes and nothing changes.
								products.Remove(products[position]);
								fragment.Refresh();
								// A fresh adapter makes the pager rebuild every page, so positions
								// captured by older handlers no longer apply.
								viewPager.Adapter = new CartWizardPagerAdapter(this.context, this.products, this.viewPager, this.IsReference, this.fragment);
								try
								{
									// With 3 items, removing position 2 leaves Count 2 ==
									// position, so the pager moves to 1. Removing position 0
									// leaves Count 2, so it stays on 0. Removing the only item
									// leaves Count 0 == 0, so the dialog is dismissed.
									if (products.Count == position)
									{
										if (products.Count > 0)
											viewPager.SetCurrentItem(position - 1, true);
										else
											alertDialog.Dismiss();
									}
									else
									{
										if (products.Count > 0)
											viewPager.SetCurrentItem(position, true);
									}
								}
								catch (Exception)
								{
								}
							}
						});
						builder.SetNegativeButton("Cancel", (sender, args) =>
						{

						});
						alertDialog = builder.Create();
						alertDialog.Show();
						// Only the width (MatchParent) and height (WrapContent) of these params
						// are applied to the dialog window.
						WindowManagerLayoutParams wmlp = new WindowManagerLayoutParams(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent, WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
						wmlp.Gravity = Android.Views.GravityFlags.CenterVertical;
						alertDialog.Window.SetLayout(wmlp.Width, wmlp.Height);
					};
				}
				container.AddView(view);
			}
			catch (Exception ex)
			{
				// If any step throws, the error is reported and the view is still returned,
				// possibly without having been added to the container.
				Crashes.TrackError(ex);
			}
			return view;
		}
	}
}
