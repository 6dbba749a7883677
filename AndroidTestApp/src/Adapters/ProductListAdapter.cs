/*
 * Binds a paged grid of catalog products to a RecyclerView and turns taps on a row into cart,
 * favourite, remark, quantity and Parchuran-order actions. filter narrows and sorts
 * ActualCopyAllProductList into AllProductList. UpdateList shows the first 500 items, and
 * ScrollListener appends up to 500 more each time the list reaches bottom. OnBindViewHolder paints
 * each row from its product and its Utilities.gCartItem entry and attaches handlers once per
 * recycled holder, so each handler looks up its row's position again when it fires. Cart edits go
 * to MainApplication.dataService and gCartItem, followed by refreshes of the catalog and home
 * fragments and the menus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using AndroidTestApp.FastScroll;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.Utils;
using Java.IO;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Xamarin.Android.ImageCropper;
using Android.Util;
using Android.Net;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Service;
using System.Threading.Tasks;
using Com.Davemorrissey.Labs.Subscaleview;
using static Com.Davemorrissey.Labs.Subscaleview.ImageViewState;
using static Android.Support.V4.View.ViewPager;
using static Android.Gms.Common.Apis.GoogleApiClient;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Adapters
{
    /// <summary>
    /// The rows come from ProductList. The constructor keeps the caller's list object itself rather
    /// than a copy, so paging appends to that same list until UpdateList replaces it with a new
    /// one.
    /// </summary>
    public class ProductListAdapter : BaseRecyclerAdapter
    {
        /// <summary>
        /// Activity used for resources, inflation, dialogs and starting the detail screen. The
        /// quantity handlers cast it to Views.BaseFragmentActivity to reach its
        /// SupportFragmentManager, so it must be that type for those dialogs to open; otherwise the
        /// cast throws and the tap is only tracked.
        /// </summary>
        Android.App.Activity context;
        /// <summary>
        /// Pixel height stored by SetHeight. Product rows add 50 or 70 dp on top of it; loader rows
        /// use it unchanged.
        /// </summary>
        int layoutHeight;
        /// <summary>
        /// Pixel width given only to loader rows. It stays 0 until SetHeight is called with a value
        /// other than -1.
        /// </summary>
        int layoutWidth;
        /// <summary>
        /// Target fragment for the quantity dialogs. The Parchuran dialog also takes its weight
        /// strings from it, and its Activity runs the order submission and starts the crop screen.
        /// </summary>
        public Fragments.CatalogDetailFragment fragment;

        /// <summary>
        /// Image options that show default_img while loading, for an empty URI and on failure. They
        /// cache in memory and on disk and honour EXIF orientation.
        /// </summary>
        public DisplayImageOptions options = new DisplayImageOptions.Builder()
             .ShowImageOnLoading(Resource.Drawable.default_img)
             .ShowImageForEmptyUri(Resource.Drawable.default_img)
             .ShowImageOnFail(Resource.Drawable.default_img)
             .CacheInMemory(true)
             .CacheOnDisk(true)
             .ConsiderExifParams(true)
             .Build();

        /// <summary>
        /// Rows currently shown. ItemCount, binding, the click handlers and the bubble text all
        /// index into this list, which grows one page at a time from AllProductList.
        /// </summary>
        public List<OProductGPList> ProductList = new List<OProductGPList>();
        /// <summary>
        /// Full filtered and sorted result that paging copies from. It starts empty, so no page is
        /// appended until UpdateList or outside code fills it.
        /// </summary>
        public List<OProductGPList> AllProductList = new List<OProductGPList>();
        /// <summary>
        /// Unfiltered source that filter starts from on every call. Each filtering or sorting step
        /// builds a new list, so filter never reorders or shrinks this one.
        /// </summary>
        public List<OProductGPList> ActualCopyAllProductList = new List<OProductGPList>();

        /// <summary>
        /// Host list. Click handlers ask it for their holder's current position through
        /// GetChildPosition.
        /// </summary>
        private Android.Support.V7.Widget.RecyclerView recyclerView;

        /// <summary>
        /// When a RecyclerView is given, its layout manager must be a GridLayoutManager, because
        /// the explicit cast throws for any other type. A null RecyclerView skips the paging
        /// listener.
        /// </summary>
        public ProductListAdapter(Fragments.CatalogDetailFragment _fragment, Android.App.Activity _context, List<OProductGPList> _arrayList, Android.Support.V7.Widget.RecyclerView _recyclerView)
        {
            // Only the RecyclerView is optional here. The other three arguments are stored as
            // given and used unchecked by binding and the handlers.
            fragment = _fragment;
            context = _context;
            ProductList = _arrayList;
            recyclerView = _recyclerView;

            if (_recyclerView != null)
                _recyclerView.AddOnScrollListener(new ScrollListener(this, (GridLayoutManager)_recyclerView.GetLayoutManager()));
        }

        /// <summary>
        /// These are static, so one set is shared by every adapter instance. The Parchuran dialog
        /// stores its reference-image views here, and the static SetImage reads them. They stay set
        /// after the dialog closes, except ivReferenceImage, which the cancel handler clears.
        /// </summary>
        public static RelativeLayout rlFullview2;
        public static SubsamplingScaleImageView imageViewLarge2;
        public static ImageView ivReferenceImage, ivReferenceRemove;
        /// <summary>
        /// Becomes true once SetImage has shown a picture. Order submission uploads imageUri only
        /// while this is true. Removing the image, cancelling the dialog and a successful order
        /// each reset both values.
        /// </summary>
        public static Boolean IsImageAdded = false;
        public static Android.Net.Uri imageUri;

        //AlertDialog: Parchuran order
        EditText etParQuantity, etParType2Quantity, etParType3Quantity;
        /// <summary>
        /// Views of the open Parchuran dialog, reassigned each time it opens. The quantity text
        /// handlers read these fields, so they always act on the latest dialog.
        /// </summary>
        TextView tvParWeight, tvParWeight2, tvParWeight3;
        /// <summary>
        /// Last parsed quantity of each Parchuran type, reset to 0 before the text handlers attach.
        /// While one of these is 0, a change in another type's box rewrites this type's box to "0".
        /// </summary>
        int vQty1 = 0, vQty2 = 0, vQty3 = 0;
        /// <summary>
        /// Product of the open Parchuran dialog. It is a field so the text handlers can multiply
        /// the typed quantities by its weights.
        /// </summary>
        OProductGPList productItem;

        /// <summary>
        /// Shows uri as the reference image and opens the dialog's full view. The dialog's static
        /// views must already be set, so this has to run while that dialog exists. A failure in the
        /// large view is swallowed, and the image still counts as added with its URI kept.
        /// </summary>
        public static void SetImage(Android.Net.Uri uri)
        {
            ivReferenceImage.SetImageURI(uri);
            rlFullview2.Visibility = ViewStates.Visible;
            try
            {
                imageViewLarge2.SetImage(ImageSource.InvokeUri(uri));
            }
            catch (Exception ex)
            { }
            IsImageAdded = true;
            imageUri = uri;
        }

        /// <summary>
        /// Count of shown rows. A null ProductList yields 0, because the exception from reading its
        /// Count is caught.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                try
                {
                    return ProductList.Count;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// noOfCol goes to GetLayoutHeightWidth as a dp amount and becomes the loader width; -1
        /// leaves the width as it was. viewHeight is stored as pixels with no conversion. Example:
        /// SetHeight(150, 400) at density 2.0 gives width 300 px and height 400 px.
        /// </summary>
        public void SetHeight(int noOfCol, int viewHeight)
        {
            if (noOfCol != -1)
                layoutWidth = GetLayoutHeightWidth(noOfCol);

            layoutHeight = viewHeight;
        }

        /// <summary>
        /// Converts i density-independent pixels to pixels for the current display and drops any
        /// fraction. At density 1.5, 50 gives 75 and 70 gives 105.
        /// </summary>
        private int GetLayoutHeightWidth(int i)
        {
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, i, context.Resources.DisplayMetrics);
        }

        /// <summary>
        /// Appends rows from AllProductList to ProductList as the user scrolls to the end of the
        /// grid.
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

            public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
            {
                base.OnScrollStateChanged(recyclerView, newState);
            }

            /// <summary>
            /// CanScrollVertically(1) is false once nothing lies below. Every scroll event that
            /// ends at the bottom therefore tries to load another page.
            /// </summary>
            public override void OnScrolled(RecyclerView recyclerView, int i, int i2)
            {
                base.OnScrolled(recyclerView, i, i2);
                if (!recyclerView.CanScrollVertically(1))
                    onScrolledToBottom();
            }

            /// <summary>
            /// Appends the next slice of AllProductList: up to 500 items starting at the current
            /// count. With 1,234 items and 500 shown, the first call adds indexes 500–999 and the
            /// next adds 1,000–1,233. Later calls add nothing because the counts match. An
            /// exception ends the call without being reported.
            /// </summary>
            private void onScrolledToBottom()
            {
                // A null AllProductList leaves nothing to page from.
                if (productListAdapter.AllProductList == null)
                    return;

                try
                {
                    // Paging
                    if ((productListAdapter.ProductList.Count < productListAdapter.AllProductList.Count))
                    {
                        int startLimit = 0, endLimit = 0;

                        // Both branches start at the current count. This branch takes a full page
                        // of 500; the other takes exactly what remains when fewer than 500 are
                        // left.
                        if ((productListAdapter.AllProductList.Count - productListAdapter.ProductList.Count) >= 500)
                        {
                            startLimit = productListAdapter.ProductList.Count;
                            endLimit = startLimit + 500;
                        }
                        else
                        {
                            startLimit = productListAdapter.ProductList.Count;
                            endLimit = startLimit + (productListAdapter.AllProductList.Count - productListAdapter.ProductList.Count);
                        }

                        for (int i = startLimit; i < endLimit; i++)
                        {
                            // Items are copied in source order, so ProductList stays a prefix of
                            // AllProductList as long as both come from the same UpdateList call.
                            productListAdapter.ProductList.Add(productListAdapter.AllProductList[i]);
                        }

                        // Full refresh, so the appended rows are bound along with the existing
                        // ones.
                        productListAdapter.NotifyDataSetChanged();
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Animation listener that sets its view to Gone when the animation ends. Start, cancel and
        /// repeat do nothing.
        /// </summary>
        public class animator : Java.Lang.Object, Android.Animation.Animator.IAnimatorListener
        {
            Android.Views.View view;

            public animator(Android.Views.View view)
            {
                this.view = view;
            }

            public void OnAnimationCancel(Android.Animation.Animator animation)
            {

            }

            public void OnAnimationStart(Android.Animation.Animator animation)
            {

            }

            public void OnAnimationRepeat(Android.Animation.Animator animation)
            {
            }

            public void OnAnimationEnd(Android.Animation.Animator animation)
            {
                view.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Looks up each row_jewelry child view once when a row is created, so binding and the
        /// click handlers reuse these references.
        /// </summary>
        class ProductViewHolder : RecyclerView.ViewHolder
        {
            public ProgressBar progressBar;
            public ImageView imgJewel;
            public TextView tvDesignCode;
            public TextView tvSize1, tvWeight1, tvQty1;
            public TextView tvWeight2, tvQty2;
            public TextView tvWeight3, tvQty3;
            public CheckBox chkSelector;
            public TextView tvRemark;
            public TextView tvFavorite, tvParchuran, tvStar;
            public CardView parentCard;
            /// <summary>
            /// Row root passed to GetChildPosition by every handler to find which product the
            /// recycled row currently shows.
            /// </summary>
            public View mainView;

            /// <summary>
            /// Tap targets that open the quantity picker for the first, second and third quantity.
            /// </summary>
            public LinearLayout firstRow, llWeight2, llWeight3;

            public ProductViewHolder(View view) : base(view)
            {
                mainView = view;
                parentCard = view.FindViewById<CardView>(Resource.Id.parentCard);
                imgJewel = view.FindViewById<ImageView>(Resource.Id.imgJewel);
                tvDesignCode = view.FindViewById<TextView>(Resource.Id.tvDesignCode);
                tvSize1 = view.FindViewById<TextView>(Resource.Id.tvSize1);

                tvWeight1 = view.FindViewById<TextView>(Resource.Id.tvWeight1);
                tvQty1 = view.FindViewById<TextView>(Resource.Id.tvQty1);

                tvWeight2 = view.FindViewById<TextView>(Resource.Id.tvWeight2);
                tvQty2 = view.FindViewById<TextView>(Resource.Id.tvQty2);

                tvWeight3 = view.FindViewById<TextView>(Resource.Id.tvWeight3);
                tvQty3 = view.FindViewById<TextView>(Resource.Id.tvQty3);

                chkSelector = view.FindViewById<CheckBox>(Resource.Id.chkSelector);
                progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar_);
                tvRemark = view.FindViewById<TextView>(Resource.Id.tvRemark);
                tvStar = view.FindViewById<TextView>(Resource.Id.tvStar);
                tvFavorite = view.FindViewById<TextView>(Resource.Id.tvFavorite);
                tvParchuran = view.FindViewById<TextView>(Resource.Id.tvParchuran);

                firstRow = view.FindViewById<LinearLayout>(Resource.Id.firstRow);
                llWeight2 = view.FindViewById<LinearLayout>(Resource.Id.llWeight2);
                llWeight3 = view.FindViewById<LinearLayout>(Resource.Id.llWeight3);
            }
        }

        /// <summary>
        /// Holder for row_loader rows. Only the progress bar is bound.
        /// </summary>
        class ProductLoaderViewHolder : RecyclerView.ViewHolder
        {
            public ProgressBar progressBar;
            public ProductLoaderViewHolder(View view) : base(view)
            {
                progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar_);
            }
        }

        /// <summary>
        /// Paints a product row or sizes a loader row. For a product it sets the height, design
        /// code, star colour, image, cart and favourite highlighting, size and up to three weight
        /// rows, then attaches handlers. Any exception is reported through Crashes.TrackError and
        /// leaves the row partly bound.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                if (holder is ProductViewHolder)
                {
                    var view = (ProductViewHolder)holder;

                    // Both shared Utilities fields end up holding the last position bound.
                    Utilities.positionNo = Utilities.CategoryLastPosition = position;

                    // Rows with a WDC value get 70 dp extra instead of 50. With layoutHeight 400
                    // px at density 2.0, a row is 500 px without WDC and 540 px with it. Width
                    // stays WrapContent.
                    var layoutParams = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    OProductGPList product = ProductList[position];
                    if (string.IsNullOrEmpty(product.WDC))
                        layoutParams.Height = layoutHeight + GetLayoutHeightWidth(50);
                    else
                        layoutParams.Height = layoutHeight + GetLayoutHeightWidth(70);

                    view.ItemView.LayoutParameters = layoutParams;

                    // cartItem is also captured by the click handlers below, which overwrite it
                    // with a fresh lookup each time they fire.
                    CartItem cartItem = null;
                    if (Utilities.gCartItem.ContainsKey(product.ID))
                        cartItem = Utilities.gCartItem[product.ID];

                    view.tvDesignCode.Text = string.Format(context.GetString(Resource.String.two_string_text), product.DesignNo);
                    // The selector is hidden, but the handlers still set its Checked state to
                    // follow cart membership.
                    view.chkSelector.Visibility = ViewStates.Gone;
                    // Ratings 0 and 1 share the one-star colour. Any other value leaves the star
                    // colour as it already was.
                    if (product.Rating == 1)
                        view.tvStar.SetTextColor(context.Resources.GetColor(Resource.Color.star_color_1_star));
                    else if (product.Rating == 2)
                        view.tvStar.SetTextColor(context.Resources.GetColor(Resource.Color.star_color_2_star));
                    else if (product.Rating == 3)
                        view.tvStar.SetTextColor(context.Resources.GetColor(Resource.Color.star_color_3_star));
                    else if (product.Rating == 0)
                        view.tvStar.SetTextColor(context.Resources.GetColor(Resource.Color.star_color_1_star));

                    string fullPath = null;

                    // An empty or null image name hides the picture and loads nothing.
                    if (!string.IsNullOrEmpty(product.ImageName))
                        fullPath = product.ImageName;

                    if (fullPath != null)
                    {
                        // The image name is inserted into the GlobalVariable.GPImageUrl format to
                        // form the URL.
                        fullPath = string.Format(GlobalVariable.GPImageUrl, fullPath);
                        // Four callbacks. The one given the bitmap clears the URL from the disk
                        // cache and from the failed-image record. The one given a FailReason
                        // records the URL as failed only when the cause is a missing file. Of the
                        // two given only the URL and view, one shows the progress bar, and the
                        // other clears the disk-cache entry and hides the bar.
                        MainApplication.imageLoader.DisplayImage(fullPath, view.imgJewel, new Utils.ImageLoadingListener((String imageURL, global::Android.Views.View view1, Android.Graphics.Bitmap bitmap) =>
                        {
                            MainApplication.imageLoader.DiskCache.Remove(imageURL);
                            view.progressBar.Visibility = ViewStates.Gone;
                            MainApplication.dataService.RemoveFailedImages(imageURL);
                        }, (String imageURL, Android.Views.View view1) =>
                        {
                            view.progressBar.Visibility = ViewStates.Visible;
                        }, (string imageURL, global::Android.Views.View view1, Com.Nostra13.Universalimageloader.Core.Assist.FailReason failReason) =>
                        {
                            view.progressBar.Visibility = ViewStates.Gone;
                            if (failReason.Cause is Java.IO.FileNotFoundException)
                            {
                                MainApplication.dataService.SaveFailedImages(new FailedImages
                                {
                                    ImageName = (imageURL)
                                });
                            }
                        }, (String imageURL, global::Android.Views.View view1) =>
                        {
                            MainApplication.imageLoader.DiskCache.Remove(imageURL);
                            view.progressBar.Visibility = ViewStates.Gone;
                        }));
                        view.imgJewel.Visibility = ViewStates.Visible;
                    }
                    else
                        view.imgJewel.Visibility = ViewStates.Gone;

                    // Any cart entry, whatever its quantities, makes the design code bold and
                    // highlighted.
                    if (cartItem != null)
                    {
                        view.chkSelector.Checked = true;
                        view.tvDesignCode.SetTextColor(context.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                        view.tvDesignCode.SetTypeface(null, TypefaceStyle.Bold);
                    }
                    else
                    {
                        view.tvDesignCode.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));
                        view.tvDesignCode.SetTypeface(null, TypefaceStyle.Normal);
                    }

                    // The Parchuran label is highlighted only for a cart entry with ProductType 4,
                    // the same value the Parchuran order below carries.
                    if (cartItem != null && cartItem.ProductType == 4)
                        view.tvParchuran.SetTextColor(context.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                    else
                        view.tvParchuran.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));

                    // Filled heart for favourites and outline heart otherwise. The favourite
                    // handler swaps the same pair.
                    if (product.IsFavorite)
                    {
                        view.tvFavorite.SetTextColor(context.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                        view.tvFavorite.Text = "♥";
                    }
                    else
                    {
                        view.tvFavorite.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));
                        view.tvFavorite.Text = "♡";
                    }

                    // The remark label is highlighted only when the cart entry holds a non-empty
                    // comment.
                    if (cartItem != null && !string.IsNullOrEmpty(cartItem.Comment))
                        view.tvRemark.SetTextColor(context.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                    else
                        view.tvRemark.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));

                    // Q-1 is shown for a product outside the cart, and Qty1 is highlighted only
                    // above that default: Qty1 1 stays plain, Qty1 2 is highlighted.
                    if (cartItem != null)
                    {
                        view.tvQty1.Text = "Q-" + cartItem.Qty1;

                        if (cartItem.Qty1 > 1)
                            view.tvQty1.SetTextColor(context.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                        else
                            view.tvQty1.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));
                    }
                    else
                    {
                        view.tvQty1.Text = "Q-1";
                        view.tvQty1.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));
                    }

                    // The size label shows only for a non-empty Size other than "0". An empty
                    // InchAaniName, or one equal to "size" in any case, gives "Size-7" for Size 7;
                    // an InchAaniName of "Inch" gives "Inch-7".
                    if (!string.IsNullOrEmpty(product.Size) && product.Size.ToString() != "0")
                    {
                        if (string.IsNullOrEmpty(product.InchAaniName) || product.InchAaniName.ToLower().Equals("size"))
                            view.tvSize1.Text = "Size-" + product.Size.ToString();
                        else
                            view.tvSize1.Text = product.InchAaniName + "-" + product.Size.ToString();

                        view.tvSize1.Visibility = ViewStates.Visible;
                    }
                    else
                        view.tvSize1.Visibility = ViewStates.Gone;

                    // Without a WDC value, the first weight is labelled "W". The WDC branches
                    // below replace that label with the first WDC part.
                    view.tvWeight1.Text = string.Format(context.GetString(Resource.String.weight_label), product.Weight, "W");
                    if (!string.IsNullOrEmpty(product.WDC))
                    {
                        // Spaces are removed from WDC and written back onto the product, so later
                        // splits see the compact form. Two parts show a second weight row and
                        // three parts show a second and a third. Any other count shows the first
                        // row alone.
                        product.WDC = product.WDC.Replace(" ", "");
                        // Example: WDC "A; B" becomes "A;B" and splits into two parts, giving
                        // Weight labelled A and Weight2 labelled B. The third row is hidden here
                        // because this holder may have shown it for an earlier product.
                        if (product.WDC.ToString().Split(';').Length == 2)
                        {
                            view.tvWeight2.Visibility = ViewStates.Visible;
                            view.tvQty2.Visibility = ViewStates.Visible;

                            view.tvWeight1.Text = string.Format(context.GetString(Resource.String.weight_label), product.Weight, product.WDC.Split(';')[0]);
                            view.tvWeight2.Text = string.Format(context.GetString(Resource.String.weight_label), product.Weight2, product.WDC.Split(';')[1]);

                            // The second and third quantities default to Q-0 and are highlighted
                            // above 0, because they start at 0 rather than 1.
                            if (cartItem != null)
                            {
                                view.tvQty2.Text = "Q-" + cartItem.Qty2;

                                if (cartItem.Qty2 > 0)
                                    view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                                else
                                    view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));
                            }
                            else
                            {
                                view.tvQty2.Text = "Q-0";
                                view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));
                            }

                            view.tvWeight3.Visibility = ViewStates.Gone;
                            view.tvQty3.Visibility = ViewStates.Gone;
                        }
                        else if (product.WDC.Split(';').Length == 3)
                        {
                            // All three rows are shown only for exactly three WDC parts, each
                            // labelled with its own part.
                            view.tvWeight2.Visibility = ViewStates.Visible;
                            view.tvQty2.Visibility = ViewStates.Visible;

                            view.tvWeight3.Visibility = ViewStates.Visible;
                            view.tvQty3.Visibility = ViewStates.Visible;

                            view.tvWeight1.Text = string.Format(context.GetString(Resource.String.weight_label), product.Weight, product.WDC.Split(';')[0]);
                            view.tvWeight2.Text = string.Format(context.GetString(Resource.String.weight_label), product.Weight2, product.WDC.Split(';')[1]);
                            view.tvWeight3.Text = string.Format(context.GetString(Resource.String.weight_label), product.Weight3, product.WDC.Split(';')[2]);

                            if (cartItem != null)
                            {
                                view.tvQty2.Text = "Q-" + cartItem.Qty2;
                                view.tvQty3.Text = "Q-" + cartItem.Qty3;

                                if (cartItem.Qty2 > 0)
                                    view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                                else
                                    view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));

                                if (cartItem.Qty3 > 0)
                                    view.tvQty3.SetTextColor(context.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                                else
                                    view.tvQty3.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));
                            }
                            else
                            {
                                view.tvQty2.Text = "Q-0";
                                view.tvQty3.Text = "Q-0";
                                view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));
                                view.tvQty3.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));
                            }
                        }
                        else
                        {
                            // Any other part count, such as one or four, hides the extra rows just
                            // as an empty WDC does.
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

                    // Handlers are attached only on the first bind of a holder. The holder is
                    // later rebound to other products, so each handler recomputes its position
                    // from the RecyclerView and rereads ProductList and gCartItem instead of
                    // relying on the captured product.
                    if (!view.firstRow.HasOnClickListeners)
                    {
                        view.firstRow.Click += (a, b) =>
                        {
                            try
                            {
                                // A negative position means the row is not tied to an adapter
                                // item, so the tap is ignored.
                                int itemPosition = recyclerView.GetChildPosition(view.mainView);

                                if (itemPosition < 0)
                                    return;

                                var productItem = ProductList[itemPosition];
                                if (Utilities.gCartItem.ContainsKey(productItem.ID))
                                    cartItem = Utilities.gCartItem[productItem.ID];
                                else
                                    cartItem = null;

                                //dialogQty
                                //setup values
                                var values = new List<string>();
                                // The list index is the quantity itself, because QtyDialogControl
                                // stores the picked index as the quantity. The entries must
                                // therefore stay in order starting from "0".
                                values.Add("0");
                                values.Add("1");
                                values.Add("2");
                                values.Add("3");
                                values.Add("4");
                                values.Add("5");
                                values.Add("6");
                                values.Add("7");
                                values.Add("8");
                                values.Add("9");
                                values.Add("10");

                                var setValues = values;
                                // Quantity 1 is preselected for a product not yet in the cart,
                                // matching the Q-1 the row shows.
                                var selected = 1;
                                if (cartItem != null)
                                    selected = cartItem.Qty1;

                                //setup dialog
                                Android.Support.V4.App.DialogFragment dialog = QtyDialogControl.newInstance(view, productItem, setValues, selected, "Select Qty", 1);
                                Android.Support.V4.App.FragmentManager fm = ((Views.BaseFragmentActivity)context).SupportFragmentManager;
                                // The dialog gets fragment as its target before being shown
                                // through the activity's support fragment manager.
                                dialog.SetTargetFragment(fragment, 333);
                                dialog.Show(fm, dialog.GetType().Name);
                            }
                            catch (Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };
                    }

                    if (!view.llWeight2.HasOnClickListeners)
                    {
                        view.llWeight2.Click += (a, b) =>
                        {
                            try
                            {
                                int itemPosition = recyclerView.GetChildPosition(view.mainView);

                                if (itemPosition < 0)
                                    return;

                                var productItem = ProductList[itemPosition];
                                if (Utilities.gCartItem.ContainsKey(productItem.ID))
                                    cartItem = Utilities.gCartItem[productItem.ID];
                                else
                                    cartItem = null;

                                //dialogQty
                                //setup values
                                var values = new List<string>();
                                values.Add("0");
                                values.Add("1");
                                values.Add("2");
                                values.Add("3");
                                values.Add("4");
                                values.Add("5");
                                values.Add("6");
                                values.Add("7");
                                values.Add("8");
                                values.Add("9");
                                values.Add("10");

                                var setValues = values;
                                // The second quantity starts at 0 when the product has no cart
                                // entry.
                                var selected = 0;
                                if (cartItem != null)
                                    selected = cartItem.Qty2;

                                //setup dialog
                                Android.Support.V4.App.DialogFragment dialog = QtyDialogControl.newInstance(view, productItem, setValues, selected, "Select Qty", 2);
                                Android.Support.V4.App.FragmentManager fm = ((Views.BaseFragmentActivity)context).SupportFragmentManager;
                                dialog.SetTargetFragment(fragment, 333);
                                dialog.Show(fm, dialog.GetType().Name);
                            }
                            catch (Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };
                    }

                    if (!view.llWeight3.HasOnClickListeners)
                    {
                        view.llWeight3.Click += (a, b) =>
                        {
                            try
                            {
                                int itemPosition = recyclerView.GetChildPosition(view.mainView);

                                if (itemPosition < 0)
                                    return;

                                var productItem = ProductList[itemPosition];
                                if (Utilities.gCartItem.ContainsKey(productItem.ID))
                                    cartItem = Utilities.gCartItem[productItem.ID];
                                else
                                    cartItem = null;

                                //dialogQty
                                //setup values
                                var values = new List<string>();
                                values.Add("0");
                                values.Add("1");
                                values.Add("2");
                                values.Add("3");
                                values.Add("4");
                                values.Add("5");
                                values.Add("6");
                                values.Add("7");
                                values.Add("8");
                                values.Add("9");
                                values.Add("10");

                                var setValues = values;
                                // Same flow as the second picker, but reading Qty3 and passing
                                // control value 3.
                                var selected = 0;
                                if (cartItem != null)
                                    selected = cartItem.Qty3;

                                //setup dialog
                                Android.Support.V4.App.DialogFragment dialog = QtyDialogControl.newInstance(view, productItem, setValues, selected, "Select Qty", 3);
                                Android.Support.V4.App.FragmentManager fm = ((Views.BaseFragmentActivity)context).SupportFragmentManager;
                                dialog.SetTargetFragment(fragment, 333);
                                dialog.Show(fm, dialog.GetType().Name);
                            }
                            catch (Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };
                    }

                    // Opens a text prompt for the cart remark, prefilled with any existing
                    // comment.
                    if (!view.tvRemark.HasOnClickListeners)
                    {
                        view.tvRemark.Click += (a, b) =>
                        {
                            try
                            {
                                int itemPosition = recyclerView.GetChildPosition(view.mainView);

                                if (itemPosition < 0)
                                    return;

                                var productItem = ProductList[itemPosition];

                                if (Utilities.gCartItem.ContainsKey(productItem.ID))
                                    cartItem = Utilities.gCartItem[productItem.ID];
                                else
                                    cartItem = null;

                                LayoutInflater li = LayoutInflater.From(context);
                                var promptsView = li.Inflate(Resource.Layout.alert_qty_set_status, null);
                                Android.App.AlertDialog.Builder alertDialogBuilder = new Android.App.AlertDialog.Builder(context, Resource.Style.DialogCustom);

                                alertDialogBuilder.SetView(promptsView);
                                EditText userInput = (EditText)promptsView.FindViewById(Resource.Id.editTextDialogUserInput);

                                if (cartItem != null)
                                    userInput.Text = cartItem.Comment;

                                // OK on a product without a cart entry creates one with Qty1 1
                                // holding the remark, then refreshes the fragments and menus. With
                                // an existing entry, only its comment changes and is saved. Either
                                // way the row is shown as in the cart.
                                alertDialogBuilder.SetCancelable(true).SetPositiveButton("OK", (s, e) =>
                                              {
                                                  try
                                                  {
                                                      if (cartItem == null)
                                                      {
                                                          CartItem cItem = new CartItem()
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
                                                          MainApplication.dataService.SaveCartItemList(cItem);

                                                          // The dictionary is written whether or not the key
                                                          // exists. A stale entry is replaced rather than
                                                          // Dictionary.Add throwing on a duplicate key.
                                                          if (!Utilities.gCartItem.ContainsKey(cItem.FSID))
                                                              Utilities.gCartItem.Add(cItem.FSID, cItem);
                                                          else
                                                              Utilities.gCartItem[cItem.FSID] = cItem;

                                                          if (Utilities.catalogFragment != null)
                                                              Utilities.catalogFragment.UpdateDataset();

                                                          if (Utilities.homeFragment != null)
                                                              Utilities.homeFragment.UpdateDataset();

                                                          if (Utilities.baseFragmentActivity != null)
                                                              Utilities.baseFragmentActivity.SetMenuItem();

                                                          if (Utilities.mainActivity != null)
                                                              Utilities.mainActivity.SetMenuItem();
                                                      }
                                                      else
                                                      {
                                                          // The existing entry is edited in place, so
                                                          // gCartItem sees the new comment without being
                                                          // reassigned.
                                                          CartItem cItem = cartItem;
                                                          cItem.Comment = userInput.Text;
                                                          MainApplication.dataService.SaveCartItemList(cItem);
                                                      }

                                                      view.tvRemark.SetTextColor(context.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                                                      view.chkSelector.Checked = true;
                                                      view.tvDesignCode.SetTextColor(context.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                                                      view.tvDesignCode.SetTypeface(null, TypefaceStyle.Bold);
                                                  }
                                                  catch (Exception ex)
                                                  {
                                                      Crashes.TrackError(ex);
                                                  }
                                              })
                                  .SetNegativeButton("Cancel", (s, e) =>
                                          {
                                          }
                                  );

                                var alertD = alertDialogBuilder.Create();
                                alertD.Show();

                            }
                            catch (Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };
                    }

                    // Toggles the favourite flag and its heart at once, then stores the product.
                    // The prefIsFavouriteUpdated preference is set and written with Commit, which
                    // writes synchronously. Only the two fragments are refreshed; the menus are
                    // left alone.
                    if (!view.tvFavorite.HasOnClickListeners)
                    {
                        view.tvFavorite.Click += (a, b) =>
                        {
                            try
                            {
                                int itemPosition = recyclerView.GetChildPosition(view.mainView);

                                if (itemPosition < 0)
                                    return;

                                var selectedProduct = ProductList[itemPosition];

                                if (selectedProduct.IsFavorite)
                                {
                                    selectedProduct.IsFavorite = false;
                                    view.tvFavorite.Text = "♡";
                                    view.tvFavorite.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));
                                }
                                else
                                {
                                    selectedProduct.IsFavorite = true;
                                    view.tvFavorite.Text = "♥";
                                    view.tvFavorite.SetTextColor(context.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                                }

                                MainApplication.dataService.UpdateIsFavoriteOProductGPList(selectedProduct);
                                var editor = MainApplication.sharedPreferences.Edit();
                                editor.PutBoolean(SharedData.GlobalVariable.prefIsFavouriteUpdated, true);
                                editor.Commit();

                                if (Utilities.catalogFragment != null)
                                    Utilities.catalogFragment.UpdateDataset();

                                if (Utilities.homeFragment != null)
                                    Utilities.homeFragment.UpdateDataset();
                            }
                            catch (Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };
                    }

                    // Builds and shows the Parchuran order dialog for the tapped product. It holds
                    // type rows from WDC, customer, sub-party and KT suggestions, a reference
                    // image, free-text setting, other and filling, and the submit button.
                    if (!view.tvParchuran.HasOnClickListeners)
                    {
                        view.tvParchuran.Click += (a, b) =>
                        {
                            try
                            {
                                int itemPosition = recyclerView.GetChildPosition(view.mainView);

                                if (itemPosition < 0)
                                    return;

                                // Stored in the field rather than a local, so the quantity text
                                // handlers read this product's weights.
                                productItem = ProductList[itemPosition];

                                LayoutInflater li = LayoutInflater.From(context);
                                var promptsView = li.Inflate(Resource.Layout.alert_parchuran_accessory, null);
                                Android.App.AlertDialog.Builder alertDialogBuilder = new Android.App.AlertDialog.Builder(context, Resource.Style.DialogCustom);

                                alertDialogBuilder.SetView(promptsView);
                                Button OrderParchuran = (Button)promptsView.FindViewById(Resource.Id.btnParOrderSubmit);
                                TextView tvParDesignCode = (TextView)promptsView.FindViewById(Resource.Id.tvParDesignCode);

                                // These go into fields because the AfterTextChanged methods
                                // outside this lambda read them.
                                etParQuantity = (EditText)promptsView.FindViewById(Resource.Id.etParQuantity);
                                tvParWeight = (TextView)promptsView.FindViewById(Resource.Id.tvParWeight);

                                TextView tvParFilling = (TextView)promptsView.FindViewById(Resource.Id.tvParFilling);
                                TextView tvParSetting = (TextView)promptsView.FindViewById(Resource.Id.tvParSetting);
                                TextView tvParOther = (TextView)promptsView.FindViewById(Resource.Id.tvParOther);

                                TextView tvParType2 = (TextView)promptsView.FindViewById(Resource.Id.tvParType2);
                                etParType2Quantity = (EditText)promptsView.FindViewById(Resource.Id.etParType2Quantity);
                                tvParWeight2 = (TextView)promptsView.FindViewById(Resource.Id.tvParWeight2);

                                TextView tvParType3 = (TextView)promptsView.FindViewById(Resource.Id.tvParType3);
                                etParType3Quantity = (EditText)promptsView.FindViewById(Resource.Id.etParType3Quantity);
                                tvParWeight3 = (TextView)promptsView.FindViewById(Resource.Id.tvParWeight3);

                                //REFERENCE IMAGE
                                ivReferenceImage = (ImageView)promptsView.FindViewById(Resource.Id.ivReferenceImage);
                                // The reference-image views go into the static fields so the
                                // static SetImage can update this dialog.
                                ivReferenceRemove = (ImageView)promptsView.FindViewById(Resource.Id.ivReferenceRemove);
                                ImageView ivRefImageClose = (ImageView)promptsView.FindViewById(Resource.Id.ivRefImageClose);
                                imageViewLarge2 = (SubsamplingScaleImageView)promptsView.FindViewById(Resource.Id.imageViewLarge2);
                                rlFullview2 = (RelativeLayout)promptsView.FindViewById(Resource.Id.rlFullview2);
                                AutoCompleteTextView actvPartyCode = (AutoCompleteTextView)promptsView.FindViewById(Resource.Id.actvPartyCode);
                                AutoCompleteTextView actvSubPartyCode = (AutoCompleteTextView)promptsView.FindViewById(Resource.Id.actvSubPartyCode);
                                AutoCompleteTextView actvKT = (AutoCompleteTextView)promptsView.FindViewById(Resource.Id.actvKT);

                                List<OCustomerPartyForm> oCustomerPartyForms = new List<OCustomerPartyForm>();

                                // The second and third type rows start hidden and are shown only
                                // for a WDC with two or three parts.
                                tvParType2.Visibility = ViewStates.Gone;
                                etParType2Quantity.Visibility = ViewStates.Gone;
                                tvParWeight2.Visibility = ViewStates.Gone;
                                tvParType3.Visibility = ViewStates.Gone;
                                etParType3Quantity.Visibility = ViewStates.Gone;
                                tvParWeight3.Visibility = ViewStates.Gone;

                                tvParDesignCode.Text = productItem.DesignCode;
                                tvParWeight.Text = string.Format(fragment.GetString(Resource.String.weight_label_2), productItem.Weight);
                                if (!string.IsNullOrEmpty(productItem.WDC))
                                {
                                    productItem.WDC = productItem.WDC.Replace(" ", "");
                                    // With three WDC parts, the design-code label shows the first
                                    // part and the type labels show the second and third. Both
                                    // extra quantities are set to "0" before any text handler is
                                    // attached, so these writes do not recompute weights.
                                    if (productItem.WDC.Split(';').Length == 3)
                                    {
                                        tvParDesignCode.Text = productItem.WDC.Split(';')[0].ToString();
                                        tvParType2.Text = productItem.WDC.Split(';')[1].ToString();
                                        tvParType3.Text = productItem.WDC.Split(';')[2].ToString();
                                        tvParWeight2.Text = string.Format(fragment.GetString(Resource.String.weight_label_2), productItem.Weight2);
                                        tvParWeight3.Text = string.Format(fragment.GetString(Resource.String.weight_label_2), productItem.Weight3);

                                        etParType2Quantity.Text = "0";
                                        etParType3Quantity.Text = "0";

                                        tvParType2.Visibility = ViewStates.Visible;
                                        etParType2Quantity.Visibility = ViewStates.Visible;
                                        tvParWeight2.Visibility = ViewStates.Visible;
                                        tvParType3.Visibility = ViewStates.Visible;
                                        etParType3Quantity.Visibility = ViewStates.Visible;
                                        tvParWeight3.Visibility = ViewStates.Visible;
                                    }
                                    else if (productItem.WDC.Split(';').Length == 2)
                                    {
                                        // With two parts, only the second type row is filled and
                                        // shown, and the third stays hidden.
                                        tvParDesignCode.Text = productItem.WDC.Split(';')[0].ToString();
                                        tvParType2.Text = productItem.WDC.Split(';')[1].ToString();
                                        tvParWeight2.Text = string.Format(fragment.GetString(Resource.String.weight_label_2), productItem.Weight2);
                                        etParType2Quantity.Text = "0";

                                        tvParType2.Visibility = ViewStates.Visible;
                                        etParType2Quantity.Visibility = ViewStates.Visible;
                                        tvParWeight2.Visibility = ViewStates.Visible;
                                    }
                                }

                                //summon auto complete
                                global::Android.App.AlertDialog alertD = null;
                                List<string> partyCodes = new List<string>();
                                List<string> subPartyCodes = new List<string>();
                                List<string> KTs = new List<string>();

                                // Suggestions come from the first app user record for
                                // GlobalVariable.commanRequest.UserID. With no such record, the
                                // customer and sub-party lists stay empty, and no customer code
                                // can pass validation.
                                var appUsers = MainApplication.dataService.GetAppUser(GlobalVariable.commanRequest.UserID).ToList().FirstOrDefault();

                                if (appUsers != null)
                                {
                                    // Customer party codes for that user's CustomerID, sorted by
                                    // code.
                                    oCustomerPartyForms = MainApplication.dataService.GetOCustomerPartyFormCustomerWiseForParchuranOrder(appUsers.CustomerID).OrderBy(x => x.PartyCode).ToList();

                                    if (oCustomerPartyForms != null)
                                    {
                                        foreach (OCustomerPartyForm oc in oCustomerPartyForms)
                                        {
                                            partyCodes.Add(oc.PartyCode);
                                        }
                                    }

                                    // Sub-party names are the stored party names of type 1. A new
                                    // name used in a successful order is added with that type.
                                    List<string> subPartyNameList = MainApplication.dataService.GetParchuranOrderPartyName(1).Select(x => x.PartyName).ToList();
                                    foreach (string pName in subPartyNameList)
                                        subPartyCodes.Add(pName);
                                }

                                // Both lists are sorted again with the default string comparer
                                // before reaching the adapters.
                                partyCodes = partyCodes.OrderBy(x => x).ToList();
                                subPartyCodes = subPartyCodes.OrderBy(x => x).ToList();

                                //actvPartyCode
                                var itemAdapter = new AutoAdapter(context, Android.Resource.Layout.SimpleDropDownItem1Line, partyCodes);
                                // Threshold 1 makes suggestions appear after one typed character.
                                actvPartyCode.Threshold = 1;
                                actvPartyCode.Adapter = itemAdapter;

                                //actvSubPartyCode
                                var itemAdapter1 = new AutoAdapter(context, Android.Resource.Layout.SimpleDropDownItem1Line, subPartyCodes);
                                actvSubPartyCode.Threshold = 1;
                                actvSubPartyCode.Adapter = itemAdapter1;

                                //KT
                                KTs.Clear();
                                // KT choices are the party names of type 2 plus an empty entry,
                                // which sorts first.
                                KTs = MainApplication.dataService.GetParchuranOrderPartyName(2).Select(x => x.PartyName).ToList();
                                KTs.Add("");
                                KTs = KTs.OrderBy(x => x).ToList();

                                //actvKT
                                var itemAdapter2 = new AutoAdapter(context, Android.Resource.Layout.SimpleDropDownItem1Line, KTs);
                                actvKT.Threshold = 1;
                                actvKT.Adapter = itemAdapter2;

                                // The check runs on views of the layout just inflated, so the
                                // handlers below belong to this dialog. The vQty fields are reset
                                // before the text handlers attach, so an earlier dialog's
                                // quantities do not carry over.
                                if (!tvParSetting.HasOnClickListeners)
                                {
                                    vQty1 = 0;
                                    vQty2 = 0;
                                    vQty3 = 0;

                                    // Each quantity box recomputes its weight and, while the other
                                    // types are still at 0, rewrites their boxes to "0".
                                    etParQuantity.AfterTextChanged += EtParQuantity_AfterTextChanged;
                                    etParType2Quantity.AfterTextChanged += EtParType2Quantity_AfterTextChanged;
                                    etParType3Quantity.AfterTextChanged += EtParType3Quantity_AfterTextChanged;

                                    // Opens the image crop screen from the fragment's activity
                                    // with guidelines on and multi-touch, rotation and flipping
                                    // allowed.
                                    ivReferenceImage.Click += (rv, sd) =>
                                   {
                                       CropImage.Activity()
                                              .SetGuidelines(CropImageView.Guidelines.On)
                                              .SetMultiTouchEnabled(true)
                                              .SetAllowRotation(true)
                                              .SetAllowFlipping(true)
                                              .Start(fragment.Activity);
                                   };

                                    // Removing clears the flag and URI, so the order is sent
                                    // without an image, and restores the upload icon.
                                    ivReferenceRemove.Click += (rv, sd) =>
                                   {
                                       IsImageAdded = false;
                                       ivReferenceImage.SetImageResource(Android.Resource.Drawable.IcMenuUpload);
                                       imageUri = null;
                                   };

                                    // A long press opens the full view only when an image was
                                    // added, and sets Utilities.IsImageZoom; the close button
                                    // clears it again.
                                    ivReferenceImage.LongClick += (rv, sd) =>
                                  {
                                      if (IsImageAdded)
                                      {
                                          rlFullview2.Visibility = ViewStates.Visible;
                                          Utilities.IsImageZoom = true;
                                      }
                                  };

                                    ivRefImageClose.Click += (rv, sd) =>
                                  {
                                      rlFullview2.Visibility = ViewStates.Gone;
                                      Utilities.IsImageZoom = false;
                                  };

                                    // The setting, other and filling labels each open a text
                                    // prompt. The label's own placeholder word, in any case,
                                    // counts as empty: a label reading "Setting" opens an empty
                                    // box, and a typed "setting" is later sent as an empty value.
                                    tvParSetting.Click += (s, e) =>
                                    {
                                        try
                                        {
                                            LayoutInflater inflater = LayoutInflater.From(context);
                                            var promptsView2 = inflater.Inflate(Resource.Layout.alert_qty_set_status, null);
                                            Android.App.AlertDialog.Builder alertDialogBuilder2 = new Android.App.AlertDialog.Builder(context, Resource.Style.MyTheme_Dialog);

                                            alertDialogBuilder2.SetView(promptsView2);
                                            TextView tvTitle = (TextView)promptsView2.FindViewById(Resource.Id.tvTitle);
                                            tvTitle.Text = "Enter Setting:";
                                            EditText userInput1 = (EditText)promptsView2.FindViewById(Resource.Id.editTextDialogUserInput);
                                            userInput1.Hint = "Setting";
                                            userInput1.Text = (tvParSetting.Text.ToLower() == "setting") ? "" : tvParSetting.Text;

                                            alertDialogBuilder2.SetCancelable(true).SetPositiveButton("OK", (s1, e1) =>
                                            {
                                                // OK copies the text into the label, which is where
                                                // the order reads the value from.
                                                tvParSetting.Text = userInput1.Text;
                                            })
                                              .SetNegativeButton("Cancel", (s1, e1) =>
                                                 {
                                                 }
                                              );

                                            var alertD2 = alertDialogBuilder2.Create();
                                            alertD2.Show();
                                        }
                                        catch (Exception ex)
                                        {
                                            Crashes.TrackError(ex);
                                        }
                                    };

                                    tvParOther.Click += (s, e) =>
                                    {
                                        try
                                        {
                                            LayoutInflater inflater = LayoutInflater.From(context);
                                            var promptsView3 = inflater.Inflate(Resource.Layout.alert_qty_set_status, null);
                                            Android.App.AlertDialog.Builder alertDialogBuilder3 = new Android.App.AlertDialog.Builder(context, Resource.Style.MyTheme_Dialog);

                                            alertDialogBuilder3.SetView(promptsView3);
                                            TextView tvTitle = (TextView)promptsView3.FindViewById(Resource.Id.tvTitle);
                                            tvTitle.Text = "Enter Other:";
                                            EditText userInput1 = (EditText)promptsView3.FindViewById(Resource.Id.editTextDialogUserInput);
                                            userInput1.Hint = "Other";
                                            userInput1.Text = (tvParOther.Text.ToLower() == "other") ? "" : tvParOther.Text;

                                            alertDialogBuilder3.SetCancelable(true).SetPositiveButton("OK", (s1, e1) =>
                                            {
                                                // Same rule as the setting prompt, with "other" as
                                                // the placeholder word.
                                                tvParOther.Text = userInput1.Text;
                                            })
                                              .SetNegativeButton("Cancel", (s1, e1) =>
                                                 {
                                                 }
                                              );

                                            var alertD3 = alertDialogBuilder3.Create();
                                            alertD3.Show();
                                        }
                                        catch (Exception ex)
                                        {
                                            Crashes.TrackError(ex);
                                        }
                                    };

                                    tvParFilling.Click += (s, e) =>
                                    {
                                        try
                                        {
                                            LayoutInflater inflater = LayoutInflater.From(context);
                                            var promptsView3 = inflater.Inflate(Resource.Layout.alert_qty_set_status, null);
                                            Android.App.AlertDialog.Builder alertDialogBuilder3 = new Android.App.AlertDialog.Builder(context, Resource.Style.MyTheme_Dialog);

                                            alertDialogBuilder3.SetView(promptsView3);
                                            TextView tvTitle = (TextView)promptsView3.FindViewById(Resource.Id.tvTitle);
                                            tvTitle.Text = "Enter Filling:";
                                            EditText userInput1 = (EditText)promptsView3.FindViewById(Resource.Id.editTextDialogUserInput);
                                            userInput1.Hint = "Filling";
                                            userInput1.Text = (tvParFilling.Text.ToLower() == "filling") ? "" : tvParFilling.Text;

                                            alertDialogBuilder3.SetCancelable(true).SetPositiveButton("OK", (s1, e1) =>
                                            {
                                                // Same rule again, with "filling" as the placeholder
                                                // word.
                                                tvParFilling.Text = userInput1.Text;
                                            })
                                              .SetNegativeButton("Cancel", (s1, e1) =>
                                                 {
                                                 }
                                              );

                                            var alertD3 = alertDialogBuilder3.Create();
                                            alertD3.Show();
                                        }
                                        catch (Exception ex)
                                        {
                                            Crashes.TrackError(ex);
                                        }
                                    };

                                    // Checks connectivity first, then the inputs in order:
                                    // customer code present, customer code among partyCodes
                                    // ignoring case, KT present, KT among KTs with exact case. The
                                    // first failure shows a toast and stops.
                                    OrderParchuran.Click += (s, e) =>
                                    {
                                        try
                                        {
                                            if (Utilities.IsInternetConnection(context))
                                            {
                                                //show error 
                                                if (string.IsNullOrEmpty(actvPartyCode.Text))
                                                {
                                                    Toast.MakeText(context, "Customer code cannot be empty.", ToastLength.Long).Show();
                                                    return;
                                                }
                                                else if (!partyCodes.Select(x => x.ToLower()).Contains(actvPartyCode.Text.ToLower()))
                                                {
                                                    Toast.MakeText(context, "Please select valid Customer code.", ToastLength.Long).Show();
                                                    return;
                                                }
                                                else if (string.IsNullOrEmpty(actvKT.Text))
                                                {
                                                    Toast.MakeText(context, "KT cannot be empty.", ToastLength.Long).Show();
                                                    return;
                                                }
                                                else if (!KTs.Contains(actvKT.Text))
                                                {
                                                    Toast.MakeText(context, "Please select valid KT.", ToastLength.Long).Show();
                                                    return;
                                                }

                                                // Task.Run only posts the work back to the UI thread
                                                // and is not awaited, so the click returns at once.
                                                // The upload, the order call and every view access
                                                // run on the UI thread, and the awaits resume there.
                                                Task.Run(async () =>
                                                {
                                                    fragment.Activity.RunOnUiThread(async () =>
                                                          {
                                                              try
                                                              {
                                                                  // The button stays disabled during the upload and
                                                                  // the order call. It is re-enabled afterwards
                                                                  // whether or not an exception was caught.
                                                                  OrderParchuran.Enabled = false;

                                                                  string ImageName = string.Empty;

                                                                  //upload image
                                                                  if (IsImageAdded)
                                                                  {
                                                                      // The name sent is the text after the last '/' of
                                                                      // the opened file's path, appended to the upload
                                                                      // method. A null response or one reporting an error
                                                                      // leaves ImageName empty, and the order goes ahead
                                                                      // without a file.
                                                                      var _ifile = System.IO.File.Open(imageUri.Path, System.IO.FileMode.Open);
                                                                      using (var stream = _ifile)
                                                                      {
                                                                          UploadFile uploadResponse = await GlobalVariable.ServiceCalls<UploadFile>(SharedData.AppMethods.UploadImage + _ifile.Name.Split('/')[_ifile.Name.Split('/').Length - 1], stream);
                                                                          if (uploadResponse != null && string.IsNullOrEmpty(uploadResponse.error))
                                                                          {
                                                                              ImageName = uploadResponse.Filename;
                                                                          }
                                                                      }
                                                                  }

                                                                  // An empty first box means quantity 1, and empty
                                                                  // second and third boxes mean 0. Text that int.Parse
                                                                  // rejects throws; the exception is tracked and the
                                                                  // dialog stays open.
                                                                  int Qty = (string.IsNullOrEmpty(etParQuantity.Text)) ? 1 : int.Parse(etParQuantity.Text);
                                                                  int Qty2 = (string.IsNullOrEmpty(etParType2Quantity.Text)) ? 0 : int.Parse(etParType2Quantity.Text);
                                                                  int Qty3 = (string.IsNullOrEmpty(etParType3Quantity.Text)) ? 0 : int.Parse(etParType3Quantity.Text);

                                                                  // Local record of the order. Placeholder words
                                                                  // become empty strings, a new GUID identifies it,
                                                                  // and the three weights come from the product.
                                                                  var parchuranOrder = new ParchuranOrder()
                                                                  {
                                                                      CustomerCode = actvPartyCode.Text,
                                                                      Extra3 = actvSubPartyCode.Text,
                                                                      Filename = ImageName,
                                                                      Filling = (tvParFilling.Text.ToLower() == "filling") ? "" : tvParFilling.Text,
                                                                      UniqueGUID = Guid.NewGuid().ToString(),
                                                                      Kt = actvKT.Text, //KT
                                                                      OrderStatusId = 0,  //pending
                                                                      Other = (tvParOther.Text.ToLower() == "other") ? "" : tvParOther.Text,
                                                                      ProductID = productItem.ID,
                                                                      ProductType = 4,
                                                                      Q1Changed = false,
                                                                      Qty = Qty,
                                                                      Qty2 = Qty2,
                                                                      Qty3 = Qty3,
                                                                      Setting = (tvParSetting.Text.ToLower() == "setting") ? "" : tvParSetting.Text,
                                                                      Comment = "",
                                                                      IsActive = true,
                                                                      OrderDate = DateTime.Now,
                                                                      SrNo = 1,
                                                                      Weight = productItem.Weight,
                                                                      Weight2 = productItem.Weight2,
                                                                      Weight3 = productItem.Weight3
                                                                  };

                                                                  // The request is copied from the local record field
                                                                  // by field. Extra3 goes out as SubPartyCode, and the
                                                                  // request carries its own status value.
                                                                  var postData = new ParchuranOrderRequest()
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

                                                                  // The serialized request is written to a file,
                                                                  // prefixed by the method name, before the call is
                                                                  // made.
                                                                  string json = DataSerializer.Serialize<ParchuranOrderRequest>(postData);
                                                                  Utilities.WriteToFile(SharedData.AppMethods.SaveParchuranOrder + "\n" + json, context);

                                                                  ParchuranOrderResponse response = await GlobalVariable.ServiceCalls<ParchuranOrderResponse>(SharedData.AppMethods.SaveParchuranOrder, postData);

                                                                  // Only a non-null, successful response with a Result
                                                                  // saves the order locally. The server's GUID and
                                                                  // status replace the local ones first.
                                                                  if (response != null && response.IsSuccess && response.Result != null)
                                                                  {
                                                                      parchuranOrder.UniqueGUID = response.Result.UniqueGUID;
                                                                      parchuranOrder.OrderStatusId = response.Result.OrderStatusId;

                                                                      // A sub-party name not yet known, compared ignoring
                                                                      // case, is stored as type 1 so later dialogs suggest
                                                                      // it.
                                                                      if (!subPartyCodes.Select(x => x.ToLower()).Contains(parchuranOrder.Extra3.ToLower()))
                                                                          MainApplication.dataService.AddParchuranOrderPartyName(new ParchuranOrderPartyName { PartyName = parchuranOrder.Extra3, Type = 1 });

                                                                      MainApplication.dataService.SaveParchuranOrderList(parchuranOrder);

                                                                      Toast.MakeText(context, "Order has been placed successfully.", ToastLength.Long).Show();
                                                                      Utilities.HideKeyboard(fragment.Activity, promptsView);
                                                                      // alertD is assigned after this handler is defined
                                                                      // but before it can run, so it refers to this
                                                                      // dialog. Dismiss does not raise the cancel event,
                                                                      // so the image state is reset here.
                                                                      alertD.Dismiss();
                                                                      IsImageAdded = false;
                                                                      imageUri = null;
                                                                  }
                                                                  else if (response != null && !string.IsNullOrEmpty(response.Message))
                                                                  {
                                                                      // A failure shows the server message when there is
                                                                      // one and a generic retry message otherwise. The
                                                                      // dialog stays open either way.
                                                                      Toast.MakeText(context, "Something went wrong! " + response.Message, ToastLength.Long).Show();
                                                                  }
                                                                  else
                                                                      Toast.MakeText(context, "Something went wrong! Please try again later...", ToastLength.Long).Show();
                                                              }
                                                              catch (Exception ex)
                                                              {
                                                                  Crashes.TrackError(ex);
                                                              }

                                                              OrderParchuran.Enabled = true;
                                                          });
                                                });
                                            }
                                            else
                                            {
                                                Toast.MakeText(context, "No internet connection.", ToastLength.Long).Show();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Crashes.TrackError(ex);
                                        }
                                    };
                                }

                                alertDialogBuilder.SetCancelable(true);
                                alertD = alertDialogBuilder.Create();

                                // Cancelling, by back press or outside tap, clears the image state
                                // and the static image view. A dismissal after a successful order
                                // does not raise this.
                                alertD.CancelEvent += (cve, cvf) =>
                                  {
                                      IsImageAdded = false;
                                      ivReferenceImage = null;
                                      imageUri = null;
                                  };

                                alertD.Show();

                                // Only the width and height of these parameters reach the window:
                                // full width and content height.
                                var layoutParam = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Android.Graphics.Format.Translucent);
                                layoutParam.Gravity = GravityFlags.Center;
                                alertD.Window.SetLayout(layoutParam.Width, layoutParam.Height);
                                // Toggles the soft keyboard with the forced flag once the dialog
                                // is shown.
                                var imm = (global::Android.Views.InputMethods.InputMethodManager)context.GetSystemService(Context.InputMethodService);
                                imm.ToggleSoftInput(global::Android.Views.InputMethods.ShowFlags.Forced, 0);
                            }
                            catch (Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };
                    }

                    // Tapping a row toggles its cart membership. A long press opens the product's
                    // detail screen.
                    if (!view.ItemView.HasOnClickListeners)
                    {
                        view.ItemView.Click += (a, b) =>
                        {
                            try
                            {
                                int itemPosition = recyclerView.GetChildPosition(view.mainView);

                                if (itemPosition < 0)
                                    return;

                                var productItem = ProductList[itemPosition];
                                if (Utilities.gCartItem.ContainsKey(productItem.ID))
                                    cartItem = Utilities.gCartItem[productItem.ID];
                                else
                                    cartItem = null;

                                if (cartItem == null)
                                {
                                    // Default entry: one piece of the first type and no remark. A
                                    // stored entry for the product from GetCartItemFromPID takes
                                    // its place when one exists.
                                    var item = new CartItem()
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

                                    var getCartItem = MainApplication.dataService.GetCartItemFromPID(productItem.ID).ToList().FirstOrDefault();
                                    if (getCartItem != null)
                                        item = getCartItem;

                                    // The special remark is shown when the product is added, and
                                    // only if Utilities.IsSpecialRemark is set.
                                    if (!string.IsNullOrEmpty(productItem.SpecialRemark) && Utilities.IsSpecialRemark)
                                    {
                                        ShowAlert.ShowMessage(context, productItem.SpecialRemark);
                                    }
                                    MainApplication.dataService.SaveCartItemList(item);

                                    if (!Utilities.gCartItem.ContainsKey(item.FSID))
                                        Utilities.gCartItem.Add(item.FSID, item);
                                    else
                                        Utilities.gCartItem[item.FSID] = item;

                                    view.chkSelector.Checked = true;
                                    view.tvDesignCode.SetTextColor(context.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                                    view.tvDesignCode.SetTypeface(null, TypefaceStyle.Bold);

                                    if (Utilities.catalogFragment != null)
                                        Utilities.catalogFragment.UpdateDataset();

                                    if (Utilities.homeFragment != null)
                                        Utilities.homeFragment.UpdateDataset();

                                    if (Utilities.baseFragmentActivity != null)
                                        Utilities.baseFragmentActivity.SetMenuItem();

                                    if (Utilities.mainActivity != null)
                                        Utilities.mainActivity.SetMenuItem();
                                }
                                else
                                {
                                    if (cartItem != null)
                                    {
                                        // Removal deletes the stored entry by CartItemID and the
                                        // dictionary entry by product ID. The row then returns to
                                        // the unbound defaults, Q-1 and Q-0, with every label
                                        // plain.
                                        MainApplication.dataService.RemoveCartItemList(cartItem.CartItemID);
                                        Utilities.gCartItem.Remove(cartItem.FSID);
                                    }

                                    view.chkSelector.Checked = false;
                                    view.tvDesignCode.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));
                                    view.tvDesignCode.SetTypeface(null, TypefaceStyle.Normal);

                                    view.tvRemark.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));

                                    view.tvQty1.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));
                                    view.tvQty2.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));
                                    view.tvQty3.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));

                                    view.tvQty1.Text = "Q-1";
                                    view.tvQty2.Text = view.tvQty3.Text = "Q-0";

                                    view.tvParchuran.SetTextColor(context.Resources.GetColor(Resource.Color.material_deep_teal_50));

                                    if (Utilities.catalogFragment != null)
                                        Utilities.catalogFragment.UpdateDataset();

                                    if (Utilities.homeFragment != null)
                                        Utilities.homeFragment.UpdateDataset();

                                    if (Utilities.baseFragmentActivity != null)
                                        Utilities.baseFragmentActivity.SetMenuItem();

                                    if (Utilities.mainActivity != null)
                                        Utilities.mainActivity.SetMenuItem();
                                }
                            }
                            catch (Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };

                        // Marks the product as recent and stores it, then opens
                        // Views.BaseFragmentActivity with JewelleryDetailFragment and the product
                        // ID. Utilities.ProductIDList receives the IDs of ProductList, which holds
                        // only the pages loaded so far. SelectedProductIndex receives this row's
                        // index in that list.
                        view.ItemView.LongClick += (object a, View.LongClickEventArgs b) =>
                        {
                            try
                            {
                                int itemPosition = recyclerView.GetChildPosition(view.mainView);

                                if (itemPosition < 0)
                                    return;

                                var selectedProduct = ProductList[itemPosition];

                                selectedProduct.IsRecent = true;
                                MainApplication.dataService.UpdateIsRecentOProductGPList(selectedProduct);

                                Intent intent = new Intent(context, typeof(Views.BaseFragmentActivity));

                                Utilities.ProductIDList = ProductList.Select(x => x.ID).ToList();
                                Utilities.SelectedProductIndex = itemPosition;

                                intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "JewelleryDetailFragment");
                                Bundle v = new Bundle();
                                v.PutInt("ProductID", selectedProduct.ID);
                                intent.PutExtra("bundle", v);
                                context.StartActivity(intent);
                            }
                            catch (Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };
                    }
                }
                else if (holder is ProductLoaderViewHolder)
                {
                    // Loader rows spin indefinitely and take layoutHeight by layoutWidth, both 0
                    // until SetHeight runs.
                    var loadView = (ProductLoaderViewHolder)holder;
                    loadView.progressBar.Indeterminate = true;

                    var layoutParams = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    layoutParams.Height = layoutHeight;
                    layoutParams.Width = layoutWidth;
                    loadView.ItemView.LayoutParameters = layoutParams;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        //Parchuran order
        private void EtParQuantity_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Handler for the first quantity box. An empty box is ignored and vQty1 keeps its last
            // value. Text that does not parse sets vQty1 to 0 through TryParse and changes nothing
            // else.
            if (string.IsNullOrEmpty(etParQuantity.Text))
            {
                return;
            }
            if (int.TryParse(etParQuantity.Text, out vQty1))
            {
                // Example: Weight 2.5 and quantity 3 show 7.5.
                tvParWeight.Text = string.Format(fragment.GetString(Resource.String.weight_label_2), vQty1 * productItem.Weight);
                if (vQty2 == 0)
                {
                    // The other box's handler is detached while its text is set to "0". Setting
                    // the text raises AfterTextChanged, which would run that handler, and that
                    // handler writes back into this box.
                    etParType2Quantity.AfterTextChanged -= EtParType2Quantity_AfterTextChanged;
                    etParType2Quantity.Text = "0";
                    tvParWeight2.Text = string.Format(fragment.GetString(Resource.String.weight_label_2), 0);
                    etParType2Quantity.AfterTextChanged += EtParType2Quantity_AfterTextChanged;
                }
                if (vQty3 == 0)
                {
                    etParType3Quantity.AfterTextChanged -= EtParType3Quantity_AfterTextChanged;
                    etParType3Quantity.Text = "0";
                    tvParWeight3.Text = string.Format(fragment.GetString(Resource.String.weight_label_2), 0);
                    etParType3Quantity.AfterTextChanged += EtParType3Quantity_AfterTextChanged;
                }
            }
        }

        /// <summary>
        /// Third quantity box, with the same rules as the first but using Weight3. It zeroes the
        /// first and second boxes while they are 0. Example: with the first box never changed
        /// (vQty1 0), entering 2 here sets the first box to "0", so the order sends Qty 0 rather
        /// than the empty-box default of 1.
        /// </summary>
        private void EtParType3Quantity_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(etParType3Quantity.Text))
                return;
            if (int.TryParse(etParType3Quantity.Text, out vQty3))
            {
                tvParWeight3.Text = string.Format(fragment.GetString(Resource.String.weight_label_2), vQty3 * productItem.Weight3);
                if (vQty1 == 0)
                {
                    etParQuantity.AfterTextChanged -= EtParQuantity_AfterTextChanged;
                    etParQuantity.Text = "0";
                    tvParWeight.Text = string.Format(fragment.GetString(Resource.String.weight_label_2), 0);
                    etParQuantity.AfterTextChanged += EtParQuantity_AfterTextChanged;
                }
                if (vQty2 == 0)
                {
                    etParType2Quantity.AfterTextChanged -= EtParType2Quantity_AfterTextChanged;
                    etParType2Quantity.Text = "0";
                    tvParWeight2.Text = string.Format(fragment.GetString(Resource.String.weight_label_2), 0);
                    etParType2Quantity.AfterTextChanged += EtParType2Quantity_AfterTextChanged;
                }
            }
        }

        /// <summary>
        /// Second quantity box, with the same rules using Weight2. It zeroes the first and third
        /// boxes while their quantities are 0, detaching their handlers during each write.
        /// </summary>
        private void EtParType2Quantity_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(etParType2Quantity.Text))
            {
                return;
            }

            if (int.TryParse(etParType2Quantity.Text, out vQty2))
            {
                tvParWeight2.Text = string.Format(fragment.GetString(Resource.String.weight_label_2), vQty2 * productItem.Weight2);
                if (vQty1 == 0)
                {
                    etParQuantity.AfterTextChanged -= EtParQuantity_AfterTextChanged;
                    etParQuantity.Text = "0";
                    tvParWeight.Text = string.Format(fragment.GetString(Resource.String.weight_label_2), 0);
                    etParQuantity.AfterTextChanged += EtParQuantity_AfterTextChanged;
                }
                if (vQty3 == 0)
                {
                    etParType3Quantity.AfterTextChanged -= EtParType3Quantity_AfterTextChanged;
                    etParType3Quantity.Text = "0";
                    tvParWeight3.Text = string.Format(fragment.GetString(Resource.String.weight_label_2), 0);
                    etParType3Quantity.AfterTextChanged += EtParType3Quantity_AfterTextChanged;
                }
            }
        }

        /// <summary>
        /// Single-choice quantity picker. newInstance fills its public fields, OnCreateDialog lists
        /// values with selected checked, and the click listener writes the choice into the cart
        /// entry for the quantity chosen by contorl and updates the bound row.
        /// </summary>
        class QtyDialogControl : Android.Support.V4.App.DialogFragment
        {
            public ProductViewHolder view;
            public string title = string.Empty;

            public int selected;
            public List<string> values;
            public OProductGPList product;
            /// <summary>
            /// Holds 1, 2 or 3 for the quantity the choice sets. Any other value changes nothing,
            /// but the dialog still dismisses.
            /// </summary>
            int contorl;

            public static QtyDialogControl newInstance(ProductViewHolder _view, OProductGPList _product, List<string> _values, int _selected, string _title, int _control)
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
            /// The inflated layout serves only as the custom title, with its radio group hidden.
            /// The choices come from SetSingleChoiceItems.
            /// </summary>
            public override Android.App.Dialog OnCreateDialog(Bundle bundle)
            {
                Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(Activity);

                View view = Activity.LayoutInflater.Inflate(Resource.Layout.alert_qty_set_control, null);
                TextView tvTitle = (TextView)view.FindViewById(Resource.Id.tvTitle);
                RadioGroup radioGroup = (RadioGroup)view.FindViewById(Resource.Id.radioGroup);

                tvTitle.Text = this.title;
                radioGroup.Visibility = ViewStates.Gone;

                builder.SetCustomTitle(view);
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
                /// which is the tapped index. It equals the quantity because values run from "0"
                /// upward.
                /// </summary>
                public void OnClick(IDialogInterface dialog, int which)
                {
                    try
                    {
                        parent.selected = which; 

                        if (parent.contorl == 1)
                        {
                            // A product without a cart entry gets a new one holding only this
                            // quantity, and the fragments and menus are refreshed. An existing
                            // entry is changed in place and saved without those refreshes.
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

                                if (Utilities.catalogFragment != null)
                                    Utilities.catalogFragment.UpdateDataset();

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
                                    // Q1Changed records that the first quantity was chosen in its
                                    // own picker. This stops later second or third choices from
                                    // clearing it.
                                    item.Qty1 = parent.selected;
                                    item.Q1Changed = true;
                                    MainApplication.dataService.SaveCartItemList(item);
                                }
                            }

                            // Highlighted from 2 upward, the same rule binding uses for Qty1.
                            if (parent.selected < 2)
                                parent.view.tvQty1.SetTextColor(parent.Resources.GetColor(Resource.Color.material_deep_teal_50));
                            else
                                parent.view.tvQty1.SetTextColor(parent.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                            parent.view.tvQty1.Text = "Q-" + parent.selected.ToString();


                            parent.view.chkSelector.Checked = true;
                            parent.view.tvDesignCode.SetTextColor(parent.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                            parent.view.tvDesignCode.SetTypeface(null, TypefaceStyle.Bold);
                        }
                        else if (parent.contorl == 2)
                        {
                            bool isQ1NotZero = false;
                            if (Utilities.gCartItem != null && !Utilities.gCartItem.ContainsKey(parent.product.ID))
                            {
                                // A new entry started from the second picker has Qty1 0, so the
                                // row shows Q-0 for the first quantity.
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

                                if (Utilities.catalogFragment != null)
                                    Utilities.catalogFragment.UpdateDataset();

                                if (Utilities.homeFragment != null)
                                    Utilities.homeFragment.UpdateDataset();

                                if (Utilities.baseFragmentActivity != null)
                                    Utilities.baseFragmentActivity.SetMenuItem();

                                if (Utilities.mainActivity != null)
                                    Utilities.mainActivity.SetMenuItem();
                            }
                            else
                            {
                                if (Utilities.gCartItem.ContainsKey(parent.product.ID))
                                {
                                    var item = Utilities.gCartItem[parent.product.ID];
                                    item.Qty2 = parent.selected;
                                    // Unless Q1Changed is set, choosing a second quantity clears
                                    // Qty1. Example: an entry with Qty1 1 and Q1Changed false,
                                    // after picking 2 here, stores Qty1 0 and Qty2 2, and the row
                                    // shows Q-0 and Q-2. With Q1Changed set, Qty1 and its label
                                    // are left alone.
                                    if (!item.Q1Changed)
                                        item.Qty1 = 0;
                                    else
                                        isQ1NotZero = true;
                                    MainApplication.dataService.SaveCartItemList(item);
                                }
                            }

                            // The second and third quantities are highlighted above 0, matching
                            // binding.
                            if (parent.selected == 0)
                                parent.view.tvQty2.SetTextColor(parent.Resources.GetColor(Resource.Color.material_deep_teal_50));
                            else
                                parent.view.tvQty2.SetTextColor(parent.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                            parent.view.tvQty2.Text = "Q-" + parent.selected.ToString();

                            if (!isQ1NotZero)
                                parent.view.tvQty1.Text = "Q-0";

                            parent.view.chkSelector.Checked = true;
                            parent.view.tvDesignCode.SetTextColor(parent.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                            parent.view.tvDesignCode.SetTypeface(null, TypefaceStyle.Bold);
                        }
                        else if (parent.contorl == 3)
                        {
                            bool isQ1NotZero = false;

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

                                if (Utilities.catalogFragment != null)
                                    Utilities.catalogFragment.UpdateDataset();

                                if (Utilities.homeFragment != null)
                                    Utilities.homeFragment.UpdateDataset();

                                if (Utilities.baseFragmentActivity != null)
                                    Utilities.baseFragmentActivity.SetMenuItem();

                                if (Utilities.mainActivity != null)
                                    Utilities.mainActivity.SetMenuItem();
                            }
                            else
                            {
                                if (Utilities.gCartItem.ContainsKey(parent.product.ID))
                                {
                                    var item = Utilities.gCartItem[parent.product.ID];
                                    item.Qty3 = parent.selected;
                                    // Same rule as the second picker: Qty1 is cleared unless it
                                    // was chosen in its own picker.
                                    if (!item.Q1Changed)
                                        item.Qty1 = 0;
                                    else
                                        isQ1NotZero = true;
                                    MainApplication.dataService.SaveCartItemList(item);
                                }
                            }

                            if (parent.selected == 0)
                                parent.view.tvQty3.SetTextColor(parent.Resources.GetColor(Resource.Color.material_deep_teal_50));
                            else
                                parent.view.tvQty3.SetTextColor(parent.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                            parent.view.tvQty3.Text = "Q-" + parent.selected;

                            if (!isQ1NotZero)
                                parent.view.tvQty1.Text = "Q-0";

                            parent.view.chkSelector.Checked = true;
                            parent.view.tvDesignCode.SetTextColor(parent.Resources.GetColor(Resource.Color.highlighted_text_material_dark));
                            parent.view.tvDesignCode.SetTypeface(null, TypefaceStyle.Bold);
                        }

                        // Dismisses after any choice, including an unknown control value.
                        dialog.Dismiss();
                    }
                    catch (Exception ex)
                    {
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Weight is shown for the weight sorts, 2 and 3, and DesignCode for every other sort
        /// value, so the bubble follows the order filter applied.
        /// </summary>
        public override string GetTextToShowInBubble(int pos)
        {
            if (Utilities.SelectedSorting == 2 || Utilities.SelectedSorting == 3)
                return ProductList[pos].Weight.ToString();

            return ProductList[pos].DesignCode.ToString();
        }

        /// <summary>
        /// The bubble is always made visible.
        /// </summary>
        public override void ShowHideBubble(TextView bubble)
        {
            bubble.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// View type 1 gives a loader row and 0 a product row. Any other type returns null.
        /// </summary>
        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType)
            {
                case 1:
                    return new ProductLoaderViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_loader, parent, false));

                case 0:
                    return new ProductViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_jewelry, parent, false));
            }
            return null;
        }

        #region sorting

        /// <summary>
        /// Rebuilds AllProductList from ActualCopyAllProductList in stages: design number substring
        /// match ignoring case, then each non-empty global filter list keeping only matching IDs,
        /// then the weight bounds, then the chosen sort. UpdateList then resets paging to the first
        /// 500.
        /// </summary>
        public void filter()
        {
            try
            {
                //filter sleeper design number >> then iter others
                List<OProductGPList> filterList = new List<OProductGPList>();

                // With no design number, the source list itself is the starting point. Every later
                // step builds a new list, so the source is not changed.
                if (string.IsNullOrEmpty(GlobalVariable.DesignNo))
                    filterList = ActualCopyAllProductList;
                else
                    filterList = ActualCopyAllProductList.Where(x =>
                      x.DesignNo.ToLower().Contains(GlobalVariable.DesignNo.ToLower())).ToList();

                //metalcolor
                if (GlobalVariable.GlobalFilter.listMetalColor.Count > 0)
                    filterList = filterList.Where(x =>
                          GlobalVariable.GlobalFilter.listMetalColor.Contains(x.MetalColorID)).ToList();

                //KT
                if (GlobalVariable.GlobalFilter.listKT.Count > 0)
                    filterList = filterList.Where(x =>
                          GlobalVariable.GlobalFilter.listKT.Contains((int)x.Kt)).ToList();

                //Tone
                if (GlobalVariable.GlobalFilter.listTone.Count > 0)
                    filterList = filterList.Where(x =>
                          GlobalVariable.GlobalFilter.listTone.Contains(x.ToneID)).ToList();

                //Brand
                if (GlobalVariable.GlobalFilter.listBrand.Count > 0)
                    filterList = filterList.Where(x =>
                          GlobalVariable.GlobalFilter.listBrand.Contains(x.BrandID)).ToList();

                //Category
                if (GlobalVariable.GlobalFilter.listCategory.Count > 0)
                    filterList = filterList.Where(x =>
                          GlobalVariable.GlobalFilter.listCategory.Contains(x.OrnamentCategoryTypeID)).ToList();

                //SubCat
                if (GlobalVariable.GlobalFilter.listSubCat.Count > 0)
                    filterList = filterList.Where(x =>
                          GlobalVariable.GlobalFilter.listSubCat.Contains(x.OrnamentCategorySubTypeID)).ToList();

                //Collection
                if (GlobalVariable.GlobalFilter.listCollection.Count > 0)
                    filterList = filterList.Where(x =>
                          GlobalVariable.GlobalFilter.listCollection.Contains(x.OrnamentCollectionTypeID)).ToList();

                //SubColl
                if (GlobalVariable.GlobalFilter.listSubColl.Count > 0)
                    filterList = filterList.Where(x =>
                          GlobalVariable.GlobalFilter.listSubColl.Contains(x.OCLSID)).ToList();

                //SettingType
                if (GlobalVariable.GlobalFilter.listSettingType.Count > 0)
                    filterList = filterList.Where(x =>
                          GlobalVariable.GlobalFilter.listSettingType.Contains(x.SettingTypeID)).ToList();

                //Shape
                if (GlobalVariable.GlobalFilter.listShape.Count > 0)
                    filterList = filterList.Where(x =>
                          GlobalVariable.GlobalFilter.listShape.Contains(x.ShapeID)).ToList();

                //weight
                if (GlobalVariable.GlobalFilter.MinWeight > 0)
                    filterList = filterList.Where(x =>
                          (float)(x.Weight) >= (GlobalVariable.GlobalFilter.MinWeight - 0.01)).ToList();

                // Weight bounds apply only when above 0 and are widened by 0.01. A minimum of 5
                // keeps weights from 4.99, and a maximum of 10 keeps weights up to 10.01.
                if (GlobalVariable.GlobalFilter.MaxWeight > 0)
                    filterList = filterList.Where(x =>
                          (float)(x.Weight) <= (GlobalVariable.GlobalFilter.MaxWeight + 0.01)).ToList();

                // 0 and 1 sort by UpdatedDate, 2 and 3 by Weight, and 4 and 5 by DesignNo, each
                // ascending then descending. Any other value keeps the filtered order.
                switch (Utilities.SelectedSorting)
                {
                    case 0:
                        filterList = filterList.OrderBy(x => x.UpdatedDate).ToList();//recent
                        break;
                    case 1:
                        filterList = filterList.OrderByDescending(x => x.UpdatedDate).ToList();//recent (desc)
                        break;
                    case 2:
                        filterList = filterList.OrderBy(x => x.Weight).ToList();
                        break;
                    case 3:
                        filterList = filterList.OrderByDescending(x => x.Weight).ToList();
                        break;
                    case 4:
                        filterList = filterList.OrderBy(x => x.DesignNo).ToList();
                        break;
                    case 5:
                        filterList = filterList.OrderByDescending(x => x.DesignNo).ToList();
                        break;
                }

                UpdateList(filterList);
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// AllProductList becomes list itself, while ProductList is a new list of its first 500
        /// items; the scroll listener pages in the rest. Example: a list of 1,234 items shows 500
        /// at first.
        /// </summary>
        public void UpdateList(List<OProductGPList> list)
        {
            AllProductList = list;
            ProductList = list.Take(500).ToList(); //Initial limit
            // Full refresh, because every shown row may now hold a different product.
            NotifyDataSetChanged();
        }

        #endregion
    }
}
