/*
 * Binds the home screen's product grid. Each cell shows a product's design number, size, weights,
 * quantities, star colour, favourite mark and image, and is coloured by whether the product is in
 * the shared cart dictionary Utilities.gCartItem. Click handlers are attached once per recycled
 * holder and look up the current row at click time. From there they edit the cart through
 * MainApplication.dataService, open the quantity picker QtyDialogControl or a comment dialog, or
 * open an order dialog that can upload a reference image and post the order to the service. That
 * order dialog shares adapter fields and static image fields with the quantity text handlers and
 * with SetImage, so only one such dialog's state is held at a time. After a cart change the code
 * refreshes the home fragment and the menu items of the activities kept in Utilities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Text;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.View.Menu;
using Android.Support.V7.Widget;
using AndroidTestApp.Fragments;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Com.Davemorrissey.Labs.Subscaleview;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Cache.Disc.Impl;
using Com.Nostra13.Universalimageloader.Cache.Memory.Impl;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Utils;
using Xamarin.Android.ImageCropper;
using Android.Locations;
using static Android.Manifest;
using Android.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Plugin.CurrentActivity;
using Microsoft.AppCenter.Crashes;
using Android.Graphics.Drawables;
using Android.Views;
using Java.IO;
using Java.Lang;
using Microsoft.AppCenter.Analytics;

namespace AndroidTestApp.Adapters
{
	/// <summary>
	/// RecyclerView adapter over a list owned by the caller. No code here adds or removes rows, so
	/// ItemCount follows whatever the list holds when the view asks.
	/// </summary>
	public class HomeProductAdapter : RecyclerView.Adapter
	{
		Context context;
		/// <summary>
		/// Holds the caller's list instance. The adapter writes back into its items: WDC with
		/// spaces removed, IsFavorite and IsRecent.
		/// </summary>
		List<OProductGPList> ProductList;
		/// <summary>
		/// Cell sizes in pixels, set by SetHeight. Both stay 0 until SetHeight is called.
		/// </summary>
		int layoutHeight;
		int layoutWidth;
		/// <summary>
		/// Placeholder drawable for loading, an empty URI and failure, with memory and disk caching
		/// and EXIF orientation taken into account.
		/// </summary>
		public DisplayImageOptions options = new DisplayImageOptions.Builder()
			.ShowImageOnLoading(Resource.Drawable.ic_placeholder)
			.ShowImageForEmptyUri(Resource.Drawable.ic_placeholder)
			.ShowImageOnFail(Resource.Drawable.ic_placeholder)
			.CacheInMemory(true)
			.CacheOnDisk(true)
			.ConsiderExifParams(true)
			.Build();
		/// <summary>
		/// Fragment set as target of the quantity picker with request code 333. It also supplies
		/// GetString and Activity to the order dialog.
		/// </summary>
		HomeFragment fragment;
		/// <summary>
		/// Used by every click handler to map the tapped cell back to its current adapter position.
		/// </summary>
		RecyclerView recyclerView;
		int SelectedCatalogID;
		/// <summary>
		/// Only stores references. SetHeight should run before the first bind so cells get a real
		/// size.
		/// </summary>
		public HomeProductAdapter(HomeFragment _fragment, Context _context, List<OProductGPList> _arrayList, RecyclerView _recyclerView, int SelectedCatalogID)
		{
			fragment = _fragment;
			context = _context;
			ProductList = _arrayList;
			recyclerView = _recyclerView;
			this.SelectedCatalogID = SelectedCatalogID;
		}

		public override int ItemCount
		{
			get
			{
				return ProductList.Count;
			}
		}

		/// <summary>
		/// Converts dp sizes to pixels for cell layout. Passing -1 as noOfCol keeps the previous
		/// layoutWidth and updates only layoutHeight; any other value is itself treated as a dp
		/// width. Product cells use layoutHeight for both sides, while loader cells use layoutWidth
		/// by layoutHeight.
		/// </summary>
		public void SetHeight(int noOfCol, int viewHeight)
		{

			if (noOfCol != -1)
			{
				layoutWidth = GetLayoutHeightWidth(noOfCol);
			}
			layoutHeight = GetLayoutHeightWidth(viewHeight);
		}

		/// <summary>
		/// Converts i density-independent pixels to screen pixels and truncates toward zero. For
		/// example, 100 dp at density 1.5 gives 150, and 101 dp gives 151 after dropping the .5.
		/// </summary>
		int GetLayoutHeightWidth(int i)
		{
			return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, i, context.Resources.DisplayMetrics);
		}

		/// <summary>
		/// Scroll listener holding a product list adapter and a grid layout manager. OnScrolled
		/// only forwards to the base class, so scrolling triggers nothing extra here.
		/// </summary>
		private class ScrollListener : RecyclerView.OnScrollListener
		{

			GridLayoutManager gridLayout;
			ProductListAdapter productListAdapter;
			public ScrollListener(ProductListAdapter _productListAdapter, GridLayoutManager _gridLayoutManager)
			{
				productListAdapter = _productListAdapter;
				gridLayout = _gridLayoutManager;
			}

			public override void OnScrolled(RecyclerView recyclerView, int i, int i2)
			{
				base.OnScrolled(recyclerView, i, i2);
			}
		}
		/// <summary>
		/// Static views of the order dialog currently open. They are reassigned each time that
		/// dialog opens, so the static SetImage can reach them without an adapter instance.
		/// </summary>
		public static RelativeLayout rlFullview2;
		public static SubsamplingScaleImageView imageViewLarge2;
		public static ImageView ivReferenceImage, ivReferenceRemove;
		/// <summary>
		/// Set once a reference image is chosen. Order submit uploads imageUri only when this is
		/// true; the remove button, dialog cancel and a successful order clear it.
		/// </summary>
		public static bool IsImageAdded;

		public static Android.Net.Uri imageUri;
		/// <summary>
		/// Puts a chosen image into the open order dialog: the thumbnail, plus the full-screen zoom
		/// view, which is made visible here. A failure from the views is swallowed, for example
		/// when the dialog's cancel handler has set ivReferenceImage to null. The URI is recorded
		/// for upload in either case.
		/// </summary>
		public static void SetImage(Android.Net.Uri uri)
		{
			try
			{
				ivReferenceImage.SetImageURI(uri);
				rlFullview2.Visibility = ViewStates.Visible;
				imageViewLarge2.SetImage(Com.Davemorrissey.Labs.Subscaleview.ImageSource.InvokeUri(uri));

			}
			catch (System.Exception)
			{
			}

			IsImageAdded = true;
			imageUri = uri;

		}

		/// <summary>
		/// Binds one holder. For product cells, all text, colours and visibility are set from the
		/// item and its cart entry, because recycled holders keep earlier state. Click handlers are
		/// attached only when the target view has none yet, so a holder gets one set for its
		/// lifetime. Loader cells only get a size and an indeterminate spinner. Any exception is
		/// reported to App Center and the cell is left as it is.
		/// </summary>
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			try
			{
				if (holder is ProductViewHolder)
				{
					var view = (ProductViewHolder)holder;
					// Product cells are square, using layoutHeight for both width and height.
					var viewGrid = new RecyclerView.LayoutParams(RecyclerView.LayoutParams.WrapContent, RecyclerView.LayoutParams.WrapContent)
					{
						Height = layoutHeight,
						Width = layoutHeight
					};
					view.ItemView.LayoutParameters = viewGrid;

					OProductGPList productItem = ProductList[position];

					// Cart entry keyed by product ID; null means the product is not in the cart.
					// The handlers below capture this local and reassign it on each click.
					CartItem cartItem = null;
					if (Utilities.gCartItem.ContainsKey(productItem.ID))
					{
						cartItem = Utilities.gCartItem[productItem.ID];
					}

					// DesignNo is inserted into the home_starting_code resource string.
					view.tvDesignCode.Text = string.Format(context.GetString(Resource.String.home_starting_code), productItem.DesignNo);


					// Size is shown only when it is non-empty and not "0". The prefix is "Size"
					// when InchAaniName is empty or equals "size" ignoring case; otherwise it is
					// InchAaniName itself. For example, Size "12" with InchAaniName "Ring" shows
					// "Ring-12".
					if (!string.IsNullOrEmpty(productItem.Size) && productItem.Size.ToString() != "0")
					{
						if (string.IsNullOrEmpty(productItem.InchAaniName) || productItem.InchAaniName.ToLower().Equals("size"))
						{
							view.tvSize1.Text = "Size-" + productItem.Size.ToString();
						}
						else
						{
							view.tvSize1.Text = productItem.InchAaniName + "-" + productItem.Size.ToString();
						}

						view.tvSize1.Visibility = ViewStates.Visible;
					}
					else
					{
						view.tvSize1.Visibility = ViewStates.Gone;
					}

					// The checkbox is hidden, but the handlers below still set its Checked value
					// as a selection mark.
					view.chkSelector.Visibility = ViewStates.Gone;

					// Ratings 0 and 1 give a golden star, 2 silver and 3 bronze. Any other value
					// leaves whatever colour the recycled view already had.
					if (productItem.Rating == 1)
					{
						view.tvStar.SetTextColor(context.Resources.GetColor(Resource.Color.colorStarGolden));
					}
					else if (productItem.Rating == 2)
					{
						view.tvStar.SetTextColor(context.Resources.GetColor(Resource.Color.colorStarSilver));
					}
					else if (productItem.Rating == 3)
					{
						view.tvStar.SetTextColor(context.Resources.GetColor(Resource.Color.colorStarBronze));
					}
					else if (productItem.Rating == 0)
					{
						view.tvStar.SetTextColor(context.Resources.GetColor(Resource.Color.colorStarGolden));
					}

					// A null or empty ImageName leaves imageURL null, which hides the image view
					// instead of loading anything.
					string imageURL = null;

					if (!string.IsNullOrEmpty(productItem.ImageName))
					{
						imageURL = productItem.ImageName;
					}

					if (imageURL != null)
					{
						imageURL = string.Format(GlobalVariable.GPImageUrl, imageURL);
						// Callbacks given to the utility listener. The one receiving a bitmap
						// hides the spinner and drops the URL from the disk cache and from the
						// failed-image store. The one with two arguments shows the spinner. The
						// one with a failReason hides it and may record the failure. The last
						// drops the disk cache entry and hides the spinner.
						MainApplication.imageLoader.DisplayImage(imageURL, view.imgJewel, new AndroidTestApp.Utils.ImageLoadingListener((imageURL, view1, bitmap) =>
						{
							MainApplication.imageLoader.DiskCache.Remove(imageURL);
							view.progressBar.Visibility = ViewStates.Gone;
							MainApplication.dataService.RemoveFailedImages(imageURL);
						}, (imageURL, view1) =>
						{
							view.progressBar.Visibility = ViewStates.Visible;
						}, (imageURL, view1, failReason) =>
						{
							view.progressBar.Visibility = ViewStates.Gone;
							// Only a FileNotFoundException cause is saved as a failed image. Other
							// failures just hide the spinner.
							if (failReason.Cause is FileNotFoundException)
							{
								MainApplication.dataService.SaveFailedImages(new FailedImages
								{
									ImageName = imageURL
								});
							}
						}, (imageURL, view1) =>
						{
							MainApplication.imageLoader.DiskCache.Remove(imageURL);
							view.progressBar.Visibility = ViewStates.Gone;
						}));
						view.imgJewel.Visibility = ViewStates.Visible;
					}
					else
					{
						view.imgJewel.Visibility = ViewStates.Gone;
					}

					// Products in the cart get a checked box and an accent, bold design code.
					// Others get the primary colour and normal weight.
					if (cartItem != null)
					{
						view.chkSelector.Checked = true;
						view.tvDesignCode.SetTextColor(context.Resources.GetColor(Resource.Color.accent));
						view.tvDesignCode.SetTypeface(null, TypefaceStyle.Bold);
					}
					else
					{
						view.tvDesignCode.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
						view.tvDesignCode.SetTypeface(null, TypefaceStyle.Normal);
					}

					// The tvParchuran label is accented only for a cart entry whose ProductType is
					// 4. Cart entries built in this file use ProductType 3.
					if (cartItem != null)
					{
						if(cartItem.ProductType == 4)
						{
							view.tvParchuran.SetTextColor(context.Resources.GetColor(Resource.Color.accent));
						}
                        else
                        {
							view.tvParchuran.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
						}
					}
                    else
                    {
						view.tvParchuran.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
					}

					if (productItem.IsFavorite)
					{
						view.tvFavorite.SetTextColor(context.Resources.GetColor(Resource.Color.accent));
						view.tvFavorite.Text = "♥";
					}
					else
					{
						view.tvFavorite.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
						view.tvFavorite.Text = "♡";
					}

					// The remark label is accented only when the cart entry has a non-empty
					// comment.
					if (cartItem != null && !string.IsNullOrEmpty(cartItem.Comment))
					{
						view.tvRemark.SetTextColor(context.Resources.GetColor(Resource.Color.accent));
					}
					else
					{
						view.tvRemark.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
					}

					// First quantity shows Q-1 by default for products not in the cart. In the
					// cart it shows Qty1 and is accented only above 1, so the default quantity of
					// 1 stays plain.
					if (cartItem != null)
					{
						view.tvQty1.Text = "Q-" + cartItem.Qty1;
						if (cartItem.Qty1 > 1)
						{
							view.tvQty1.SetTextColor(context.Resources.GetColor(Resource.Color.accent));
						}
                        else
                        {
							view.tvQty1.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
						}
					}
					else
					{
						view.tvQty1.Text = "Q-1";
						view.tvQty1.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
					}
					// The first weight line uses the label "W" by default. It keeps that label
					// when WDC is empty or does not split into two or three parts.
					view.tvWeight1.Text = string.Format(context.GetString(Resource.String.weighttype), productItem.Weight, "W");
					// WDC holds ';'-separated labels for up to three weights. Spaces are removed
					// in place on the list item before splitting. For example, "A; B" becomes
					// "A;B", which splits into two labels, so the second weight row appears using
					// Weight2. A trailing separator such as "A;" also gives two parts, the second
					// one empty.
					if (!string.IsNullOrEmpty(productItem.WDC))
					{
						productItem.WDC = productItem.WDC.Replace(" ", "");
						if (productItem.WDC.ToString().Split(';').Length == 2)
						{
							view.tvWeight2.Visibility = ViewStates.Visible;
							view.tvQty2.Visibility = ViewStates.Visible;

							view.tvWeight1.Text = string.Format(context.GetString(Resource.String.weighttype), productItem.Weight, productItem.WDC.Split(';')[0]);
							view.tvWeight2.Text = string.Format(context.GetString(Resource.String.weighttype), productItem.Weight2, productItem.WDC.Split(';')[1]);

							// Second quantity shows Q-0 when the product is not in the cart.
							// Otherwise it shows Qty2, accented when above 0.
							if (cartItem != null)
							{
								view.tvQty2.Text = "Q-" + cartItem.Qty2;
								if (cartItem.Qty2 > 0)
								{
									view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.accent));
								}
                                else
                                {
									view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
								}
							}
							else
							{
								view.tvQty2.Text = "Q-0";
								view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
							}

							view.tvWeight3.Visibility = ViewStates.Gone;
							view.tvQty3.Visibility = ViewStates.Gone;
						}
						else if (productItem.WDC.Split(';').Length == 3)
						{
							view.tvWeight2.Visibility = ViewStates.Visible;
							view.tvQty2.Visibility = ViewStates.Visible;
							view.tvWeight3.Visibility = ViewStates.Visible;
							view.tvQty3.Visibility = ViewStates.Visible;

							view.tvWeight1.Text = string.Format(context.GetString(Resource.String.weighttype), productItem.Weight, productItem.WDC.Split(';')[0]);
							view.tvWeight2.Text = string.Format(context.GetString(Resource.String.weighttype), productItem.Weight2, productItem.WDC.Split(';')[1]);
							view.tvWeight3.Text = string.Format(context.GetString(Resource.String.weighttype), productItem.Weight3, productItem.WDC.Split(';')[2]);

							if (cartItem != null)
							{
								view.tvQty2.Text = "Q-" + cartItem.Qty2;
								view.tvQty3.Text = "Q-" + cartItem.Qty3;
								if (cartItem.Qty2 > 0)
								{
									view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.accent));
								}
                                else
                                {
									view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
								}

								if (cartItem.Qty3 > 0)
								{
									view.tvQty3.SetTextColor(context.Resources.GetColor(Resource.Color.accent));
								}
                                else
                                {
									view.tvQty3.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
								}
							}
							else
							{
								view.tvQty2.Text = "Q-0";
								view.tvQty3.Text = "Q-0";
								view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
								view.tvQty3.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
							}
						}
						else
						{
							view.tvWeight2.Visibility = ViewStates.Gone;
							view.tvQty2.Visibility = ViewStates.Gone;
							view.tvWeight3.Visibility = ViewStates.Gone;
							view.tvQty3.Visibility = ViewStates.Gone;
						}
					}
					else
					{
						view.tvWeight2.Visibility = ViewStates.Gone;
						view.tvQty2.Visibility = ViewStates.Gone;
						view.tvWeight3.Visibility = ViewStates.Gone;
						view.tvQty3.Visibility = ViewStates.Gone;
					}

					// These handlers outlive any single binding, so each reads the row position at
					// click time instead of using the bound position. A negative position means
					// the cell is not a current row, and the click is ignored.
					if (!view.firstRow.HasOnClickListeners)
					{
						view.firstRow.Click += delegate
						{
							try
							{
								int itemPosition = recyclerView.GetChildPosition(view.mainView);
								if (itemPosition < 0)
									return;
								OProductGPList productItem = ProductList[itemPosition];

								if (Utilities.gCartItem.ContainsKey(productItem.ID))
								{
									cartItem = Utilities.gCartItem[productItem.ID];
								}
								else
								{
									cartItem = null;
								}

								// The picker lists 0 to 10 in order, so the chosen index equals
								// the quantity. The initial check is 1 for a product not in the
								// cart, otherwise the stored Qty1. Control 1 tells the picker to
								// edit Qty1.
								List<string> values = new List<string> { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
								int selected = 1;
								if (cartItem != null)
								{
									selected = cartItem.Qty1;
								}
								// The target fragment with request code 333 is set before Show.
								// The cast requires context to be a MainActivity.
								Android.Support.V4.App.DialogFragment newFragment = QtyDialogControl.newInstance(view, productItem, values, selected, "Select Qty", 1);
								Android.Support.V4.App.FragmentManager ft = ((MainActivity)context).SupportFragmentManager;
								newFragment.SetTargetFragment(fragment, 333);
								newFragment.Show(ft, newFragment.GetType().Name);
							}
							catch (System.Exception e)
							{
								Crashes.TrackError(e);
							}
						};
					}

					// Same as the first-row handler but for the second weight: the default
					// selection is 0 and control 2 edits Qty2.
					if (!view.llWeight2.HasOnClickListeners)
					{
						view.llWeight2.Click += delegate
						{
							try
							{
								int itemPosition = recyclerView.GetChildPosition(view.mainView);
								if (itemPosition < 0)
									return;
								OProductGPList productItem = ProductList[itemPosition];

								if (Utilities.gCartItem.ContainsKey(productItem.ID))
								{
									cartItem = Utilities.gCartItem[productItem.ID];
								}
								else
								{
									cartItem = null;
								}

								List<string> values = new List<string> { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
								int selected = 0;
								if (cartItem != null)
								{
									selected = cartItem.Qty2;
								}
								Android.Support.V4.App.DialogFragment newFragment = QtyDialogControl.newInstance(view, productItem, values, selected, "Select Qty", 2);
								Android.Support.V4.App.FragmentManager ft = ((MainActivity)context).SupportFragmentManager;
								newFragment.SetTargetFragment(fragment, 333);
								newFragment.Show(ft, newFragment.GetType().Name);
							}
							catch (System.Exception e)
							{
								Crashes.TrackError(e);
							}
						};
					}

					// Same again for the third weight: the default selection is 0 and control 3
					// edits Qty3.
					if (!view.llWeight3.HasOnClickListeners)
					{
						view.llWeight3.Click += delegate
						{
							try
							{
								int itemPosition = recyclerView.GetChildPosition(view.mainView);
								if (itemPosition < 0)
									return;
								OProductGPList productItem = ProductList[itemPosition];

								if (Utilities.gCartItem.ContainsKey(productItem.ID))
								{
									cartItem = Utilities.gCartItem[productItem.ID];
								}
								else
								{
									cartItem = null;
								}

								List<string> values = new List<string> { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
								int selected = 0;
								if (cartItem != null)
								{
									selected = cartItem.Qty3;
								}
								Android.Support.V4.App.DialogFragment newFragment = QtyDialogControl.newInstance(view, productItem, values, selected, "Select Qty", 3);
								Android.Support.V4.App.FragmentManager ft = ((MainActivity)context).SupportFragmentManager;
								newFragment.SetTargetFragment(fragment, 333);
								newFragment.Show(ft, newFragment.GetType().Name);
							}
							catch (System.Exception e)
							{
								Crashes.TrackError(e);
							}
						};
					}

					// Opens a comment dialog prefilled with the cart entry's comment, if there is
					// an entry.
					if (!view.tvRemark.HasOnClickListeners)
					{
						view.tvRemark.Click += delegate
						{
							try
							{
								int itemPosition = recyclerView.GetChildPosition(view.mainView);
								if (itemPosition < 0)
									return;
								OProductGPList productItem = ProductList[itemPosition];

								if (Utilities.gCartItem.ContainsKey(productItem.ID))
								{
									cartItem = Utilities.gCartItem[productItem.ID];
								}
								else
								{
									cartItem = null;
								}

								LayoutInflater li = LayoutInflater.From(context);
								var promptsView = li.Inflate(Resource.Layout.dialog_box_comment, null);

								Android.App.AlertDialog.Builder alertDialogBuilder = new Android.App.AlertDialog.Builder(context, Resource.Style.Dialog);
								alertDialogBuilder.SetView(promptsView);

								EditText userInput = promptsView
										.FindViewById<EditText>(Resource.Id.etComment);

								if (cartItem != null)
								{
									userInput.Text = cartItem.Comment;
								}


								alertDialogBuilder
										.SetCancelable(true)
										.SetPositiveButton("OK", delegate
										{
											// If the product is not in the cart, OK creates an
											// entry carrying the comment (ProductType 3, quantity
											// 1, the product's three weights). It saves the entry,
											// registers it in gCartItem and refreshes the home
											// list and menus. If the product is in the cart, only
											// the comment changes on the existing entry, which is
											// the same object held in gCartItem. Both paths then
											// mark the cell as selected.
											try
											{
												if (cartItem == null)
												{
													CartItem item = new CartItem()
													{
														CartID = 1,
														Comment = userInput.Text,
														FSID = productItem.ID,
														ProductType = 3,
														Qty1 = 1,
														SrNo = 1,
														Weight = productItem.Weight,
														Weight2 = productItem.Weight2,
														Weight3 = productItem.Weight3
													};

													MainApplication.dataService.SaveCartItemList(item);

													if (!Utilities.gCartItem.ContainsKey(item.FSID))
													{
														Utilities.gCartItem.Add(item.FSID, item);
													}
													else
													{
														Utilities.gCartItem[item.FSID] = item;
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
												}
												else
												{
													CartItem item = cartItem;
													item.Comment = userInput.Text;
													MainApplication.dataService.SaveCartItemList(item);
												}

												view.tvRemark.SetTextColor(context.Resources.GetColor(Resource.Color.accent));
												view.chkSelector.Checked = true;
												view.tvDesignCode.SetTextColor(context.Resources.GetColor(Resource.Color.accent));
												view.tvDesignCode.SetTypeface(null, TypefaceStyle.Bold);
											}
											catch (System.Exception e)
											{
												Crashes.TrackError(e);
											}
										})
										.SetNegativeButton("Cancel", delegate
										{
										});

								Android.App.AlertDialog alertDialog = alertDialogBuilder.Create();
								alertDialog.Show();
							}
							catch (System.Exception e)
							{
								Crashes.TrackError(e);
							}
						};
					}

					if (!view.tvFavorite.HasOnClickListeners)
					{
						// Toggles the favourite in memory and on the label, persists it through
						// dataService, and refreshes the home list.
						view.tvFavorite.Click += delegate
						{
							try
							{
								int itemPosition = recyclerView.GetChildPosition(view.mainView);
								if (itemPosition < 0)
									return;
								OProductGPList productItem = ProductList[itemPosition];

								if (productItem.IsFavorite)
								{
									productItem.IsFavorite = false;
									view.tvFavorite.Text = "♡";
									view.tvFavorite.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
								}
								else
								{
									productItem.IsFavorite = true;
									view.tvFavorite.Text = "♥";
									view.tvFavorite.SetTextColor(context.Resources.GetColor(Resource.Color.accent));
								}

								MainApplication.dataService.UpdateIsFavoriteOProductGPList(productItem);

								// Shared preference flag recording that favourites changed. Commit
								// writes it synchronously.
								var sharedPreferenceEditor = MainApplication.sharedPreferences.Edit();
								sharedPreferenceEditor.PutBoolean(GlobalVariable.prefIsFavouriteUpdated, true);
								sharedPreferenceEditor.Commit();

								if (Utilities.homeFragment != null)
								{
									Utilities.homeFragment.UpdateDataset();
								}

							}
							catch (System.Exception e)
							{
								Crashes.TrackError(e);
							}
						};
					}

					if (!view.tvParchuran.HasOnClickListeners)
					{
						// Opens the order dialog for this product. It offers party, sub-party and
						// KT pickers, quantities per weight, setting, other and filling texts, and
						// an optional reference image, then sends the order to the service.
						view.tvParchuran.Click += delegate
						{
							try
							{
								int itemPosition = recyclerView.GetChildPosition(view.mainView);
								if (itemPosition < 0)
									return;
								// Kept in the adapter field rather than a local, because the
								// quantity text handlers are instance methods that read its
								// weights.
								this.productItem = ProductList[itemPosition];

								
								LayoutInflater li = LayoutInflater.From(context);
								var promptsView = li.Inflate(Resource.Layout.dialog_box_parchuran, null);

								Android.App.AlertDialog.Builder alertDialogBuilder = new Android.App.AlertDialog.Builder(context, Resource.Style.DialogSmallFullScreen);
								alertDialogBuilder.SetView(promptsView);

								var OrderParchuran = promptsView.FindViewById<Button>(Resource.Id.btnOrderUpload);
								TextView tvDialogDesignCode = promptsView.FindViewById<TextView>(Resource.Id.tvDialogDesignCode);
								TextView tvParFilling = promptsView
										.FindViewById<TextView>(Resource.Id.tvParFilling);

                                InstantAutoComplete actvPartyCode = promptsView.FindViewById<InstantAutoComplete>(Resource.Id.actvPartyCode);

								// Quantity fields and weight labels also go into adapter fields so
								// the same handlers can reach them.
								etParQuantity = promptsView.FindViewById<EditText>(Resource.Id.etParQuantity);
								tvParWeight = promptsView.FindViewById<TextView>(Resource.Id.tvParWeight);
								TextView tvParSetting = promptsView
										.FindViewById<TextView>(Resource.Id.tvParSetting);

								TextView tvParOther = promptsView
										.FindViewById<TextView>(Resource.Id.tvParOther);

								TextView tvParType2 = promptsView.FindViewById<TextView>(Resource.Id.tvParType2);
								etParType2Quantity = promptsView.FindViewById<EditText>(Resource.Id.etParType2Quantity);
								tvParWeight2 = promptsView.FindViewById<TextView>(Resource.Id.tvParWeight2);

								TextView tvParType3 = promptsView.FindViewById<TextView>(Resource.Id.tvParType3);
								etParType3Quantity = promptsView.FindViewById<EditText>(Resource.Id.etParType3Quantity);
								tvParWeight3 = promptsView.FindViewById<TextView>(Resource.Id.tvParWeight3);

								// These statics are reassigned to this dialog's views so that
								// SetImage updates the dialog now open.
								ivReferenceImage = promptsView.FindViewById<ImageView>(Resource.Id.ivReferenceImage);
								ivReferenceRemove = promptsView.FindViewById<ImageView>(Resource.Id.ivReferenceRemove);
								ImageView ivFVTransparent = promptsView.FindViewById<ImageView>(Resource.Id.ivFVTransparent);
								imageViewLarge2 = promptsView.FindViewById<SubsamplingScaleImageView>(Resource.Id.imageViewLarge);
								rlFullview2 = promptsView.FindViewById<RelativeLayout>(Resource.Id.rlFullview);
								InstantAutoComplete actvSubPartyCode = promptsView.FindViewById<InstantAutoComplete>(Resource.Id.actvSubPartyCode);
								InstantAutoComplete actvKT = promptsView.FindViewById<InstantAutoComplete>(Resource.Id.actvKT);


								var CustomerPartyForms = new List<OCustomerPartyForm>();

								// Party codes come from the customer of the app user matching the
								// current request's UserID. With no such user the list stays
								// empty, and every customer code then fails validation.
								AppUser CustParchuranItem = MainApplication.dataService.GetAppUser(GlobalVariable.commanRequest.UserID).FirstOrDefault();

								if (CustParchuranItem != null)
								{
									CustomerPartyForms = MainApplication.dataService.GetOCustomerPartyFormCustomerWiseForParchuranOrder(CustParchuranItem.CustomerID).OrderBy(x => x.PartyCode).ToList();
								}

								// Extra quantity rows start hidden. They appear only when WDC
								// splits into two or three labels, and then the first label
								// replaces the design code in the header.
								tvParType2.Visibility = ViewStates.Gone;
								etParType2Quantity.Visibility = ViewStates.Gone;
								tvParWeight2.Visibility = ViewStates.Gone;
								tvParType3.Visibility = ViewStates.Gone;
								etParType3Quantity.Visibility = ViewStates.Gone;
								tvParWeight3.Visibility = ViewStates.Gone;

								tvParWeight.Text = string.Format(fragment.GetString(Resource.String.weight), this.productItem.Weight);
								tvDialogDesignCode.Text = this.productItem.DesignCode;

								if (!string.IsNullOrEmpty(this.productItem.WDC))
								{
									this.productItem.WDC = this.productItem.WDC.Replace(" ", "");
									if (this.productItem.WDC.Split(';').Length == 3)
									{
										tvDialogDesignCode.Text = this.productItem.WDC.Split(';')[0].ToString();
										tvParType2.Text = this.productItem.WDC.Split(';')[1].ToString();
										tvParType3.Text = this.productItem.WDC.Split(';')[2].ToString();

										tvParWeight2.Text = string.Format(fragment.GetString(Resource.String.weight), this.productItem.Weight2);
										tvParWeight3.Text = string.Format(fragment.GetString(Resource.String.weight), this.productItem.Weight3);
										etParType2Quantity.Text = "0";
										etParType3Quantity.Text = "0";

										tvParType2.Visibility = ViewStates.Visible;
										etParType2Quantity.Visibility = ViewStates.Visible;
										tvParWeight2.Visibility = ViewStates.Visible;
										tvParType3.Visibility = ViewStates.Visible;
										etParType3Quantity.Visibility = ViewStates.Visible;
										tvParWeight3.Visibility = ViewStates.Visible;
									}
									else if (this.productItem.WDC.Split(';').Length == 2)
									{
										tvDialogDesignCode.Text = this.productItem.WDC.Split(';')[0].ToString();
										tvParType2.Text = this.productItem.WDC.Split(';')[1].ToString();
										tvParWeight2.Text = string.Format(fragment.GetString(Resource.String.weight), this.productItem.Weight2);
										etParType2Quantity.Text = "0";

										tvParType2.Visibility = ViewStates.Visible;
										etParType2Quantity.Visibility = ViewStates.Visible;
										tvParWeight2.Visibility = ViewStates.Visible;
									}
								}

								Android.App.AlertDialog alertDialog = null;
								List<string> partyCodes = new List<string>();
								List<string> subPartyCodes = new List<string>();
								List<string> KTs = new List<string>();

								// Sub-party names (type 1) are loaded only when the app user
								// exists.
								if (CustParchuranItem != null)
								{
									if (CustomerPartyForms != null)
									{										
										foreach (OCustomerPartyForm customer in CustomerPartyForms)
										{
											partyCodes.Add(customer.PartyCode);
										}
									}

									List<string> results = MainApplication.dataService.GetParchuranOrderPartyName(1).Select(x => x.PartyName).ToList();

									foreach (var kt in results)
									{
										subPartyCodes.Add(kt);
									}
								}
								

								// Both lists are sorted alphabetically for the drop-downs. A
								// threshold of 1 shows suggestions after one typed character.
								partyCodes = partyCodes.OrderBy(x => x).ToList();
								subPartyCodes = subPartyCodes.OrderBy(x => x).ToList();

								AutoAdapter adapter = new AutoAdapter(context, Android.Resource.Layout.SimpleDropDownItem1Line, partyCodes);
								actvPartyCode.Threshold = 1;
								actvPartyCode.Adapter = adapter;

								AutoAdapter adapterSubPartyCode = new AutoAdapter(context, Android.Resource.Layout.SimpleDropDownItem1Line, subPartyCodes);
								actvSubPartyCode.Threshold = 1;
								actvSubPartyCode.Adapter = adapterSubPartyCode;


								// KT names (type 2) are loaded whether or not the user exists. An
								// empty entry is added and sorts first.
								KTs.Clear();

								KTs = MainApplication.dataService.GetParchuranOrderPartyName(2).Select(x => x.PartyName).ToList();

								KTs.Add("");
								KTs = KTs.OrderBy(x => x).ToList();

								AutoAdapter adapterKT = new AutoAdapter(context, Android.Resource.Layout.SimpleDropDownItem1Line, KTs);
								actvKT.Threshold = 1;
								actvKT.Adapter = adapterKT;


								// tvParSetting comes from a freshly inflated layout and has no
								// listener yet, so this block runs on every opening of the dialog.
								if (!tvParSetting.HasOnClickListeners)
								{
									// Quantity trackers are reset for the new dialog before the
									// text handlers attach.
									vQty1 = 0; vQty2 = 0; vQty3 = 0;
									etParQuantity.AfterTextChanged += EtParQuantity_AfterTextChanged;
									etParType2Quantity.AfterTextChanged += EtParType2Quantity_AfterTextChanged;
									etParType3Quantity.AfterTextChanged += EtParType3Quantity_AfterTextChanged;

									// Tapping the thumbnail starts the image cropper with
									// guidelines, multi-touch, rotation and flipping enabled,
									// hosted by the fragment's activity.
									ivReferenceImage.Click += (sss, asdd) =>
													 {
														 Xamarin.Android.ImageCropper.CropImage.Activity()
															 .SetGuidelines(CropImageView.Guidelines.On)            // Set guidelines to ON
															 .SetMultiTouchEnabled(true)
															 .SetAllowRotation(true)
															 .SetAllowFlipping(true)
															 .Start(fragment.Activity);
													 };

									// Removing the image clears the upload state and restores the
									// upload icon.
									ivReferenceRemove.Click += (sss, asdd) =>
									{
										IsImageAdded = false;
										ivReferenceImage.SetImageResource(Android.Resource.Drawable.IcMenuUpload);
										imageUri = null;
									};

									// A long press opens the full-screen view only when an image
									// is set. Utilities.IsImageZoom mirrors whether it is open.
									ivReferenceImage.LongClick += (sss, asdd) =>
									{
										if (IsImageAdded)
										{
											rlFullview2.Visibility = ViewStates.Visible;
											Utilities.IsImageZoom = true;
										}
									};

									ivFVTransparent.Click += (sss, asdd) =>
									{
										rlFullview2.Visibility = ViewStates.Gone;
										Utilities.IsImageZoom = false;
									};

									// Setting, Other and Filling each open a small text dialog. A
									// label still showing its placeholder word (matched ignoring
									// case) opens as an empty field, and OK writes the text back
									// to the label. Submit turns a remaining placeholder word into
									// an empty value.
									tvParSetting.Click += delegate
									{
										LayoutInflater li = LayoutInflater.From(context);
										var promptsView2 = li.Inflate(Resource.Layout.dialog_box_comment, null);

										Android.App.AlertDialog.Builder alertDialogBuilder2 = new Android.App.AlertDialog.Builder(context, Resource.Style.Dialog);
										alertDialogBuilder2.SetView(promptsView2);

										TextView tvHeader = promptsView2.FindViewById<TextView>(Resource.Id.tvHeader);
										tvHeader.Text = "Enter Setting:";
										EditText userInput1 = promptsView2
												.FindViewById<EditText>(Resource.Id.etComment);
										userInput1.Hint = "Setting";
										userInput1.Text = tvParSetting.Text.ToLower() == "setting" ? "" : tvParSetting.Text;


										alertDialogBuilder2
														.SetCancelable(true)
														.SetPositiveButton("OK", delegate
														{
															tvParSetting.Text = userInput1.Text;
														})
														.SetNegativeButton("Cancel", delegate
														{
														});

										Android.App.AlertDialog alertDialog2 = alertDialogBuilder2.Create();
										alertDialog2.Show();
									};

									tvParOther.Click += delegate
									{
										LayoutInflater li = LayoutInflater.From(context);
										var promptsView2 = li.Inflate(Resource.Layout.dialog_box_comment, null);

										Android.App.AlertDialog.Builder alertDialogBuilder2 = new Android.App.AlertDialog.Builder(context, Resource.Style.Dialog);
										alertDialogBuilder2.SetView(promptsView2);

										TextView tvHeader = promptsView2.FindViewById<TextView>(Resource.Id.tvHeader);
										tvHeader.Text = "Enter Other:";
										EditText userInput1 = promptsView2
												.FindViewById<EditText>(Resource.Id.etComment);
										userInput1.Hint = "Other";
										userInput1.Text = tvParOther.Text.ToLower() == "other" ? "" : tvParOther.Text;


										alertDialogBuilder2
														.SetCancelable(true)
														.SetPositiveButton("OK", delegate
														{
															tvParOther.Text = userInput1.Text;
														})
														.SetNegativeButton("Cancel", delegate
														{
														});

										Android.App.AlertDialog alertDialog2 = alertDialogBuilder2.Create();
										alertDialog2.Show();
									};

									tvParFilling.Click += delegate
									{
										LayoutInflater li = LayoutInflater.From(context);
										var promptsView2 = li.Inflate(Resource.Layout.dialog_box_comment, null);

										Android.App.AlertDialog.Builder alertDialogBuilder2 = new Android.App.AlertDialog.Builder(context, Resource.Style.Dialog);
										alertDialogBuilder2.SetView(promptsView2);

										TextView tvHeader = promptsView2.FindViewById<TextView>(Resource.Id.tvHeader);
										tvHeader.Text = "Enter Filling:";
										EditText userInput1 = promptsView2
												.FindViewById<EditText>(Resource.Id.etComment);
										userInput1.Hint = "Filling";
										userInput1.Text = tvParFilling.Text.ToLower() == "filling" ? "" : tvParFilling.Text;


										alertDialogBuilder2
														.SetCancelable(true)
														.SetPositiveButton("OK", delegate
														{
															tvParFilling.Text = userInput1.Text;
														})
														.SetNegativeButton("Cancel", delegate
														{
														});

										Android.App.AlertDialog alertDialog2 = alertDialogBuilder2.Create();
										alertDialog2.Show();
									};

                                    // Submit first needs a network connection, a customer code and
                                    // a KT. Each failed check shows a toast and sends nothing.
                                    OrderParchuran.Click += delegate
                                    {
										if (Utilities.IsInternetConnection(context))
										{
											if (string.IsNullOrEmpty(actvPartyCode.Text))
											{
												Toast.MakeText(context, "Customer code cannot be empty.", ToastLength.Long).Show();
												return;
											}
											// The customer code must match a listed party code
											// ignoring case, while the KT check is case-sensitive.
											// The empty KT entry never passes, because emptiness
											// is checked first.
											if (!partyCodes.Select(x => x.ToLower()).Contains(actvPartyCode.Text.ToLower()))
											{
												Toast.MakeText(context, "Please select valid Customer code.", ToastLength.Long).Show();
												return;
											}
											if (string.IsNullOrEmpty(actvKT.Text))
											{
												Toast.MakeText(context, "KT cannot be empty.", ToastLength.Long).Show();
												return;
											}
											if (!KTs.Contains(actvKT.Text))
											{
												Toast.MakeText(context, "Please select valid KT.", ToastLength.Long).Show();
												return;
											}

											// Task.Run only hops back to the UI thread, where the
											// async lambda runs. The button is disabled during the
											// awaited upload and order call and re-enabled
											// afterwards, including after a caught exception.
											Task.Run(async () =>
									  {
										  fragment.Activity.RunOnUiThread(async () =>
							  {
								  try
								  {
									  OrderParchuran.Enabled = false;

									  string ImageName = string.Empty;
                                      

									  if (IsImageAdded)
									  {
										  using (System.IO.FileStream stream = System.IO.File.Open(imageUri.Path, System.IO.FileMode.Open))
										  {
											  // The upload URL is the UploadImage method followed
											  // by the file's last path segment; for example, a
											  // path ending in "/x/crop.jpg" posts to UploadImage
											  // + "crop.jpg". A failed reply or one with an error
											  // leaves ImageName empty, and the order is sent
											  // without an image.
											  UploadFile file = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + stream.Name.Split('/')[stream.Name.Split('/').Length - 1], stream);
											  if (file != null && string.IsNullOrEmpty(file.error))
											  {
												  ImageName = file.Filename;
											  }
										  }
									  }

									  int Qty, Qty2, Qty3;

                                      // An empty field means 1 for the first quantity and 0 for
                                      // the others. Non-numeric text makes int.Parse throw, the
                                      // catch reports it, and no order is sent.
                                      Qty = string.IsNullOrEmpty(etParQuantity.Text) ? 1 : int.Parse(etParQuantity.Text);
                                      Qty2 = string.IsNullOrEmpty(etParType2Quantity.Text) ? 0 : int.Parse(etParType2Quantity.Text);
                                      Qty3 = string.IsNullOrEmpty(etParType3Quantity.Text) ? 0 : int.Parse(etParType3Quantity.Text);

                                      // Local record of the order, with a new GUID, ProductType 4
                                      // and status 0. Placeholder words in Setting, Other and
                                      // Filling become empty strings.
                                      ParchuranOrder parchuranOrder = new ParchuranOrder
                                      {
                                          CustomerCode = actvPartyCode.Text,
										  Extra3 = actvSubPartyCode.Text,
                                          Filename = ImageName,
                                          Filling = tvParFilling.Text.ToLower() == "filling" ? "" : tvParFilling.Text,
                                          UniqueGUID = System.Guid.NewGuid().ToString(),

                                          Kt = actvKT.Text,
                                          OrderStatusId = 0,
                                          Other = tvParOther.Text.ToLower() == "other" ? "" : tvParOther.Text,
                                          ProductID = this.productItem.ID,
                                          ProductType = 4,
                                          Q1Changed = false,
                                          Qty = Qty,
                                          Qty2 = Qty2,
                                          Qty3 = Qty3,
                                          Setting = tvParSetting.Text.ToLower() == "setting" ? "" : tvParSetting.Text,

                                          Comment = "",
                                          IsActive = true,
                                          OrderDate = DateTime.Now,
                                          SrNo = 1,
                                          Weight = this.productItem.Weight,
                                          Weight2 = this.productItem.Weight2,
                                          Weight3 = this.productItem.Weight3

                                      };

                                      // The request copies the local record field by field, except
                                      // OrderStatusId, which is sent as 18.
                                      ParchuranOrderRequest parRequest = new ParchuranOrderRequest
                                      {
                                          UniqueGUID = parchuranOrder.UniqueGUID,
                                          ProductID = parchuranOrder.ProductID,
                                          CustomerCode = parchuranOrder.CustomerCode,
                                          SubPartyCode = parchuranOrder.Extra3,
                                          Kt = parchuranOrder.Kt,
                                          Filename = parchuranOrder.Filename,
                                          Filling = parchuranOrder.Filling,
                                          Setting = parchuranOrder.Setting,
                                          Other = parchuranOrder.Other,
                                          Qty = parchuranOrder.Qty,
                                          Qty2 = parchuranOrder.Qty2,
                                          Qty3 = parchuranOrder.Qty3,
                                          OrderStatusId = 18,
                                          ProductType = parchuranOrder.ProductType,
                                          SrNo = parchuranOrder.SrNo,
                                          Comment = parchuranOrder.Comment,
                                          IsActive = parchuranOrder.IsActive,
                                          OrderDate = parchuranOrder.OrderDate,
                                          Weight = parchuranOrder.Weight,
                                          Weight2 = parchuranOrder.Weight2,
                                          Weight3 = parchuranOrder.Weight3

                                      };

                                      // The serialized request is written to a file together with
                                      // the method name before the call is made.
                                      string str = DataSerializer.Serialize(parRequest);

                                      Utilities.WriteToFile(AppMethods.SaveParchuranOrder+"\n"+str, context);

                                      ParchuranOrderResponse response = await GlobalVariable.ServiceCalls<ParchuranOrderResponse>(AppMethods.SaveParchuranOrder, parRequest);

									  // Success needs a response with IsSuccess and a Result. The
									  // server's GUID and status then replace the local ones
									  // before the order is saved.
									  if (response != null && response.IsSuccess && response.Result != null)
									  {
										  parchuranOrder.UniqueGUID = response.Result.UniqueGUID;
										  parchuranOrder.OrderStatusId = response.Result.OrderStatusId;

										  // A sub-party name not already listed (ignoring case) is
										  // stored as type 1, so it appears in the list next time.
										  if (!subPartyCodes.Select(x => x.ToLower()).Contains(parchuranOrder.Extra3.ToLower()))
										  {
											  MainApplication.dataService.AddParchuranOrderPartyName(new ParchuranOrderPartyName
											  {
												  PartyName = parchuranOrder.Extra3,
												  Type = 1
											  });
										  }

										  MainApplication.dataService.SaveParchuranOrderList(parchuranOrder);

										  Toast.MakeText(context, "Order has been placed successfully.", ToastLength.Long).Show();

										  Utilities.HideKeyboard(fragment.Activity, promptsView);
                                          // alertDialog is captured by reference. It is assigned
                                          // after this handler is attached but before the dialog
                                          // is shown, so it is set by the time submit runs.
                                          alertDialog.Dismiss();
                                          IsImageAdded = false;
                                          imageUri = null;
                                      }
                                      else
                                      {
                                          // On failure the dialog stays open. The server message
                                          // is shown when there is one.
                                          if (response != null && !string.IsNullOrEmpty(response.Message))
                                          {
                                              Toast.MakeText(context, "Something went wrong! " + response.Message, ToastLength.Long).Show();
                                          }
                                          else
                                          {
                                              Toast.MakeText(context, "Something went wrong! Please try again later...", ToastLength.Long).Show();
                                          }
                                      }


                                  }
                                  catch (System.Exception e)
                                  {
                                      Crashes.TrackError(e);
                                  }
                                  OrderParchuran.Enabled = true;
                              });
									  });
								  }
								  else
								  {
									  Toast.MakeText(context, "No internet connection.", ToastLength.Long).Show();
								  }
                                    };
								}

								alertDialogBuilder.SetCancelable(true);
								alertDialog = alertDialogBuilder.Create();
								// Cancelling the dialog clears the image state and the static
								// thumbnail reference.
								alertDialog.CancelEvent += delegate
								{
									IsImageAdded = false;
									ivReferenceImage = null;
									imageUri = null;
								};
								alertDialog.Show();
								// Only the width and height of these params are used: the dialog
								// fills the screen width and wraps its content height.
								WindowManagerLayoutParams lp = new WindowManagerLayoutParams(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent, Android.Views.WindowManagerTypes.Phone, Android.Views.WindowManagerFlags.Fullscreen, Format.Translucent);
								lp.Gravity = GravityFlags.Center;
								alertDialog.Window.SetLayout(lp.Width, lp.Height);

								// Forces the soft keyboard open once the dialog is showing.
								var imm = (Android.Views.InputMethods.InputMethodManager)context.GetSystemService(Context.InputMethodService);
								imm.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Forced, Android.Views.InputMethods.HideSoftInputFlags.None);
							}
							catch (System.Exception e)
							{
								Crashes.TrackError(e);
							}
						};
					}

					// Tapping a cell toggles the product's cart membership, and a long press opens
					// its detail page. The checkbox's change handler is empty.
					if (!view.ItemView.HasOnClickListeners)
					{
						view.chkSelector.CheckedChange += (_a, _b) =>
						{
						};

						view.ItemView.Click += delegate
						{
							try
							{
								int itemPosition = recyclerView.GetChildPosition(view.mainView);
								if (itemPosition < 0)
									return;
								OProductGPList productItem = ProductList[itemPosition];

								if (Utilities.gCartItem.ContainsKey(productItem.ID))
								{
									cartItem = Utilities.gCartItem[productItem.ID];
								}
								else
								{
									cartItem = null;
								}

								// Adding uses a default entry (ProductType 3, Qty1 1). Removing
								// deletes the stored row by CartItemID, drops the entry from
								// gCartItem and resets the cell's labels to their defaults.
								if (cartItem == null)
								{
									CartItem item = new CartItem()
									{
										CartID = 1,
										Comment = "",
										FSID = productItem.ID,
										ProductType = 3,
										Qty1 = 1,
										SrNo = 1,
										Weight = productItem.Weight,
										Weight2 = productItem.Weight2,
										Weight3 = productItem.Weight3
									};

									// A stored cart row for this product, if there is one,
									// replaces the default, so its saved quantities and comment
									// come back.
									CartItem cartItem1 = MainApplication.dataService.GetCartItemFromPID(productItem.ID).FirstOrDefault();

									if (cartItem1 != null)
									{
										item = cartItem1;
									}

									// The special remark is shown only when it is non-empty and
									// the Utilities.IsSpecialRemark switch is on.
									if (!string.IsNullOrEmpty(productItem.SpecialRemark) && Utilities.IsSpecialRemark)
									{
										ShowAlert.ShowMessage(context, productItem.SpecialRemark);
									}

									MainApplication.dataService.SaveCartItemList(item);

									if (!Utilities.gCartItem.ContainsKey(item.FSID))
									{
										Utilities.gCartItem.Add(item.FSID, item);
									}
									else
									{
										Utilities.gCartItem[item.FSID] = item;
									}
									view.chkSelector.Checked = true;
									view.tvDesignCode.SetTextColor(context.Resources.GetColor(Resource.Color.accent));
									view.tvDesignCode.SetTypeface(null, TypefaceStyle.Bold);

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
                                }
								else
								{
									if (cartItem != null)
									{                                      
                                        MainApplication.dataService.RemoveCartItemList(cartItem.CartItemID);
										Utilities.gCartItem.Remove(cartItem.FSID);
									}
									view.chkSelector.Checked = false;
									view.tvDesignCode.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
									view.tvDesignCode.SetTypeface(null, TypefaceStyle.Normal);
									view.tvRemark.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
									view.tvQty1.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
									view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
									view.tvQty3.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));
									view.tvQty1.Text = "Q-1";
									view.tvQty2.Text = view.tvQty3.Text = "Q-0";
									view.tvParchuran.SetTextColor(context.Resources.GetColor(Resource.Color.colorPrimary));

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
                                }

                            }
                            catch (System.Exception e)
                            {
                                Crashes.TrackError(e);
                            }
                        };

						view.ItemView.LongClick += delegate
						{
							try
							{
								int itemPosition = recyclerView.GetChildPosition(view.mainView);
								if (itemPosition < 0)
									return;
								OProductGPList productItem = ProductList[itemPosition];

								// Marks the product as recent and persists that before navigating.
								productItem.IsRecent = true;
								MainApplication.dataService.UpdateIsRecentOProductGPList(productItem);

								Intent intent = new Intent(context, typeof(BaseFragmentActivity));
								// The whole list's IDs and the tapped index are left in Utilities,
								// and the detail activity is told which fragment to show and which
								// product ID to open.
								Utilities.ProductIDList = ProductList.Select(x => x.ID).ToList();
								Utilities.SelectedProductIndex = itemPosition;
								intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "JewelleryDetailFragment");
								Android.OS.Bundle b = new Android.OS.Bundle();
								b.PutInt("ProductID", productItem.ID);
								intent.PutExtra("bundle", b);
								context.StartActivity(intent);

							}
							catch (System.Exception e)
							{
								Crashes.TrackError(e);
							}
						};
					}
				}
				else if (holder is ProductLoaderViewHolder)
				{
					// Loader cells spin indeterminately and use layoutWidth by layoutHeight,
					// unlike the square product cells.
					var loaderViewHolder = (ProductLoaderViewHolder)holder;
					loaderViewHolder.progressBar.Indeterminate = true;

					var viewGrid = new RecyclerView.LayoutParams(RecyclerView.LayoutParams.WrapContent, RecyclerView.LayoutParams.WrapContent)
					{
						Height = layoutHeight,
						Width = layoutWidth
					};
					loaderViewHolder.ItemView.LayoutParameters = viewGrid;
				}
			}
			catch (System.Exception e)
			{
				Crashes.TrackError(e);
			}
		}

		/// <summary>
		/// A parse failure sets vQty1 to 0 and leaves the weight label unchanged. On success the
		/// first weight label shows quantity times Weight; for example, 2 and 5.5 give 11. Other
		/// quantity fields still tracked as 0 are rewritten to "0" with weight 0. Their handlers
		/// are detached around that write so they do not fire.
		/// </summary>
		private void EtParQuantity_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
		{
			if (!string.IsNullOrEmpty(etParQuantity.Text))
			{
				if (int.TryParse(etParQuantity.Text, out vQty1))
				{
					tvParWeight.Text = string.Format(fragment.GetString(Resource.String.weight), vQty1 * productItem.Weight);
					if (vQty2 == 0)
					{
						etParType2Quantity.AfterTextChanged -= EtParType2Quantity_AfterTextChanged;
						etParType2Quantity.Text = "0";
						tvParWeight2.Text = string.Format(fragment.GetString(Resource.String.weight), 0);
						etParType2Quantity.AfterTextChanged += EtParType2Quantity_AfterTextChanged;
					}
					if (vQty3 == 0)
					{
						etParType3Quantity.AfterTextChanged -= EtParType3Quantity_AfterTextChanged;
						etParType3Quantity.Text = "0";
						tvParWeight3.Text = string.Format(fragment.GetString(Resource.String.weight), 0);
						etParType3Quantity.AfterTextChanged += EtParType3Quantity_AfterTextChanged;
					}
				}
			}
		}

		/// <summary>
		/// Mirror of the first-quantity handler for the third quantity, using Weight3. Fields for
		/// the first and second quantities still tracked as 0 are reset to "0" with their handlers
		/// detached.
		/// </summary>
		private void EtParType3Quantity_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
		{
			if (!string.IsNullOrEmpty(etParType3Quantity.Text))
			{
				if (int.TryParse(etParType3Quantity.Text, out vQty3))
				{
					tvParWeight3.Text = string.Format(fragment.GetString(Resource.String.weight), vQty3 * productItem.Weight3);
					if (vQty1 == 0)
					{
						etParQuantity.AfterTextChanged -= EtParQuantity_AfterTextChanged;
						etParQuantity.Text = "0";
						tvParWeight.Text = string.Format(fragment.GetString(Resource.String.weight), 0);
						etParQuantity.AfterTextChanged += EtParQuantity_AfterTextChanged;
					}
					if (vQty2 == 0)
					{
						etParType2Quantity.AfterTextChanged -= EtParType2Quantity_AfterTextChanged;
						etParType2Quantity.Text = "0";
						tvParWeight2.Text = string.Format(fragment.GetString(Resource.String.weight), 0);
						etParType2Quantity.AfterTextChanged += EtParType2Quantity_AfterTextChanged;
					}
				}
			}
		}

		/// <summary>
		/// Mirror for the second quantity, using Weight2. It resets the first and third fields
		/// while they are still tracked as 0.
		/// </summary>
		private void EtParType2Quantity_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
		{
			if (!string.IsNullOrEmpty(etParType2Quantity.Text))
			{
				if (int.TryParse(etParType2Quantity.Text, out vQty2))
				{
					tvParWeight2.Text = string.Format(fragment.GetString(Resource.String.weight), vQty2 * productItem.Weight2);
					if (vQty1 == 0)
					{
						etParQuantity.AfterTextChanged -= EtParQuantity_AfterTextChanged;
						etParQuantity.Text = "0";
						tvParWeight.Text = string.Format(fragment.GetString(Resource.String.weight), 0);
						etParQuantity.AfterTextChanged += EtParQuantity_AfterTextChanged;
					}
					if (vQty3 == 0)
					{
						etParType3Quantity.AfterTextChanged -= EtParType3Quantity_AfterTextChanged;
						etParType3Quantity.Text = "0";
						tvParWeight3.Text = string.Format(fragment.GetString(Resource.String.weight), 0);
						etParType3Quantity.AfterTextChanged += EtParType3Quantity_AfterTextChanged;
					}
				}
			}
		}

		/// <summary>
		/// View type 1 inflates the loader cell, view type 0 the product cell, and any other value
		/// returns null.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			switch (viewType)
			{
				case 1:
					var loaderView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_product_loader, parent, false);
					return new ProductLoaderViewHolder(loaderView);
				case 0:
					var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.home_product_cell, parent, false);
					return new ProductViewHolder(view);

				default:
					break;
			}

			return null;
		}
		/// <summary>
		/// State of the order dialog currently open, shared with the three quantity handlers.
		/// Opening another dialog overwrites it.
		/// </summary>
		EditText etParQuantity, etParType2Quantity, etParType3Quantity;
		TextView tvParWeight, tvParWeight2, tvParWeight3;
		int vQty1, vQty2, vQty3;
		OProductGPList productItem;

		/// <summary>
		/// Caches the product cell's child views. mainView is the cell root that click handlers
		/// pass to GetChildPosition.
		/// </summary>
		private class ProductViewHolder : RecyclerView.ViewHolder
		{
			public ProgressBar progressBar;
			public ImageView imgJewel;
			public TextView tvDesignCode;
			public TextView tvSize1, tvWeight1, tvQty1, tvWeight2, tvQty2, tvWeight3, tvQty3;
			public CheckBox chkSelector;
			public TextView tvRemark, tvFavorite, tvParchuran, tvStar;
			public CardView parentCard;
			public View mainView;
			public LinearLayout firstRow, llWeight2, llWeight3;
			public ProductViewHolder(View view) : base(view)
			{
				mainView = view;
				parentCard = (CardView)view.FindViewById(Resource.Id.parentCard);
				imgJewel = (ImageView)view.FindViewById(Resource.Id.imgProduct);
				tvDesignCode = (TextView)view.FindViewById(Resource.Id.tvDesignCode);
				tvSize1 = (TextView)view.FindViewById(Resource.Id.tvSize1);
				tvWeight1 = (TextView)view.FindViewById(Resource.Id.tvWeight1);
				tvQty1 = (TextView)view.FindViewById(Resource.Id.tvQty1);
				tvWeight2 = (TextView)view.FindViewById(Resource.Id.tvWeight2);
				tvQty2 = (TextView)view.FindViewById(Resource.Id.tvQty2);
				tvWeight3 = (TextView)view.FindViewById(Resource.Id.tvWeight3);
				tvQty3 = (TextView)view.FindViewById(Resource.Id.tvQty3);
				chkSelector = (CheckBox)view.FindViewById(Resource.Id.checkSelector);
				progressBar = (ProgressBar)view.FindViewById(Resource.Id.progressBar);
				tvRemark = (TextView)view.FindViewById(Resource.Id.tvRemark);
				tvStar = (TextView)view.FindViewById(Resource.Id.tvStar);
				tvFavorite = (TextView)view.FindViewById(Resource.Id.tvFavorite);
				tvParchuran = (TextView)view.FindViewById(Resource.Id.tvParchuran);
				firstRow = (LinearLayout)view.FindViewById(Resource.Id.firstRow);
				llWeight2 = (LinearLayout)view.FindViewById(Resource.Id.llWeight2);
				llWeight3 = (LinearLayout)view.FindViewById(Resource.Id.llWeight3);
			}
		}

		private class ProductLoaderViewHolder : RecyclerView.ViewHolder
		{
			public ProgressBar progressBar;

			public ProductLoaderViewHolder(View view) : base(view)
			{
				progressBar = (ProgressBar)view.FindViewById(Resource.Id.progressBar);
			}
		}
		/// <summary>
		/// Single-choice quantity picker for one of three cart quantities, chosen by the control
		/// number: 1 edits Qty1, 2 edits Qty2 and 3 edits Qty3.
		/// </summary>
		private class QtyDialogControl : Android.Support.V4.App.DialogFragment
		{
			public ProductViewHolder view;
			public int selected;
			public string title = string.Empty;
			public List<string> values;
			public OProductGPList product;
			int contorl;
			/// <summary>
			/// Copies the holder, product, choices, initial index, title and control number into
			/// fields that OnCreateDialog and the click listener read.
			/// </summary>
			public static QtyDialogControl newInstance(ProductViewHolder _view, OProductGPList _product, List<string> _values, int _selected, string _title,int _control)
			{
				QtyDialogControl f = new QtyDialogControl();
				f.view = _view;
				f.selected = _selected;
				f.values = _values;
				f.title = _title;
				f.product = _product;
				f.contorl = _control;
				return f;
			}

			public override void OnCreate(Bundle bundle)
			{
				base.OnCreate(bundle);

			}

			/// <summary>
			/// Builds the dialog with a custom header showing the title, with the header's radio
			/// group hidden, and the values as a single-choice list.
			/// </summary>
			public override Dialog OnCreateDialog(Bundle bundle)
			{

				Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(Activity);

				View customTitle = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_box_qty_header, null);
				RadioGroup rgLifeProductLimit = (RadioGroup)customTitle.FindViewById(Resource.Id.rgLifeProductLimit);
				TextView tvHeader = customTitle.FindViewById<TextView>(Resource.Id.tvHeader);
				tvHeader.Text = title;
				rgLifeProductLimit.Visibility = ViewStates.Gone;
				builder.SetCustomTitle(customTitle);

				// Tapping an item calls the listener, which applies the choice and dismisses the
				// dialog; there are no OK or Cancel buttons.
				builder.SetSingleChoiceItems(values.ToArray(), selected, new DialogInterfaceOnClickListener(this));

					return builder.Create();
			}


			class DialogInterfaceOnClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener
			{
				QtyDialogControl parent;
				public DialogInterfaceOnClickListener(QtyDialogControl _parent)
				{
					parent = _parent;
				}
				/// <summary>
				/// which is the tapped index, equal to the quantity because the values run from 0
				/// to 10.
				/// </summary>
				public void OnClick(IDialogInterface dialog, int which)
				{
					try
					{
						parent.selected = which;
						// Control 1 creates a cart entry with Qty1 set to the choice, or updates
						// Qty1 on the existing entry. Both paths set Q1Changed, so later edits to
						// the other quantities leave Qty1 alone.
						if (parent.contorl == 1)
						{
							if (Utilities.gCartItem != null && !Utilities.gCartItem.ContainsKey(parent.product.ID))
							{
								CartItem item = new CartItem()
								{
									CartID = 1,
									Comment = "",
									FSID = parent.product.ID,
									ProductType = 3,
									Qty1 = parent.selected,
									SrNo = 1,
									Qty2 = 0,
									Qty3 = 0,
									Weight = parent.product.Weight,
									Weight2 = parent.product.Weight2,
									Weight3 = parent.product.Weight3,
									Q1Changed = true
								};

								MainApplication.dataService.SaveCartItemList(item);

								if (!Utilities.gCartItem.ContainsKey(item.FSID))
									Utilities.gCartItem.Add(item.FSID, item);
								else
									Utilities.gCartItem[item.FSID] = item;

								if (Utilities.homeFragment != null)
									Utilities.homeFragment.UpdateDataset();

								if (Utilities.baseFragmentActivity != null)
									Utilities.baseFragmentActivity.SetMenuItem();

								if (Utilities.mainActivity != null)
									Utilities.mainActivity.SetMenuItem();
							}
							else
							{
								CartItem item = null;

								if (Utilities.gCartItem.ContainsKey(parent.product.ID))
								{
									item = Utilities.gCartItem[parent.product.ID];
									item.Qty1 = parent.selected;
									item.Q1Changed = true;
									MainApplication.dataService.SaveCartItemList(item);
								}
							}

							// Qty1 is plain only at 1 and accented otherwise; for example,
							// choosing 0 shows an accented "Q-0".
							if (parent.selected == 1)
								parent.view.tvQty1.SetTextColor(parent.Resources.GetColor(Resource.Color.colorPrimary));
							else
								parent.view.tvQty1.SetTextColor(parent.Resources.GetColor(Resource.Color.accent));
							parent.view.tvQty1.Text = "Q-" + parent.selected.ToString();

							parent.view.chkSelector.Checked = true;
							parent.view.tvDesignCode.SetTextColor(parent.Resources.GetColor(Resource.Color.accent));
							parent.view.tvDesignCode.SetTypeface(null, TypefaceStyle.Bold);
						}
						else if (parent.contorl == 2)
						{
							// Control 2 creates an entry with only Qty2 set, or updates Qty2 on
							// the existing entry.
							bool isQ1Changed = false;

							if (Utilities.gCartItem != null && !Utilities.gCartItem.ContainsKey(parent.product.ID))
							{
								CartItem item = new CartItem()
								{
									CartID = 1,
									Comment = "",
									FSID = parent.product.ID,
									ProductType = 3,
									Qty1 = 0,
									Qty2 = parent.selected,
									Qty3 = 0,
									SrNo = 1,
									Weight = parent.product.Weight,
									Weight2 = parent.product.Weight2,
									Weight3 = parent.product.Weight3
								};

								MainApplication.dataService.SaveCartItemList(item);

								if (!Utilities.gCartItem.ContainsKey(item.FSID))
									Utilities.gCartItem.Add(item.FSID, item);
								else
									Utilities.gCartItem[item.FSID] = item;

								if (Utilities.homeFragment != null)
									Utilities.homeFragment.UpdateDataset();

								if (Utilities.baseFragmentActivity != null)
									Utilities.baseFragmentActivity.SetMenuItem();

								if (Utilities.mainActivity != null)
									Utilities.mainActivity.SetMenuItem();
							}
							else if (Utilities.gCartItem.ContainsKey(parent.product.ID))
							{
								CartItem item = Utilities.gCartItem[parent.product.ID];
								item.Qty2 = parent.selected;
								// If Qty1 was never picked explicitly, setting another quantity
								// zeroes it. For example, a cell tap creates an entry with Qty1 1
								// and Q1Changed false; choosing 3 here then stores Qty2 3 and Qty1
								// 0 and shows "Q-3" and "Q-0".
								if (!item.Q1Changed)
								{
									item.Qty1 = 0;
								}
								else
								{
									isQ1Changed = true;
								}
								MainApplication.dataService.SaveCartItemList(item);
							}


							if (parent.selected == 0)
								parent.view.tvQty2.SetTextColor(parent.Resources.GetColor(Resource.Color.colorPrimary));
							else
								parent.view.tvQty2.SetTextColor(parent.Resources.GetColor(Resource.Color.accent));
							parent.view.tvQty2.Text = "Q-" + parent.selected.ToString();

							if (!isQ1Changed)
							{
								parent.view.tvQty1.Text = "Q-" + 0;
							}

							parent.view.chkSelector.Checked = true;
							parent.view.tvDesignCode.SetTextColor(parent.Resources.GetColor(Resource.Color.accent));
							parent.view.tvDesignCode.SetTypeface(null, TypefaceStyle.Bold);
						}
						else if (parent.contorl == 3)
						{
							// Control 3 follows the same rules as control 2, applied to Qty3.
							bool isQ1Changed = false;

							if (Utilities.gCartItem != null && !Utilities.gCartItem.ContainsKey(parent.product.ID))
							{
								CartItem item = new CartItem()
								{
									CartID = 1,
									Comment = "",
									FSID = parent.product.ID,
									ProductType = 3,
									Qty1 = 0,
									Qty2 = 0,
									Qty3 = parent.selected,
									SrNo = 1,
									Weight = parent.product.Weight,
									Weight2 = parent.product.Weight2,
									Weight3 = parent.product.Weight3
								};

								MainApplication.dataService.SaveCartItemList(item);

								if (!Utilities.gCartItem.ContainsKey(item.FSID))
									Utilities.gCartItem.Add(item.FSID, item);
								else
									Utilities.gCartItem[item.FSID] = item;

								if (Utilities.homeFragment != null)
									Utilities.homeFragment.UpdateDataset();

								if (Utilities.baseFragmentActivity != null)
									Utilities.baseFragmentActivity.SetMenuItem();

								if (Utilities.mainActivity != null)
									Utilities.mainActivity.SetMenuItem();
							}
							else if (Utilities.gCartItem.ContainsKey(parent.product.ID))
							{
								CartItem item = Utilities.gCartItem[parent.product.ID];
								item.Qty3 = parent.selected;

								if (!item.Q1Changed)
								{
									item.Qty1 = 0;
								}
								else
								{
									isQ1Changed = true;
								}
								MainApplication.dataService.SaveCartItemList(item);
							}

							if (parent.selected == 0)
								parent.view.tvQty3.SetTextColor(parent.Resources.GetColor(Resource.Color.colorPrimary));
							else
								parent.view.tvQty3.SetTextColor(parent.Resources.GetColor(Resource.Color.accent));
							parent.view.tvQty3.Text = "Q-" + parent.selected.ToString();

							if (!isQ1Changed)
							{
								parent.view.tvQty1.Text = "Q-" + 0;
							}

							parent.view.chkSelector.Checked = true;
							parent.view.tvDesignCode.SetTextColor(parent.Resources.GetColor(Resource.Color.accent));
							parent.view.tvDesignCode.SetTypeface(null, TypefaceStyle.Bold);
						}

						// The dialog closes after any choice; errors before this point are
						// reported and leave it open.
						dialog.Dismiss();
					}
					catch (System.Exception e)
					{
						Crashes.TrackError(e);
					}
				}
			}
		}
	}
}
