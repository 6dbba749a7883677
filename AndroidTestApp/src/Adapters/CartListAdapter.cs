/*
 * Binds the entries of a cart to rows of a RecyclerView. Each row shows a product image, an
 * optional reference image, the product's attributes and up to three quantity and weight lines,
 * and lets the user edit the quantities and a comment or remove the entry. A row's position
 * selects a key from the cart dictionary, and that key is resolved to a product in the shared
 * ProductList, which is filled from MainApplication.dataService when a product is missing. Edits
 * are saved through the matching entry in Utilities.gCartItem. Event handlers are attached once
 * per view holder and find the row's current position when they fire, not when they are attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Fragments;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Utils;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Cache.Memory;
using Com.Nostra13.Universalimageloader.Utils;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Android.Util;
using AndroidTestApp.FastScroll;
using Microsoft.AppCenter.Crashes;
using Java.Lang;

namespace AndroidTestApp.Adapters
{
    /// <summary>
    /// Builds a fresh holder per created view and rebinds it for every position it is recycled
    /// into. The fast-scroll overrides at the end come from BaseRecyclerAdapter.
    /// </summary>
    public class CartListAdapter : BaseRecyclerAdapter
    {
        /// <summary>
        /// Used to read string resources, build the remove dialog, show toasts and check
        /// connectivity.
        /// </summary>
        Context context;
        /// <summary>
        /// Cart entries keyed by product ID. Row N shows the Nth key of Keys.ToList(), which is
        /// recomputed on every bind and in every event handler, so positions always follow the
        /// dictionary's current contents.
        /// </summary>
        Dictionary<int, CartItem> CartList;
        int layoutHeight, layoutWidth;
       
        /// <summary>
        /// Products resolved so far, matched to cart keys by ID. Entries are appended whenever a
        /// lookup misses. The whole list is handed to the fragment when a large image is shown.
        /// </summary>
        public List<OProductGPList> ProductList;
        /// <summary>
        /// Maps a holder's root view back to its current adapter position inside the event
        /// handlers.
        /// </summary>
        RecyclerView recyclerView;
        /// <summary>
        /// Receives long-clicks on either image so it can show the large image view.
        /// </summary>
        OrderCartFragment fragment;

		public DisplayImageOptions options;

        /// <summary>
        /// Stores references to the caller's dictionary and list without copying them. Products
        /// added here and entries removed later are therefore visible to the caller as well.
        /// </summary>
        public CartListAdapter(OrderCartFragment _fragment, Context _context, Dictionary<int, CartItem> _arrayList, 
                               List<OProductGPList> _ProductList, RecyclerView _recyclerView)
        {
            fragment = _fragment;
            context = _context;
            CartList = _arrayList;
            ProductList = _ProductList;
            recyclerView = _recyclerView;

			// The same placeholder drawable is used while loading, for an empty URI and on
			// failure. Results are cached in memory and on disk, and EXIF orientation is honoured.
			options = new DisplayImageOptions.Builder()
			                .ShowImageOnLoading(Resource.Drawable.ic_image_background)
			                .ShowImageForEmptyUri(Resource.Drawable.ic_image_background)
                            .ShowImageOnFail(Resource.Drawable.ic_image_background)
                           .CacheInMemory(true)
			               .CacheOnDisk(true)
			               .ConsiderExifParams(true)
			               .Build();
        }

        /// <summary>
        /// One row per cart entry, whether or not its product can be resolved.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                return CartList.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
				CartItemHolder cartHolder = (CartItemHolder)holder;
				// Example: with keys {12, 7, 30}, position 1 binds the product with ID 7.
				int FSID = CartList.Keys.ToList()[position];

				OProductGPList obj;
				// Looks in the local list first and falls back to the data service. A fetched
				// product is appended so that later binds and handlers find it without another
				// query. If the service returns null, the method returns before any view of the
				// row is changed.
				if (ProductList.Count(x => x.ID == FSID) == 0)
				{
					obj = MainApplication.dataService.GetOProductGP(FSID);

					if (obj == null)
						return;

					ProductList.Add(obj);
				}
				else
				{
					obj = ProductList.Where(x => x.ID == FSID).First();
				}

				if (obj == null)
					return;
            
				// The serial-number format receives a 1-based index, and the double format is used
				// for every weight and total weight below.
				string srNoFormat = context.GetString(Resource.String.txt_sr_no);
                string doubleFormat = context.GetString(Resource.String.txt_double);

                // GPImageUrl is a format string that takes the product's image name as its only
                // argument.
                string imgUrl = string.Format(GlobalVariable.GPImageUrl, obj.ImageName);

				// The four lambdas handle completion, loading start, failure and cancellation, in
				// that order, as their regions mark. Each one toggles the spinner over the main
				// image.
				MainApplication.imageLoader.DisplayImage(imgUrl, cartHolder.orderImg, new ImageLoadingListener((imageURL, view1, bitmap) =>
                {
					#region Complete Event
					// After a successful load the disk copy is dropped and any record of this URL
					// as a failed image is cleared.
					MainApplication.imageLoader.DiskCache.Remove(imageURL);
					cartHolder.progressBar.Visibility = ViewStates.Gone;
                    MainApplication.dataService.RemoveFailedImages(imageURL);
					#endregion
				}, (imageURL, view1) =>
				{
					#region Running Event
					cartHolder.progressBar.Visibility = ViewStates.Visible;
					#endregion
                }, (imageURL, view1, failReason) =>
                {
                    #region Failed Event
                    cartHolder.progressBar.Visibility = ViewStates.Gone;
                    // Only a missing-file cause is recorded through SaveFailedImages. Any other
                    // failure just hides the spinner.
                    if (failReason.Cause is Java.IO.FileNotFoundException)
                    {
                        MainApplication.dataService.SaveFailedImages(new FailedImages()
                            {
                                ImageName = imageURL
                            });
                    }
                    #endregion
                }, (imageURL, view1) =>
                {
                    #region Cancel Event
					MainApplication.imageLoader.DiskCache.Remove(imageURL);
					cartHolder.progressBar.Visibility = ViewStates.Gone;
                    #endregion
                }));


				// The reference image is loaded and shown only when a reference name exists.
				// Otherwise its view is hidden, so a recycled row does not keep the previous
				// item's picture.
				if (!string.IsNullOrEmpty(obj.ReferenceImageName))
				{
					imgUrl = string.Format(GlobalVariable.ProductReferenceImageUrl, obj.ReferenceImageName);

					MainApplication.imageLoader.DisplayImage(imgUrl, cartHolder.orderImgReference, new ImageLoadingListener((imageURL, view1, bitmap) =>
					{
						#region Complete Event
						MainApplication.imageLoader.DiskCache.Remove(imageURL);
						cartHolder.progressBarReference.Visibility = ViewStates.Gone;
                        MainApplication.dataService.RemoveFailedImages(imageURL);
						#endregion
					}, (imageURL, view1) =>
					{
						#region Running Event
						cartHolder.progressBarReference.Visibility = ViewStates.Visible;
						#endregion
					}, (imageURL, view1, failReason) =>
					{
						#region Failed Event
						cartHolder.progressBarReference.Visibility = ViewStates.Gone;
                        if (failReason.Cause is Java.IO.FileNotFoundException)
                        {
                            MainApplication.dataService.SaveFailedImages(new FailedImages()
                                {
                                    ImageName = imageURL
                                });
                        }
						#endregion
                    }, (imageURL, view1) =>
                    {
                        #region Cancel Event
						MainApplication.imageLoader.DiskCache.Remove(imageURL);
						cartHolder.progressBarReference.Visibility = ViewStates.Gone;
                        #endregion
					}));
					cartHolder.orderImgReference.Visibility = ViewStates.Visible;
				}
				else
				{
					cartHolder.orderImgReference.Visibility = ViewStates.Gone;
				}				

				// Position 0 is shown as serial 1, position 4 as serial 5.
				cartHolder.srNo.Text = string.Format(srNoFormat, position + 1);
				cartHolder.orderDesignCode.Text = obj.DesignNo;
                cartHolder.cdType.Text = obj.DesignCode;
				// The unit is left out when InchAaniName equals "size" in any case. Example: Size
				// 7 with "Inch" gives "Size: 7 Inch", while "SIZE" gives "Size: 7". A null
				// InchAaniName throws here, and the outer catch reports it, leaving the rest of
				// the row unbound.
				cartHolder.size.Text = "Size: " + obj.Size + ((obj.InchAaniName.ToLower().Equals("size"))? "" : " " + obj.InchAaniName);
				cartHolder.kt.Text = "KT: " + obj.Kt;
				cartHolder.tone.Text = "Tone: " + obj.ToneName;
				cartHolder.stone.Text = "Stone: " + obj.CenterStoneName;
				cartHolder.metal.Text = "Metal: " + obj.MetalColorName;

				// Setting this text fires the quantity handler attached on an earlier bind. That
				// handler sees text equal to the stored Qty1 and returns, so binding alone never
				// saves.
				cartHolder.cdTypeQuantity.Text = CartList[FSID].Qty1.ToString();
				cartHolder.cdTypeWeight.Text = string.Format(doubleFormat, obj.Weight);
				// Example: a quantity of 3 and a weight of 2.5 give 7.5, printed with the double
				// format.
				cartHolder.cdTypeTotalWeight.Text = string.Format(doubleFormat, CartList[FSID].Qty1 * obj.Weight);

                // Both extra lines start hidden on every bind. Only the WDC branch below reveals
                // them, so a recycled row never keeps lines from another item.
                cartHolder.csd1Container.Visibility = ViewStates.Gone;
                cartHolder.csd2Container.Visibility = ViewStates.Gone;

				// Spaces are stripped from the cached product itself, and the value is then split
				// on ';'. Example: "A; B" becomes "A;B" and splits into A and B. Two parts show
				// one extra line, three or more parts show two extra lines and ignore the rest,
				// and a single part leaves only the DesignCode line.
				if (!string.IsNullOrEmpty(obj.WDC))
				{
					obj.WDC = obj.WDC.Replace(" ", "");

                    if (obj.WDC.ToString().Split(';').Length == 2)
                    {
                        // The first WDC part overrides the DesignCode text set above as the first
                        // line's label.
                        cartHolder.cdType.Text = obj.WDC.ToString().Split(';')[0];
                        cartHolder.csdType1.Text = obj.WDC.ToString().Split(';')[1];

						cartHolder.csdType1Quantity.Text = CartList[FSID].Qty2.ToString();
						cartHolder.csdType1Weight.Text = string.Format(doubleFormat, obj.Weight2);
						cartHolder.csdType1TotalWeight.Text = string.Format(doubleFormat, CartList[FSID].Qty2 * obj.Weight2);

                        cartHolder.csd1Container.Visibility = ViewStates.Visible;
                    }
                    else if (obj.WDC.Split(';').Length > 2)
                    {
                        cartHolder.cdType.Text = obj.WDC.ToString().Split(';')[0];
                        cartHolder.csdType1.Text = obj.WDC.ToString().Split(';')[1];
                        cartHolder.csdType2.Text = obj.WDC.ToString().Split(';')[2];

						cartHolder.csdType1Quantity.Text = CartList[FSID].Qty2.ToString();
						cartHolder.csdType2Quantity.Text = CartList[FSID].Qty3.ToString();

						cartHolder.csdType1Weight.Text = string.Format(doubleFormat, obj.Weight2);
						cartHolder.csdType2Weight.Text = string.Format(doubleFormat, obj.Weight3);

						cartHolder.csdType1TotalWeight.Text = string.Format(doubleFormat, CartList[FSID].Qty2 * obj.Weight2);
						cartHolder.csdType2TotalWeight.Text = string.Format(doubleFormat, CartList[FSID].Qty3 * obj.Weight3);

                        cartHolder.csd1Container.Visibility = ViewStates.Visible;
                        cartHolder.csd2Container.Visibility = ViewStates.Visible;
                    }
				}

				// Like the quantities, this assignment fires the comment handler, which returns
				// because the text matches the stored comment.
				cartHolder.orderComment.Text = CartList[FSID].Comment;

				// The remove button gets a click listener in this block, so every handler below is
				// attached only on a holder's first bind. Because handlers outlive the item they
				// were attached for, each one looks up the row's current position instead of using
				// the bound FSID.
				if (!cartHolder.removeFromOrder.HasOnClickListeners)
				{
					// Before opening the large image, every cart key is resolved into ProductList.
					// If any product cannot be loaded, the handler returns without opening
					// anything. The list, the row position and true are passed to the fragment.
					cartHolder.orderImgReference.LongClick += (a, b) =>
					{
						try
						{
							// GetChildPosition returns the view's adapter position, or a negative
							// value when the view is not bound to a position, for example during
							// removal.
							var pos = recyclerView.GetChildPosition(cartHolder.mainView);

							if (pos < 0)
								return;

							foreach (var vFSID in CartList.Keys.ToList())
							{
								if (ProductList.Count(x => x.ID == vFSID) == 0)
								{
									var obj1 = MainApplication.dataService.GetOProductGP(vFSID);

									if (obj1 == null)
										return;

									ProductList.Add(obj1);
								}
							}
							fragment.ShowLargeImage(ProductList, pos, true);
						}
						catch (System.Exception ex)
						{
                            
							Crashes.TrackError(ex);
						}
					};

                    // Same flow as the reference-image long-click, but passes false to the
                    // fragment.
                    cartHolder.orderImg.LongClick += (a, b) =>
                    {
                        try
                        {
                            var pos = recyclerView.GetChildPosition(cartHolder.mainView);

                            if (pos < 0)
                                return;

                            foreach (var vFSID in CartList.Keys.ToList())
                            {
                                if (ProductList.Count(x => x.ID == vFSID) == 0)
                                {
                                    var obj1 = MainApplication.dataService.GetOProductGP(vFSID);

                                    if (obj1 == null)
                                        return;

                                    ProductList.Add(obj1);
                                }
                            }
                            fragment.ShowLargeImage(ProductList, pos, false);
                        }
                        catch (System.Exception ex)
                        {

                            Crashes.TrackError(ex);
                        }
                    };
                    // An empty field is ignored, so clearing the box saves nothing. Text equal to
                    // the stored Qty1 is also ignored, which filters out the text set during
                    // binding. The value is compared against the CartList entry but written to the
                    // Utilities.gCartItem entry.
                    cartHolder.cdTypeQuantity.AfterTextChanged += ((object sender, AfterTextChangedEventArgs args) =>
                    {
						try
						{
							if (string.IsNullOrEmpty(cartHolder.cdTypeQuantity.Text))
								return;

							int pos = recyclerView.GetChildPosition(cartHolder.mainView);

							if (pos < 0)
								return;

							int FSID1 = CartList.Keys.ToList()[pos];
							var cartItemBase = CartList[FSID1];
                            
							if(cartHolder.cdTypeQuantity.Text == cartItemBase.Qty1.ToString())
								return;

                            OProductGPList obj1;
							if (ProductList.Count(x => x.ID == cartItemBase.FSID) == 0)
							{
								obj1 = MainApplication.dataService.GetOProductGP(cartItemBase.FSID);

								if (obj1 == null)
									return;

								ProductList.Add(obj1);
							}
							else
							{
								obj1 = ProductList.Where(x => x.ID == cartItemBase.FSID).First();
                            }

                            // Int32.Parse throws for non-digit text or values above 2147483647.
                            // The catch below reports the error, and nothing is saved.
                            var qty = string.IsNullOrEmpty(cartHolder.cdTypeQuantity.Text) ? 0 : System.Int32.Parse(cartHolder.cdTypeQuantity.Text);

							// The value is saved and the total weight refreshed only when the
							// product is in the global cart. Example: typing 4 with a weight of
							// 1.25 stores Qty1 = 4 and shows a total of 5.
							if (Utilities.gCartItem.ContainsKey(obj1.ID))
							{
								var data = Utilities.gCartItem[obj1.ID];

								data.Qty1 = qty;
								MainApplication.dataService.SaveCartItemList(data);

								cartHolder.cdTypeTotalWeight.Text = string.Format(doubleFormat, data.Qty1 * obj1.Weight);
							}

						}
						catch (System.Exception ex)
						{
							Crashes.TrackError(ex);
						}
					});
                    // Same flow as the main quantity, applied to Qty2 and Weight2 of the first
                    // extra line.
                    cartHolder.csdType1Quantity.AfterTextChanged += ((object sender, AfterTextChangedEventArgs args) =>
                    {
						try
						{
							if (string.IsNullOrEmpty(cartHolder.csdType1Quantity.Text))
								return;

							int pos = recyclerView.GetChildPosition(cartHolder.mainView);

							if (pos < 0)
								return;

							int FSID1 = CartList.Keys.ToList()[pos];
							var cartItemBase = CartList[FSID1];

							if (cartHolder.csdType1Quantity.Text == cartItemBase.Qty2.ToString())
								return;                            

                            OProductGPList obj1;
							if (ProductList.Count(x => x.ID == cartItemBase.FSID) == 0)
							{
								obj1 = MainApplication.dataService.GetOProductGP(cartItemBase.FSID);

								if (obj1 == null)
									return;

								ProductList.Add(obj1);
							}
							else
							{
								obj1 = ProductList.Where(x => x.ID == cartItemBase.FSID).First();
							}
                        
							var qty = string.IsNullOrEmpty(cartHolder.csdType1Quantity.Text) ? 0 : System.Int32.Parse(cartHolder.csdType1Quantity.Text);

							if (Utilities.gCartItem.ContainsKey(obj1.ID))
							{
								var data = Utilities.gCartItem[obj1.ID];

								data.Qty2 = qty;
								MainApplication.dataService.SaveCartItemList(data);

								// Example: Qty2 of 2 and Weight2 of 0.75 show 1.5.
								cartHolder.csdType1TotalWeight.Text = string.Format(doubleFormat, data.Qty2 * obj1.Weight2);
							}
						}
						catch (System.Exception ex)
						{
							Crashes.TrackError(ex);
						}
					});
                    // Same flow again, applied to Qty3 and Weight3 of the second extra line.
                    cartHolder.csdType2Quantity.AfterTextChanged += ((object sender, AfterTextChangedEventArgs args) =>
                    {
						try
						{
							if (string.IsNullOrEmpty(cartHolder.csdType2Quantity.Text))
								return;

							int pos = recyclerView.GetChildPosition(cartHolder.mainView);

							if (pos < 0)
								return;

							int FSID1 = CartList.Keys.ToList()[pos];
							var cartItemBase = CartList[FSID1];

							if (cartHolder.csdType2Quantity.Text == cartItemBase.Qty3.ToString())
								return;

                            OProductGPList obj1;
							if (ProductList.Count(x => x.ID == cartItemBase.FSID) == 0)
							{
								obj1 = MainApplication.dataService.GetOProductGP(cartItemBase.FSID);

								if (obj1 == null)
									return;

								ProductList.Add(obj1);
							}
							else
							{
								obj1 = ProductList.Where(x => x.ID == cartItemBase.FSID).First();
							}

							var qty = string.IsNullOrEmpty(cartHolder.csdType2Quantity.Text) ? 0 : System.Int32.Parse(cartHolder.csdType2Quantity.Text);

							if (Utilities.gCartItem.ContainsKey(obj1.ID))
							{
								var data = Utilities.gCartItem[obj1.ID];

								data.Qty3 = qty;
								MainApplication.dataService.SaveCartItemList(data);

								cartHolder.csdType2TotalWeight.Text = string.Format(doubleFormat, data.Qty3 * obj1.Weight3);
							}
						}
						catch (System.Exception ex)
						{
							Crashes.TrackError(ex);
						}
                    });
                    // There is no empty-text check here, so clearing the comment saves an empty
                    // string.
                    cartHolder.orderComment.AfterTextChanged += ((object sender, AfterTextChangedEventArgs args) =>
                    {
						try
						{
							int pos = recyclerView.GetChildPosition(cartHolder.mainView);

							if (pos < 0)
								return;

							int FSID1 = CartList.Keys.ToList()[pos];
							var cartItemBase = CartList[FSID1];

							// A null stored comment is compared as empty text, so the text set
							// during bind does not trigger a save.
							if (cartHolder.orderComment.Text == (cartItemBase.Comment ?? ""))
								return;

                            OProductGPList obj1;
							if (ProductList.Count(x => x.ID == cartItemBase.FSID) == 0)
							{
								obj1 = MainApplication.dataService.GetOProductGP(cartItemBase.FSID);

								if (obj1 == null)
									return;

								ProductList.Add(obj1);
							}
							else
							{
								obj1 = ProductList.Where(x => x.ID == cartItemBase.FSID).First();
							}

							// The comment is written only to the global cart entry and then
							// persisted. Nothing else in the row depends on it.
							if (Utilities.gCartItem.ContainsKey(obj1.ID))
							{
								var data = Utilities.gCartItem[obj1.ID];

								data.Comment = cartHolder.orderComment.Text;
								MainApplication.dataService.SaveCartItemList(data);
							}

						}
						catch (System.Exception ex)
						{
							Crashes.TrackError(ex);
						}
					});

					// No negative-position check is made here. A negative position makes the
					// key-list index throw, and the catch reports it without showing the dialog.
					cartHolder.removeFromOrder.Click += (s, e) =>
					{
                        try
						{
							var pos = recyclerView.GetChildPosition(cartHolder.mainView);
                            var FSID1 = CartList.Keys.ToList()[pos];
                            var cartItemBase = CartList[FSID1];
                            OProductGPList obj1;
                            if (ProductList.Count(x => x.ID == cartItemBase.FSID) == 0)
                            {
                                obj1 = MainApplication.dataService.GetOProductGP(cartItemBase.FSID);

                                if (obj1 == null)
                                    return;
                                
                                ProductList.Add(obj1);
                            }
                            else
                            {
                                obj1 = ProductList.Where(x => x.ID == cartItemBase.FSID).First();   
                            }


							// The dialog names the product's DesignNo. The cart is changed only if
							// the user presses Remove.
							Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(context, Resource.Style.AlertDialogTheme);

							alert.SetTitle("Confirm remove");
							alert.SetMessage("Are you sure want to remove " + obj1.DesignNo + "?");

							alert.SetPositiveButton("Remove", (sender, args) =>
							{
								// Deletes the saved row by CartItemID first, then removes the
								// entry from the global cart, the local cart and ProductList, all
								// keyed or matched on the same product ID.
								if (Utilities.gCartItem.ContainsKey(obj1.ID))
								{
									var data = Utilities.gCartItem[obj1.ID];

									MainApplication.dataService.RemoveCartItemList(data.CartItemID);

									Utilities.gCartItem.Remove(obj1.ID);

									CartList.Remove(obj1.ID);
									ProductList.Remove(obj1);
									// A full refresh rebinds every row, so rows after the removed
									// one move up and their serial numbers drop by one.
									NotifyDataSetChanged();

									// Other screens that show cart state are told to refresh their
									// data and menu items when they exist.
									if (Utilities.catalogFragment != null)
                                        Utilities.catalogFragment.UpdateDataset();

                                    if (Utilities.homeFragment != null)
                                        Utilities.homeFragment.UpdateDataset();

									if (Utilities.baseFragmentActivity != null)
										Utilities.baseFragmentActivity.SetMenuItem();

									if (Utilities.mainActivity != null)
										Utilities.mainActivity.SetMenuItem();
                                  
                                    NotifyDataSetChanged();
								}
							});
							alert.SetNegativeButton("Cancel", (sender, args) =>
							{
							});

							Android.App.AlertDialog dialog = alert.Create();

							dialog.Show();
							// Applied after Show(). SetLayout uses only the width (match parent)
							// and height (wrap content) from this params object.
							WindowManagerLayoutParams param = new WindowManagerLayoutParams(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent, Android.Views.WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Format.Translucent);
							param.Gravity = GravityFlags.CenterVertical;
							dialog.Window.SetLayout(param.Width, param.Height);
						}
						catch (System.Exception ex)
						{
							Crashes.TrackError(ex);
						}
                    };

                    // When online, forces a fresh load of the main image. It drops the disk entry
                    // stored under the URL plus "actualImage" and every memory-cache entry for the
                    // URL, shows the placeholder and spinner, and then displays the image again
                    // with the same callbacks used during binding.
                    cartHolder.orderImg.Click += delegate(object a, EventArgs b)
                    {
                        try
                        {
                            if (Utilities.IsInternetConnection(context))
                            {
                                var pos = recyclerView.GetChildPosition(cartHolder.mainView);
                                var FSID1 = CartList.Keys.ToList()[pos];
                                var cartItemBase = CartList[FSID1];
                                OProductGPList obj1;
                                if (ProductList.Count(x => x.ID == cartItemBase.FSID) == 0)
                                {
                                    obj1 = MainApplication.dataService.GetOProductGP(cartItemBase.FSID);

                                    if (obj1 == null)
                                        return;
                                    
                                    ProductList.Add(obj1);
                                }
                                else
                                {
                                    obj1 = ProductList.Where(x => x.ID == cartItemBase.FSID).First();   
                                }

                                var imgUrl1 = string.Format(GlobalVariable.GPImageUrl, obj1.ImageName);

                                MainApplication.imageLoader.DiskCache.Remove(imgUrl1 + "actualImage");
                                // MemoryCacheUtils.RemoveFromCache removes every cached size of
                                // this URL, not just one key.
                                MemoryCacheUtils.RemoveFromCache(imgUrl1, MainApplication.imageLoader.MemoryCache);

                                cartHolder.orderImg.SetImageResource(Resource.Drawable.ic_image_background);
                                cartHolder.progressBar.Visibility = ViewStates.Visible;
                                MainApplication.imageLoader.DisplayImage(imgUrl1, cartHolder.orderImg, new ImageLoadingListener((imageURL, view1, bitmap) =>
                                {
                                    #region Complete Event
									try
									{
	                                    MainApplication.imageLoader.DiskCache.Remove(imageURL);
										cartHolder.progressBar.Visibility = ViewStates.Gone;
	                                    MainApplication.dataService.RemoveFailedImages(imageURL);
									}
									catch (System.Exception)
									{

									}
                                    #endregion
                                }, (imageURL, view1) =>
                                {
                                    #region Running Event
                                    cartHolder.progressBar.Visibility = ViewStates.Visible;
                                    #endregion
                                }, (imageURL, view1, failReason) =>
                                {
                                    #region Failed Event
                                    cartHolder.progressBar.Visibility = ViewStates.Gone;
                                    if (failReason.Cause is Java.IO.FileNotFoundException)
                                    {
                                        MainApplication.dataService.SaveFailedImages(new FailedImages()
                                            {
                                                ImageName = imageURL
                                            });
                                    }
                                    #endregion
                                }, (imageURL, view1) =>
                                {
                                    #region Cancel Event
                                    MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                    cartHolder.progressBar.Visibility = ViewStates.Gone;
                                    #endregion
                                }));
                            }
                            else
                            {
                                // Offline, the image is left as it is and only a toast is shown.
                                Android.Widget.Toast.MakeText(context, "No internet connection", ToastLength.Long).Show();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Crashes.TrackError(ex);
                        }
                    };


                    // Same reload flow for the reference image, using the reference URL format and
                    // its own spinner.
                    cartHolder.orderImgReference.Click += delegate (object a, EventArgs b)
                    {
						try
						{
	                        if (Utilities.IsInternetConnection(context))
	                        {
	                            var pos = recyclerView.GetChildPosition(cartHolder.mainView);
	                            var FSID1 = CartList.Keys.ToList()[pos];
	                            var cartItemBase = CartList[FSID1];
	                            OProductGPList obj1;
	                            if (ProductList.Count(x => x.ID == cartItemBase.FSID) == 0)
	                            {
	                                obj1 = MainApplication.dataService.GetOProductGP(cartItemBase.FSID);

	                                if (obj1 == null)
	                                    return;

	                                ProductList.Add(obj1);
	                            }
	                            else
	                            {
	                                obj1 = ProductList.Where(x => x.ID == cartItemBase.FSID).First();
	                            }

								var imgUrl1 = string.Format(GlobalVariable.ProductReferenceImageUrl, obj1.ReferenceImageName);

	                            MainApplication.imageLoader.DiskCache.Remove(imgUrl1 + "actualImage");
	                            MemoryCacheUtils.RemoveFromCache(imgUrl1, MainApplication.imageLoader.MemoryCache);

								cartHolder.orderImgReference.SetImageResource(Resource.Drawable.ic_image_background);
								cartHolder.progressBarReference.Visibility = ViewStates.Visible;
	                            MainApplication.imageLoader.DisplayImage(imgUrl1, cartHolder.orderImgReference, new ImageLoadingListener((imageURL, view1, bitmap) =>
	                            {
	                                #region Complete Event
									try
									{
										MainApplication.imageLoader.DiskCache.Remove(imageURL);
										cartHolder.progressBarReference.Visibility = ViewStates.Gone;
										MainApplication.dataService.RemoveFailedImages(imageURL);
									}
									catch (System.Exception)
									{

									}
	                                #endregion
	                            }, (imageURL, view1) =>
	                            {
	                                #region Running Event
									cartHolder.progressBarReference.Visibility = ViewStates.Visible;
	                                #endregion
	                            }, (imageURL, view1, failReason) =>
	                            {
	                                #region Failed Event
									cartHolder.progressBarReference.Visibility = ViewStates.Gone;
	                                if (failReason.Cause is Java.IO.FileNotFoundException)
	                                {
	                                    MainApplication.dataService.SaveFailedImages(new FailedImages()
	                                        {
	                                            ImageName = imageURL
	                                        });
	                                }
	                                #endregion
	                            }, (imageURL, view1) =>
	                            {
	                                #region Cancel Event
	                                MainApplication.imageLoader.DiskCache.Remove(imageURL);
									cartHolder.progressBarReference.Visibility = ViewStates.Gone;
	                                #endregion
	                            }));
	                        }
	                        else
	                        {
	                            Android.Widget.Toast.MakeText(context, "No internet connection", ToastLength.Long).Show();
	                        }
						}
						catch (System.Exception ex)
						{
							Crashes.TrackError(ex);
						}
                    };
				}
            }
            catch (System.Exception ex)
            {
				Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Inflates without attaching to the parent, because RecyclerView attaches the row itself.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new CartItemHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_fragment_item_order, parent, false));
        }

        #region Fast Scroller

        /// <summary>
        /// No bubble text is given for any position, and the bubble is kept hidden below, so fast
        /// scrolling shows no label.
        /// </summary>
        public override string GetTextToShowInBubble(int pos)
        {
            return "";
        }

        public override void ShowHideBubble(TextView bubble)
        {
            bubble.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Caches the row's views once at creation so binds avoid repeated lookups. mainView is the
        /// root view that the handlers pass to GetChildPosition.
        /// </summary>
        private class CartItemHolder : RecyclerView.ViewHolder, View.IOnFocusChangeListener
        {
			public ProgressBar progressBar;
			public ImageView orderImg;
			public ProgressBar progressBarReference;
			public ImageView orderImgReference;
			public TextView srNo;
			public TextView orderDesignCode;
			public TextView size;
			public TextView kt;
			public TextView tone;
			public TextView metal;
			public TextView stone;
            public EditText csdType1Quantity;
            public EditText csdType2Quantity;
			public EditText cdTypeQuantity;
            public EditText orderComment;
            public TextView cdType;
			public TextView cdTypeWeight;
			public TextView cdTypeTotalWeight;
			public TextView csdType1;
			public TextView csdType1Weight;
			public TextView csdType1TotalWeight;
            public TextView csdType2;
			public TextView csdType2Weight;
			public TextView csdType2TotalWeight;
            public LinearLayout csd1Container;
            public LinearLayout csd2Container;
            public ImageView removeFromOrder;
			public View mainView;

            public CartItemHolder(View view) : base(view)
            {
				this.mainView = view;

                this.removeFromOrder = view.FindViewById<ImageView>(Resource.Id.removeFromOrder);
                this.csd2Container = view.FindViewById<LinearLayout>(Resource.Id.csd2Container);
				this.csdType2TotalWeight = view.FindViewById<TextView>(Resource.Id.csdType2TotalWeight);
				this.csdType2Weight = view.FindViewById<TextView>(Resource.Id.csdType2Weight);
                this.csdType2Quantity = view.FindViewById<EditText>(Resource.Id.csdType2Quantity);
                this.csdType2 = view.FindViewById<TextView>(Resource.Id.csdType2);
                this.csd1Container = view.FindViewById<LinearLayout>(Resource.Id.csd1Container);
				this.csdType1TotalWeight = view.FindViewById<TextView>(Resource.Id.csdType1TotalWeight);
				this.csdType1Weight = view.FindViewById<TextView>(Resource.Id.csdType1Weight);
                this.csdType1Quantity = view.FindViewById<EditText>(Resource.Id.csdType1Quantity);
                this.csdType1 = view.FindViewById<TextView>(Resource.Id.csdType1);
				this.cdTypeTotalWeight = view.FindViewById<TextView>(Resource.Id.cdTypeTotalWeight);
				this.cdTypeWeight = view.FindViewById<TextView>(Resource.Id.cdTypeWeight);
				this.cdTypeQuantity = view.FindViewById<EditText>(Resource.Id.cdTypeQuantity);
				this.cdType = view.FindViewById<TextView>(Resource.Id.cdType);
                this.orderComment = view.FindViewById<EditText>(Resource.Id.orderComment);
                this.size = view.FindViewById<TextView>(Resource.Id.size);
                this.kt = view.FindViewById<TextView>(Resource.Id.kt);
                this.tone = view.FindViewById<TextView>(Resource.Id.tone);
                this.stone = view.FindViewById<TextView>(Resource.Id.stone);
                this.metal = view.FindViewById<TextView>(Resource.Id.metal);
                this.orderDesignCode = view.FindViewById<TextView>(Resource.Id.orderDesignCode);
                this.srNo = view.FindViewById<TextView>(Resource.Id.srNo);
                
                this.orderImg = view.FindViewById<ImageView>(Resource.Id.orderImg);
                this.progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
				this.orderImgReference = view.FindViewById<ImageView>(Resource.Id.orderImgReference);
				this.progressBarReference = view.FindViewById<ProgressBar>(Resource.Id.progressBarReference);

                // This assignment replaces whatever input type the layout declared for the three
                // quantity fields.
                this.csdType1Quantity.InputType = InputTypes.TextFlagNoSuggestions;
                this.csdType2Quantity.InputType = InputTypes.TextFlagNoSuggestions;
                this.cdTypeQuantity.InputType = InputTypes.TextFlagNoSuggestions;

                // The comment field wraps onto as many lines as it needs instead of scrolling
                // sideways.
                this.orderComment.SetHorizontallyScrolling(false);
                this.orderComment.SetMaxLines(int.MaxValue);
            }

            public void OnFocusChange(View v, bool hasFocus)
            {
                switch (v.Id)
                {
                    case Resource.Id.cdTypeQuantity:
                        {
                            break;
                        }
                    case Resource.Id.csdType1Quantity:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Keeps the adapter and a grid layout manager. OnScrolled only forwards to the base class.
        /// </summary>
        class ScrollListener : RecyclerView.OnScrollListener
        {
            GridLayoutManager gridLayout;
            CartListAdapter productListAdapter;
            public ScrollListener(CartListAdapter _productListAdapter, GridLayoutManager _gridLayoutManager)
            {
                productListAdapter = _productListAdapter;
                gridLayout = _gridLayoutManager;
            }

            public override void OnScrolled(RecyclerView recyclerView, int i, int i2)
            {
                base.OnScrolled(recyclerView, i, i2);
            }
        }

        #endregion
    }
}
