/*
 * Shows one jewellery design from the shared Utilities.ProductIDList at
 * Utilities.SelectedProductIndex, with cart quantities for up to three variants and a direct order
 * form. OnViewCreated finds the views and calls LoadProductDetail, which fetches the design, picks
 * its in-memory cart entry and calls LoadData to fill the views and autocomplete lists.
 * Text-change handlers attached in OnResume keep the weight labels in step with typed quantities.
 * OnClick dispatches every tap, including cart changes, favourite, next and previous with an
 * unsaved-change prompt, and ordering, where UploadImageAndParams uploads an optional photo, posts
 * the order and saves it locally on success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Adapters;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Com.Davemorrissey.Labs.Subscaleview;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Com.Nostra13.Universalimageloader.Utils;
using Java.IO;
using Xamarin.Android.ImageCropper;

namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// Detail screen for one design from Utilities.ProductIDList at Utilities.SelectedProductIndex,
    /// with cart quantities for up to three variants, a favourite toggle, next and previous, and a
    /// direct order form with karat, notes and a cropped reference photo.
    /// </summary>
    public class JewelleryDetailFragment : SettingFragment, View.IOnClickListener
    {

        String currentVisibleJewellery;
        /// <summary>
        /// Row holding the second variant's cart quantity; LoadData hides it and shows it again
        /// only when WDC splits into two or three parts.
        /// </summary>
        LinearLayout csd1Container;
        /// <summary>
        /// Row for the third variant's cart quantity, shown only when WDC splits into exactly three
        /// parts.
        /// </summary>
        LinearLayout csd2Container;
        /// <summary>
        /// Number format from the double_format resource; the six quantity handlers use it for
        /// their weight labels, while LoadData formats the same labels with the total_weight
        /// resource instead.
        /// </summary>
        string doubleFormat;
        /// <summary>
        /// The design on screen, replaced by each LoadProductDetail call; the weight handlers, the
        /// cart code and the order code all read its ID and its Weight, Weight2 and Weight3.
        /// </summary>
        AndroidTestApp.SharedData.Models.OProductGPList detail;
        /// <summary>
        /// Cart quantity for the main variant, paired with the Qty1 field and with Weight.
        /// </summary>
        public EditText etTypeQuantity;
        /// <summary>
        /// Cart quantity for the second variant, paired with Qty2 and Weight2.
        /// </summary>
        public EditText etType1Quantity;
        /// <summary>
        /// Cart quantity for the third variant, paired with Qty3 and Weight3.
        /// </summary>
        public EditText etType2Quantity;
        /// <summary>
        /// Cart comment; it is saved with the cart item and is the first part of the
        /// ControlIntialValue snapshot.
        /// </summary>
        public EditText etComment;
        /// <summary>
        /// Order-form quantity for the main variant, paired with pQty1; UploadImageAndParams reads
        /// this box's text, not pQty1, when it builds the order.
        /// </summary>
        public EditText etParQuantity;
        /// <summary>
        /// Order-form quantity for the third variant, paired with pQty3 and Weight3.
        /// </summary>
        public EditText etParType3Quantity;
        /// <summary>
        /// Order-form quantity for the second variant, paired with pQty2 and Weight2.
        /// </summary>
        public EditText etParType2Quantity;        
        /// <summary>
        /// Customer code box; an order is refused unless its text matches a loaded party code,
        /// ignoring case.
        /// </summary>
        public InstantAutoComplete actvPartyCode;
        /// <summary>
        /// Sub-party box; its text is sent as SubPartyCode and kept in the local record's Extra3.
        /// </summary>
        public InstantAutoComplete actvSubPartyCode;
        /// <summary>
        /// KT box; its text must exactly match an entry in KTs before an order is sent.
        /// </summary>
        public InstantAutoComplete actvKT;
        /// <summary>
        /// The three adapters are rebuilt on every LoadData from the freshly loaded lists.
        /// </summary>
        AutoAdapter adapterKT;
        AutoAdapter adapterPartyCode;
        AutoAdapter adapterSubPartyCode;
        /// <summary>
        /// Concatenation of the comment and the three cart quantities, taken after loading and
        /// after each cart action; next and previous compare it with the current texts.
        /// </summary>
        public string ControlIntialValue = string.Empty;
        /// <summary>
        /// Cart entry for the current design, or null when the design is not in
        /// Utilities.gCartItem; SetButtons chooses the cart button state from it.
        /// </summary>
        AndroidTestApp.SharedData.Models.CartItem cartItem;
        Button updateCart;
        Button addToCart;
        /// <summary>
        /// Order button; LoadData resets it to an enabled "Order Now", and UploadImageAndParams
        /// disables it while submitting and leaves it disabled as "Done" after success.
        /// </summary>
        Button OrderParchuran;
        /// <summary>
        /// Previous and next buttons; LoadProductDetail disables them at the first and last index
        /// of the list.
        /// </summary>
        Button prev;
        Button next;
        /// <summary>
        /// Design thumbnail; a long press opens rlFullview with the large zoomable copy.
        /// </summary>
        ImageView jewelleryImg;
        ImageView addDetailToFav;
        ImageView reDownload;
        /// <summary>
        /// Reference photo thumbnail; a tap starts the crop flow and a long press opens
        /// rlFullview2.
        /// </summary>
        ImageView ivReferenceImage;
        ImageView designerCall;
        ImageView designerEmail;
        ImageView btnclosepopup;
        ImageView ivReferenceRemove;
        List<String> availableJewelleryList = new List<String>();
        List<int> cdIdList = new List<int>();
        int idFoundAt = -1;
        bool isAlreadyOrdered;
        bool isSameScreen;
        /// <summary>
        /// Set by AddImage and cleared by the remove icon; UploadImageAndParams uploads imageUri
        /// only while this is true.
        /// </summary>
        bool IsImageAdded;
        /// <summary>
        /// URI of the chosen reference photo; its Path is opened as a file when the order is sent.
        /// </summary>
        Android.Net.Uri imageUri;
        LinearLayout nextPrevContainer;
        int ornaCollection = -1;
        /// <summary>
        /// Created on the first ShowLoader call and reused by every later one.
        /// </summary>
        ProgressDialog progress;
        /// <summary>
        /// Spinner over the thumbnail, visible while an image download is running.
        /// </summary>
        ProgressBar progressBar;
        int performNextFor = -1;
        AndroidTestApp.SharedData.Models.OCustomerPartyForm partyForm = new AndroidTestApp.SharedData.Models.OCustomerPartyForm();
        /// <summary>
        /// Party forms for the current user's customer, sorted by PartyCode; partyCodes is filled
        /// from it.
        /// </summary>
        List<AndroidTestApp.SharedData.Models.OCustomerPartyForm> partyFormList = new List<SharedData.Models.OCustomerPartyForm>();
        /// <summary>
        /// Party codes, KT names and sub-party names offered by the autocomplete boxes and used to
        /// validate an order; LoadData rebuilds all three.
        /// </summary>
        List<string> partyCodes = new List<string>();
        List<string> subPartyCodes = new List<string>();
        List<string> KTs = new List<string>();
        RelativeLayout errorView;
        /// <summary>
        /// Overlay holding imageViewLarge for the design image; rlFullview2 does the same for the
        /// reference photo with imageViewLarge2.
        /// </summary>
        RelativeLayout rlFullview;
        RelativeLayout rlFullview2;
        /// <summary>
        /// Pan-and-zoom views, filled from the downloaded design bitmap and from the chosen photo
        /// URI.
        /// </summary>
        SubsamplingScaleImageView imageViewLarge;
        SubsamplingScaleImageView imageViewLarge2;
        int totalQuantity = 0;
        TextView tvDesignCode;
        TextView tvShape;
        TextView tvSettingType;
        TextView tvSpecialRemark;
        TextView tvRemark;
        TextView tvTone;
        TextView tvStone;
        TextView tvSize;
        TextView tvKT;
        TextView tvMetal;
        TextView tvType;
        TextView tvTypeWeight;
        TextView tvGrossWeight;
        TextView tvType1;
        TextView tvType1Weight;
        TextView tvType1GrossWeight;
        TextView tvType2;
        TextView tvType2Weight;
        TextView tvType2GrossWeight;
        TextView tvParDesignType;
        TextView tvParType2Code;
        TextView tvParType3Code;
        TextView tvCatalogueCategory;
        TextView tvBrandCollection;
        TextView tvDesignType;
        TextView tvOrnamentCollection;
        TextView tvSubCategoryCollection;
        TextView tvDesigner;
        TextView designerName;
        TextView tvParWeight;
        TextView tvParFilling;
        TextView tvParSetting;
        TextView tvParOther;
        TextView tvParWeight2;
        TextView tvParWeight3;
        /// <summary>
        /// Last quantities parsed by the cart handlers, one per variant; a value still at 0 lets
        /// the other handlers write "0" into that variant's box. InsertUpdateItem and OnClick
        /// declare locals with the same names, which hide these fields inside those methods.
        /// </summary>
        int Qty1 = 0, Qty2 = 0, Qty3=0;
        /// <summary>
        /// Same role for the order form's three quantities, used only by the Par handlers.
        /// </summary>
        int pQty1 = 0, pQty2 = 0, pQty3 = 0;

        /// <summary>
        /// Only the toolbar title is set here; the views are looked up in OnViewCreated, since they
        /// do not exist until OnCreateView has run.
        /// </summary>
        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Bundle args = Arguments;
            setToolbarTitle(baseActivity.GetString(Resource.String.jewellery_detail));
        }

        /// <summary>
        /// attachToRoot is false because the fragment manager adds the returned view to the
        /// container itself.
        /// </summary>
        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            return layoutInflater.Inflate(Resource.Layout.fragment_jewellery_detail, viewGroup, false);
        }

        public override void OnDestroy()
        {
            // The shared list and index are cleared on destroy, so the next detail screen must be
            // given both again.
            if (Utilities.ProductIDList != null)
                Utilities.ProductIDList.Clear();
            Utilities.SelectedProductIndex = -1;
            base.OnDestroy();
        }
        /// <summary>
        /// A single dialog is reused; it is not cancelable, so only HideLoader closes it.
        /// </summary>
        void ShowLoader()
        {
            // The first call builds and shows the dialog; later calls reuse the same instance and
            // call Show only when it is hidden, so repeated calls never stack dialogs.
            if (progress == null)
            {
                progress = new ProgressDialog(Activity);
                progress.SetMessage(GetString(Resource.String.please_wait));
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.Indeterminate = true;
                progress.SetCancelable(false);
                progress.Show();
            }
            else
            {
                if (!progress.IsShowing)
                    progress.Show();
            }
        }
        /// <summary>
        /// Dismiss keeps the instance, so a later ShowLoader shows it again; before the first
        /// ShowLoader call this does nothing.
        /// </summary>
        void HideLoader()
        {
            if (progress != null)
                progress.Dismiss();
        }
        /// <summary>
        /// Recomputes the main variant's order weight and zero-fills untouched sibling boxes.
        /// Example: typing 2 with a Weight of 3.1 shows 6.2 formatted by doubleFormat, and if the
        /// other two quantities are still 0 their boxes show "0" and their weights 0.
        /// </summary>
        void EtParQuantity_AfterTextChanged(Object sender, AfterTextChangedEventArgs e)
        {
            // Empty text keeps the previous pQty1 and weight, so clearing the field does not reset
            // the other variants.
            if (string.IsNullOrEmpty(etParQuantity.Text))
                return; //no value -> skip
            // TryParse writes pQty1 even on failure, so text that is not a number sets it to 0 and
            // leaves the shown weight unchanged.
            if (int.TryParse(etParQuantity.Text, out pQty1))
            {
                tvParWeight.Text = string.Format(doubleFormat, pQty1 * detail.Weight);

                // Only siblings whose quantity is still 0 are normalised to "0"; a sibling already
                // holding a positive quantity is left as it is.
                if (pQty2 == 0)
                {
                    // The handler is detached before the sibling is set to "0", so that write does
                    // not fire the sibling's own handler, which would reset this field in turn. It
                    // is re-attached straight after.
                    etParType2Quantity.AfterTextChanged -= EtParType2Quantity_AfterTextChanged;
                    etParType2Quantity.Text = "0";
                    tvParWeight2.Text = string.Format(doubleFormat, (double)0);
                    etParType2Quantity.AfterTextChanged += EtParType2Quantity_AfterTextChanged;
                }

                if (pQty3 == 0)
                {
                    etParType3Quantity.AfterTextChanged -= EtParType3Quantity_AfterTextChanged;
                    etParType3Quantity.Text = "0";
                    tvParWeight3.Text = string.Format(doubleFormat, (double)0);
                    etParType3Quantity.AfterTextChanged += EtParType3Quantity_AfterTextChanged;
                }
            }
        }
        /// <summary>
        /// Third variant's order handler, attached to etParType3Quantity in OnResume. Example:
        /// typing 4 with a Weight3 of 1.25 shows 5 in tvParWeight3, and the main and second boxes
        /// are set to "0" only while pQty1 and pQty2 are still 0.
        /// </summary>
        void EtParType3Quantity_AfterTextChanged(Object sender, AfterTextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(etParType3Quantity.Text))
                return; //no value -> skip
            // Same rule as the first variant, but for the third variant's weight, Weight3.
            if (int.TryParse(etParType3Quantity.Text, out pQty3))
            {
                tvParWeight3.Text = string.Format(doubleFormat, pQty3 * detail.Weight3);

                if (pQty1 == 0)
                {
                    etParQuantity.AfterTextChanged -= EtParQuantity_AfterTextChanged;
                    etParQuantity.Text = "0";
                    tvParWeight.Text = string.Format(doubleFormat, (double)0);
                    etParQuantity.AfterTextChanged += EtParQuantity_AfterTextChanged;
                }

                if (pQty2 == 0)
                {
                    etParType2Quantity.AfterTextChanged -= EtParType2Quantity_AfterTextChanged;
                    etParType2Quantity.Text = "0";
                    tvParWeight2.Text = string.Format(doubleFormat, (double)0);
                    etParType2Quantity.AfterTextChanged += EtParType2Quantity_AfterTextChanged;
                }
            }
        }
        /// <summary>
        /// Second variant's order handler. Because each sibling write happens with that sibling's
        /// handler detached, typing here changes pQty2 alone and leaves the stored quantities of
        /// the other two variants as they were.
        /// </summary>
        void EtParType2Quantity_AfterTextChanged(Object sender, AfterTextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(etParType2Quantity.Text))
                return; //no value -> skip
            // Same rule as the first variant, but for the second variant's weight, Weight2.
            if (int.TryParse(etParType2Quantity.Text, out pQty2))
            {
                tvParWeight2.Text = string.Format(doubleFormat, pQty2 * detail.Weight2);

                if (pQty1 == 0)
                {
                    etParQuantity.AfterTextChanged -= EtParQuantity_AfterTextChanged;
                    etParQuantity.Text = "0";
                    tvParWeight.Text = string.Format(doubleFormat, (double)0);
                    etParQuantity.AfterTextChanged += EtParQuantity_AfterTextChanged;
                }

                if (pQty3 == 0)
                {
                    etParType3Quantity.AfterTextChanged -= EtParType3Quantity_AfterTextChanged;
                    etParType3Quantity.Text = "0";
                    tvParWeight3.Text = string.Format(doubleFormat, (double)0);
                    etParType3Quantity.AfterTextChanged += EtParType3Quantity_AfterTextChanged;
                }
            }
        }

        /// <summary>
        /// Also runs when LoadData writes etTypeQuantity during next or previous, since the handler
        /// is attached by then; that write records the cart value in Qty1, and LoadData then
        /// overwrites tvGrossWeight in its own format.
        /// </summary>
        void EtTypeQuantity_AfterTextChanged(Object sender, AfterTextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(etTypeQuantity.Text))
                return; //no value -> skip
            // Cart-side twin of the order-side handlers; Qty1 to Qty3 hold the last value parsed
            // for each field. Example: 3 pieces at 2.5 shows 7.5 in doubleFormat.
            if (int.TryParse(etTypeQuantity.Text, out Qty1))
            {
                tvGrossWeight.Text = string.Format(doubleFormat, Qty1 * detail.Weight);

                if (Qty2 == 0)
                {
                    etType1Quantity.AfterTextChanged -= EtType1Quantity_AfterTextChanged;
                    etType1Quantity.Text = "0";
                    tvType1GrossWeight.Text = string.Format(doubleFormat, (double)0);
                    etType1Quantity.AfterTextChanged += EtType1Quantity_AfterTextChanged;
                }

                if (Qty3 == 0)
                {
                    etType2Quantity.AfterTextChanged -= EtType2Quantity_AfterTextChanged;
                    etType2Quantity.Text = "0";
                    tvType2GrossWeight.Text = string.Format(doubleFormat, (double)0);
                    etType2Quantity.AfterTextChanged += EtType2Quantity_AfterTextChanged;
                }
            }
        }

        /// <summary>
        /// Second variant in the cart. When LoadData writes the cart's Qty2 here during navigation,
        /// this handler runs too and records that value in Qty2.
        /// </summary>
        void EtType1Quantity_AfterTextChanged(Object sender, AfterTextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(etType1Quantity.Text))
                return; //no value -> skip
            // Cart second variant; its gross weight uses Weight2.
            if (int.TryParse(etType1Quantity.Text, out Qty2))
            {
                tvType1GrossWeight.Text = string.Format(doubleFormat, Qty2 * detail.Weight2);

                if (Qty1 == 0)
                {
                    etTypeQuantity.AfterTextChanged -= EtTypeQuantity_AfterTextChanged;
                    etTypeQuantity.Text = "0";
                    tvGrossWeight.Text = string.Format(doubleFormat, (double)0);
                    etTypeQuantity.AfterTextChanged += EtTypeQuantity_AfterTextChanged;
                }

                if (Qty3 == 0)
                {
                    etType2Quantity.AfterTextChanged -= EtType2Quantity_AfterTextChanged;
                    etType2Quantity.Text = "0";
                    tvType2GrossWeight.Text = string.Format(doubleFormat, (double)0);
                    etType2Quantity.AfterTextChanged += EtType2Quantity_AfterTextChanged;
                }
            }
        }

        /// <summary>
        /// Third variant in the cart. Example: typing 1 with a Weight3 of 4.5 shows 4.5, and if
        /// Qty1 is still 0 the main box becomes "0" as well.
        /// </summary>
        void EtType2Quantity_AfterTextChanged(Object sender, AfterTextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(etType2Quantity.Text))
                return; //no value -> skip
            // Cart third variant; its gross weight uses Weight3.
            if (int.TryParse(etType2Quantity.Text, out Qty3))
            {
                tvType2GrossWeight.Text = string.Format(doubleFormat, Qty3 * detail.Weight3);

                if (Qty1 == 0)
                {
                    etTypeQuantity.AfterTextChanged -= EtTypeQuantity_AfterTextChanged;
                    etTypeQuantity.Text = "0";
                    tvGrossWeight.Text = string.Format(doubleFormat, (double)0);
                    etTypeQuantity.AfterTextChanged += EtTypeQuantity_AfterTextChanged;
                }

                if (Qty2 == 0)
                {
                    etType1Quantity.AfterTextChanged -= EtType1Quantity_AfterTextChanged;
                    etType1Quantity.Text = "0";
                    tvType1GrossWeight.Text = string.Format(doubleFormat, (double)0);
                    etType1Quantity.AfterTextChanged += EtType1Quantity_AfterTextChanged;
                }
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // HasOnClickListeners serves as the "handlers already attached" marker, and the empty
            // Click handler is what sets it. Without it, each resume would attach the quantity
            // handlers again and every edit would run them once per resume.
            if(!etParQuantity.HasOnClickListeners)
            {
                etParQuantity.Click += (a,b) => { };
                etParQuantity.AfterTextChanged += EtParQuantity_AfterTextChanged;
                etParType2Quantity.AfterTextChanged += EtParType2Quantity_AfterTextChanged;
                etParType3Quantity.AfterTextChanged += EtParType3Quantity_AfterTextChanged;
                etTypeQuantity.AfterTextChanged += EtTypeQuantity_AfterTextChanged;
                etType1Quantity.AfterTextChanged += EtType1Quantity_AfterTextChanged;
                etType2Quantity.AfterTextChanged += EtType2Quantity_AfterTextChanged;
            }
            etParQuantity.AfterTextChanged += (object sender, AfterTextChangedEventArgs args) =>
            {
            };

            etParType2Quantity.AfterTextChanged += (object sender, AfterTextChangedEventArgs args) =>
            {
            };

            etParType3Quantity.AfterTextChanged += (object sender, AfterTextChangedEventArgs args) =>
            {
            };
            // Records this screen as current before the options menu is rebuilt.
            BaseFragmentActivity.fragmentName = nameof(JewelleryDetailFragment);
            Activity.InvalidateOptionsMenu();
        }                     

        /// <summary>
        /// Binds every view and listener before the first LoadProductDetail call, because LoadData
        /// writes into all of these fields.
        /// </summary>
        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            try
            {                
                tvDesignCode = (TextView)view.FindViewById(Resource.Id.tvDesignCode);
                tvTone = (TextView)view.FindViewById(Resource.Id.tvTone);
                tvRemark = (TextView)view.FindViewById(Resource.Id.tvRemark);
                tvSpecialRemark = (TextView)view.FindViewById(Resource.Id.tvSpecialRemark);
                tvStone = (TextView)view.FindViewById(Resource.Id.tvStone);
                tvSize = (TextView)view.FindViewById(Resource.Id.tvSize);
                tvKT = (TextView)view.FindViewById(Resource.Id.tvKT);
                tvMetal = (TextView)view.FindViewById(Resource.Id.tvMetal);
                tvType = (TextView)view.FindViewById(Resource.Id.tvType);
                tvTypeWeight = (TextView)view.FindViewById(Resource.Id.tvTypeWeight);
                tvGrossWeight = (TextView)view.FindViewById(Resource.Id.tvGrossWeight);
                tvType1 = (TextView)view.FindViewById(Resource.Id.tvType1);
                tvType1Weight = (TextView)view.FindViewById(Resource.Id.tvType1Weight);
                tvType1GrossWeight = (TextView)view.FindViewById(Resource.Id.tvType1GrossWeight);
                tvType2 = (TextView)view.FindViewById(Resource.Id.tvType2);
                tvType2Weight = (TextView)view.FindViewById(Resource.Id.tvType2Weight);
                tvType2GrossWeight = (TextView)view.FindViewById(Resource.Id.tvType2GrossWeight);
                tvCatalogueCategory = (TextView)view.FindViewById(Resource.Id.tvCatalogueCategory);
                tvBrandCollection = (TextView)view.FindViewById(Resource.Id.tvBrandCollection);
                tvDesignType = (TextView)view.FindViewById(Resource.Id.tvDesignType);
                tvOrnamentCollection = (TextView)view.FindViewById(Resource.Id.tvOrnamentCollection);
                tvSubCategoryCollection = (TextView)view.FindViewById(Resource.Id.tvSubCategoryCollection);
                tvShape = (TextView)view.FindViewById(Resource.Id.tvShape);
                tvSettingType = (TextView)view.FindViewById(Resource.Id.tvSettingType);
                tvDesigner = (TextView)view.FindViewById(Resource.Id.tvDesigner);
                designerName = (TextView)view.FindViewById(Resource.Id.designerName);
                etTypeQuantity = (EditText)view.FindViewById(Resource.Id.etTypeQuantity);
                etType1Quantity = (EditText)view.FindViewById(Resource.Id.etType1Quantity);
                etType2Quantity = (EditText)view.FindViewById(Resource.Id.etType2Quantity);
                etComment = (EditText)view.FindViewById(Resource.Id.etComment);
                addToCart = (Button)view.FindViewById(Resource.Id.btnAddToCart);
                updateCart = (Button)view.FindViewById(Resource.Id.btnUpdateCart);
                OrderParchuran = (Button)view.FindViewById(Resource.Id.btnOrderParchuran);
                prev = (Button)view.FindViewById(Resource.Id.detailPrevBtn);
                next = (Button)view.FindViewById(Resource.Id.detailNextBtn);
                jewelleryImg = (ImageView)view.FindViewById(Resource.Id.jewelleryImg);
                addDetailToFav = (ImageView)view.FindViewById(Resource.Id.addDetailToFav);
                reDownload = (ImageView)view.FindViewById(Resource.Id.reDownload);
                designerCall = (ImageView)view.FindViewById(Resource.Id.designerCall);
                designerEmail = (ImageView)view.FindViewById(Resource.Id.designerEmail);
                btnclosepopup = (ImageView)view.FindViewById(Resource.Id.btnclose_popup);
                // The close button for the zoom overlay starts hidden.
                btnclosepopup.Visibility = ViewStates.Gone;
                csd1Container = (LinearLayout)view.FindViewById(Resource.Id.csd1Container);
                csd2Container = (LinearLayout)view.FindViewById(Resource.Id.csd2Container);
                nextPrevContainer = (LinearLayout)view.FindViewById(Resource.Id.nextPrevContainer);
                errorView = (RelativeLayout)view.FindViewById(Resource.Id.errorView);
                rlFullview = (RelativeLayout)view.FindViewById(Resource.Id.rlFullview);
                rlFullview2 = (RelativeLayout)view.FindViewById(Resource.Id.rlFullview2);
                progressBar = (ProgressBar)view.FindViewById(Resource.Id.progressBar);
                imageViewLarge = (SubsamplingScaleImageView)view.FindViewById(Resource.Id.imageViewLarge);
                imageViewLarge2 = (SubsamplingScaleImageView)view.FindViewById(Resource.Id.imageViewLarge2);
                tvParDesignType = (TextView)view.FindViewById(Resource.Id.tvParDesignType);
                etParQuantity = (EditText)view.FindViewById(Resource.Id.etParQuantity);
                tvParWeight = (TextView)view.FindViewById(Resource.Id.tvParWeight);
                tvParFilling = (TextView)view.FindViewById(Resource.Id.tvParFilling);
                tvParSetting = (TextView)view.FindViewById(Resource.Id.tvParSetting);
                tvParOther = (TextView)view.FindViewById(Resource.Id.tvParOther);
                tvParType2Code = (TextView)view.FindViewById(Resource.Id.tvParType2Code);
                etParType2Quantity = (EditText)view.FindViewById(Resource.Id.etParType2Quantity);
                tvParWeight2 = (TextView)view.FindViewById(Resource.Id.tvParWeight2);
                tvParType3Code = (TextView)view.FindViewById(Resource.Id.tvParType3Code);
                etParType3Quantity = (EditText)view.FindViewById(Resource.Id.etParType3Quantity);
                tvParWeight3 = (TextView)view.FindViewById(Resource.Id.tvParWeight3);
                ivReferenceImage = (ImageView)view.FindViewById(Resource.Id.ivReferenceImage);
                ivReferenceRemove = (ImageView)view.FindViewById(Resource.Id.ivReferenceRemove);

                // These are the custom InstantAutoComplete type, found with the generic
                // FindViewById so no cast is needed.
                actvPartyCode = view.FindViewById<InstantAutoComplete>(Resource.Id.actvPartyCode);
                actvSubPartyCode = view.FindViewById<InstantAutoComplete>(Resource.Id.actvSubPartyCode);
                actvKT = view.FindViewById<InstantAutoComplete>(Resource.Id.actvKT);
                // Item clicks on the party-code and KT suggestion lists go to the nested listener
                // classes at the end of this class.
                actvPartyCode.OnItemClickListener = new PartyCodeSelection(this);
                actvKT.OnItemClickListener = new KTSelection(this);
                errorView.SetOnClickListener(this);

                // Each of these views sends its tap to OnClick, which switches on the view's ID.
                addDetailToFav.SetOnClickListener(this);
                addToCart.SetOnClickListener(this);
                updateCart.SetOnClickListener(this);
                jewelleryImg.SetOnClickListener(this);
                next.SetOnClickListener(this);
                prev.SetOnClickListener(this);
                reDownload.SetOnClickListener(this);
                OrderParchuran.SetOnClickListener(this);
                designerCall.SetOnClickListener(this);
                designerEmail.SetOnClickListener(this);
                btnclosepopup.SetOnClickListener(this);
                tvParSetting.SetOnClickListener(this);
                tvParFilling.SetOnClickListener(this);
                tvParOther.SetOnClickListener(this);
                ivReferenceImage.SetOnClickListener(this);
                ivReferenceRemove.SetOnClickListener(this);
                // doubleFormat must be set before any quantity handler runs, because they all
                // format with it.
                doubleFormat = GetString(Resource.String.double_format);
                // ProductIDList and SelectedProductIndex must already hold a valid entry when the
                // view is created. Otherwise the exception is logged and the screen stays unbound.
                LoadProductDetail(Utilities.ProductIDList[Utilities.SelectedProductIndex]);
                actvKT.setShowAlways(true);
            }
            catch (Exception e)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
            }
        }

        /// <summary>
        /// Fetches the design with the given ID, binds it or shows errorView, then sets prev and
        /// next from the shared index; called from OnViewCreated, and by next and previous after
        /// they have moved the index.
        /// </summary>
        void LoadProductDetail(int ProductID)
        {
            try
            {

                // Next and previous are only offered when the list has more than one design.
                if (Utilities.ProductIDList.Count > 1)
                    nextPrevContainer.Visibility = ViewStates.Visible;
                else
                    nextPrevContainer.Visibility = ViewStates.Gone;

                // A null result takes the else branch, which shows errorView instead of binding.
                detail = MainApplication.dataService.GetOProductGP(ProductID);
                if (detail != null)
                {
                    // The in-memory cart, keyed by product ID, decides the starting quantities,
                    // the comment and which cart buttons show.
                    if (Utilities.gCartItem.ContainsKey(detail.ID))
                        cartItem = Utilities.gCartItem[detail.ID];
                    else
                        cartItem = null;
                    errorView.Visibility = ViewStates.Gone;
                    LoadData();
                }
                else
                {
                    HideControls();
                    errorView.Visibility = ViewStates.Visible;
                }

                // Enabling and disabling at both ends is what keeps the ++ and -- in OnClick
                // inside ProductIDList.
                if (Utilities.SelectedProductIndex == 0)
                    prev.Enabled = false;
                else
                    prev.Enabled = true;
                if (Utilities.SelectedProductIndex == (Utilities.ProductIDList.Count - 1))
                    next.Enabled = false;
                else
                    next.Enabled = true;
            }
            catch (Exception e)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
            }

        }
        void SpinnerPartyCode_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {

        }
        void spinnerKT_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {

        }

        /// <summary>
        /// type 1 edits Filling, 2 edits Setting, 3 edits Other. A label still showing its
        /// placeholder word (any case) is treated as empty.
        /// </summary>
        public void ShopPopup(int type)
        {
            LayoutInflater layoutInflater = LayoutInflater.From(Context);
            View promptView = layoutInflater.Inflate(Resource.Layout.popup_detail_fragment, null);
            // Builds the prompt from popup_detail_fragment with a light, minimum-width dialog
            // theme.
            AlertDialog.Builder alertbuilder = new AlertDialog.Builder(Context, Resource.Style.Theme_AppCompat_Light_Dialog_MinWidth);
            alertbuilder.SetView(promptView);
            TextView tv_popup = (TextView)promptView.FindViewById(Resource.Id.tvDFPopup);
            EditText userInput = (EditText)promptView.FindViewById(Resource.Id.editTextDFPopup);

            if (type == 1)
            {
                tv_popup.Text = "Enter Filling:";
                userInput.Hint = "Filling";
                userInput.Text = tvParFilling.Text.ToLower() == "filling" ? "" : tvParFilling.Text;
            }
            else if (type == 2)
            {
                tv_popup.Text = "Enter Setting:";
                userInput.Hint = "Setting";
                userInput.Text = tvParSetting.Text.ToLower() == "setting" ? "" : tvParSetting.Text;
            }
            // Type values other than 1, 2 and 3 leave the prompt text and input at the layout
            // defaults, and OK then changes no label.
            if (type == 3)
            {
                tv_popup.Text = "Enter Other:";
                userInput.Hint = "Other";
                userInput.Text = tvParOther.Text.ToLower() == "other" ? "" : tvParOther.Text;
            }
            // OK copies the input as typed; an empty entry leaves the label blank, which the order
            // sends as an empty string, just as it does for the placeholder word.
            alertbuilder.SetCancelable(true)
        .SetPositiveButton("OK", (s, e) =>
        {
            if (type == 1)
            {
                tvParFilling.Text = userInput.Text;
            }
            else if (type == 2)
            {
                tvParSetting.Text = userInput.Text;
            }
            if (type == 3)
            {
                tvParOther.Text = userInput.Text;
            }
        })
        .SetNegativeButton("Cancel", (s, e) => { });
            AlertDialog alert = alertbuilder.Create();
            alert.Show();

            // Only Width and Height are used: the dialog spans the full width and wraps its
            // content height.
            WindowManagerLayoutParams wlp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Format.Translucent);
            wlp.Gravity = GravityFlags.CenterVertical;
            alert.Window.SetLayout(wlp.Width, wlp.Height);
        }

        /// <summary>
        /// imageUri.Path is later opened as a file for upload, and IsImageAdded decides whether the
        /// upload happens. A failure to set the zoom view is swallowed.
        /// </summary>
        public void AddImage(Android.Net.Uri uri)
        {
            // The thumbnail and the zoom view both take the same URI, and the remove icon appears
            // so the photo can be cleared again.
            ivReferenceImage.SetImageURI(uri);
            try
            {
                imageViewLarge2.SetImage(ImageSource.InvokeUri(uri));
            }
            catch (Exception e) { }
            ivReferenceRemove.Visibility = ViewStates.Visible;
            IsImageAdded = true;
            imageUri = uri;
        }

        /// <summary>
        /// Fills every view from detail and cartItem, rebuilds the three autocomplete lists, resets
        /// the order form and finally takes the ControlIntialValue snapshot. If anything throws,
        /// the exception is logged and the snapshot keeps its earlier value.
        /// </summary>
        void LoadData()
        {
            // Closes any loader still showing from an earlier order before the next design is
            // shown.
            HideLoader();
            try
            {
                // A successful order leaves this button disabled and showing "Done"; each design
                // load resets it.
                OrderParchuran.Enabled = true;
                OrderParchuran.Text = "Order Now";
                // Stays null for a null or empty ImageName, which takes the branch that hides the
                // thumbnail.
                string imageName = null;
                if (!string.IsNullOrEmpty(detail.ImageName))
                {
                    imageName = this.detail.ImageName;
                }
                if (imageName != null)
                {
                    jewelleryImg.Visibility = ViewStates.Visible;
                    // GPImageUrl is a format string that receives the image name at {0}.
                    imageName = string.Format(GlobalVariable.GPImageUrl, imageName);
                    // The app icon stands in while loading, for an empty URI and on failure;
                    // results are cached in memory and on disk, and EXIF orientation is applied.
                    DisplayImageOptions ImgOptions = new DisplayImageOptions.Builder()
                        .ShowImageOnLoading(Resource.Drawable.icon)
                        .ShowImageForEmptyUri(Resource.Drawable.icon)
                        .ShowImageOnFail(Resource.Drawable.icon)
                        .CacheInMemory(true)
                        .CacheOnDisk(true)
                        .ConsiderExifParams(true)
                        .Build();
                    // The callback with a bitmap handles success and the one with failReason
                    // handles failure; of the two others, the first shows the progress bar and the
                    // last drops the disk entry and hides the bar.
                    MainApplication.imageLoader.DisplayImage(imageName, jewelleryImg, new ImageLoadingListener(
                        (imageURL, view1, bitmap) =>
                        {
                            try
                            {
                                // A failure to set the zoom view is swallowed so the thumbnail and
                                // progress state still update.
                                imageViewLarge.SetImage(ImageSource.CachedBitmap(bitmap));
                            }
                            catch (Exception e) { }
                            // After a successful load the disk entry is removed, so each later
                            // display fetches again, and any earlier failed-image record is
                            // cleared.
                            MainApplication.imageLoader.DiskCache.Remove(imageURL);
                            progressBar.Visibility = ViewStates.Gone;
                            MainApplication.dataService.RemoveFailedImages(imageURL);
                        },
                        (imageURL, view1) =>
                        {
                            progressBar.Visibility = ViewStates.Visible;
                        },
                        (imageURL, view1, failReason) =>
                        {
                            progressBar.Visibility = ViewStates.Gone;
                            // Only FileNotFoundException is recorded as a failed image; other
                            // failures such as network errors are not recorded.
                            if (failReason.Cause is Java.IO.FileNotFoundException)
                            {
                                MainApplication.dataService.SaveFailedImages(new FailedImages
                                {
                                    ImageName = imageURL
                                });
                            }
                        },
                        (imageURL, view1) =>
                        {
                            MainApplication.imageLoader.DiskCache.Remove(imageURL);
                            progressBar.Visibility = ViewStates.Gone;
                        }
                        ));
                }
                else
                {
                    // With no image name the thumbnail is hidden; a later design with an image
                    // shows it again.
                    jewelleryImg.Visibility = ViewStates.Gone;
                }
                // Each LoadData attaches another long-click handler. They all set the same state,
                // so running them more than once has the same effect.
                jewelleryImg.LongClick += delegate {
                    rlFullview.Visibility = ViewStates.Visible;
                    Utilities.IsImageZoom = true;
                    
                };
                ivReferenceImage.LongClick += delegate {
                    rlFullview2.Visibility = ViewStates.Visible;
                    Utilities.IsImageZoom = true;
                    
                };
                // design_no is a format string that receives DesignNo.
                tvDesignCode.Text = string.Format(GetString(Resource.String.design_no), detail.DesignNo);
                tvTone.Text = detail.ToneName;
                tvStone.Text = detail.CenterStoneName;
                // A size of "0" hides the field. When InchAaniName is "size" (any case) the size
                // shows alone; otherwise it is prefixed, for example "Inch" and 7 gives "Inch-7".
                if (!string.IsNullOrEmpty(detail.Size) && detail.Size.ToString() != "0")
                {
                    tvSize.Visibility = ViewStates.Visible;
                    if (string.IsNullOrEmpty(detail.InchAaniName))
                        tvSize.Text = detail.Size.ToString();
                    else if (detail.InchAaniName.ToLower().Equals("size"))
                        tvSize.Text = detail.Size.ToString();
                    else
                        tvSize.Text = detail.InchAaniName + "-" + detail.Size.ToString();
                }
                else
                    tvSize.Visibility = ViewStates.Gone;
                // Kt, metal, remarks and the main variant code are shown as stored, without
                // formatting.
                tvKT.Text = detail.Kt.ToString();
                tvMetal.Text = detail.MetalColorName;
                tvRemark.Text = detail.Remark;
                tvSpecialRemark.Text = detail.SpecialRemark;
                tvType.Text = detail.DesignCode;
                // total_weight formats the piece weight; the order form's main weight starts at
                // the same value, matching its starting quantity of 1.
                tvTypeWeight.Text = string.Format(GetString(Resource.String.total_weight), detail.Weight);
                tvParWeight.Text = string.Format(GetString(Resource.String.total_weight), detail.Weight);
                // When this design is already in the cart, the cart's stored Qty1 replaces the
                // default of 1.
                etTypeQuantity.Text = cartItem != null ? cartItem.Qty1.ToString() : "1";
                // Gross weight is Weight times quantity, for example 2.5 x 1 = 2.5. On a first
                // load the text handlers are not attached yet; on next or previous they are, so
                // setting these texts also runs them.
                tvGrossWeight.Text = string.Format(GetString(Resource.String.total_weight), (detail.Weight * int.Parse(etTypeQuantity.Text)));


                //  KT Auto Completion
                KTs.Clear();
                // KT names come from party-name type 2 and sub-party names from type 1, the same
                // type used when saving a new sub-party.
                KTs = MainApplication.dataService.GetParchuranOrderPartyName(2).Select(x => x.PartyName).ToList();
                // KT names are sorted with the default string comparer; party and sub-party codes
                // below are sorted the same way.
                KTs = KTs.OrderBy(x => x).ToList();

                adapterKT = new AutoAdapter(Context, Android.Resource.Layout.SimpleDropDownItem1Line, KTs);
                // A threshold of 1 makes suggestions appear after one typed character; the party
                // boxes get the same setting.
                actvKT.Threshold = 1;
                actvKT.Adapter = adapterKT;



                // FirstOrDefault gives null when no AppUser matches
                // GlobalVariable.commanRequest.UserID, and both code lists then stay empty after
                // the clears below.
                AppUser user = MainApplication.dataService.GetAppUser(GlobalVariable.commanRequest.UserID).FirstOrDefault();
                // These lists are fields reused across navigation, so they are cleared before
                // refilling; without the clears each next or previous would add the same codes
                // again.
                partyCodes.Clear();
                subPartyCodes.Clear();

                if (user != null)
                {
                    // Party Code Auto Completion
                    partyFormList = MainApplication.dataService.GetOCustomerPartyFormCustomerWiseForParchuranOrder(user.CustomerID).OrderBy(x => x.PartyCode).ToList();
                    if (partyFormList != null)
                    {
                        foreach (var item in partyFormList)
                        {
                            partyCodes.Add(item.PartyCode);
                        }
                    }

                    // Sub Party Code Auto Completion
                    List<string> subPartyCodeList = MainApplication.dataService.GetParchuranOrderPartyName(1).Select(x => x.PartyName).ToList();
                    foreach (var item in subPartyCodeList)
                    {
                        subPartyCodes.Add(item);
                    }
                }

                // The filled lists are sorted again as a whole.
                partyCodes = partyCodes.OrderBy(x => x).ToList();
                subPartyCodes = subPartyCodes.OrderBy(x => x).ToList();

                // Adapter Set
                adapterPartyCode = new AutoAdapter(Context, Android.Resource.Layout.SimpleDropDownItem1Line, partyCodes);
                actvPartyCode.Threshold = 1;
                actvPartyCode.Adapter = adapterPartyCode;

                adapterSubPartyCode = new AutoAdapter(Context, Android.Resource.Layout.SimpleDropDownItem1Line, subPartyCodes);
                actvSubPartyCode.Threshold = 1;
                actvSubPartyCode.Adapter = adapterSubPartyCode;

                // Party Form
                tvParDesignType.Text = detail.DesignCode;
                // The order form restarts at 1 for the main variant on every load; with the
                // handlers attached this write also sets pQty1 to 1.
                etParQuantity.Text = "1";
                // The star shows the stored IsFavorite flag.
                if (detail.IsFavorite)
                {
                    addDetailToFav.SetImageResource(Resource.Drawable.full_star);
                }
                else
                {
                    addDetailToFav.SetImageResource(Resource.Drawable.empty_star);
                }
                // Every variant row is hidden and every extra quantity set to 0 first, so a design
                // with fewer variants than the previous one keeps no stale rows; the WDC branches
                // below show only what they need.
                csd2Container.Visibility = ViewStates.Gone;
                csd1Container.Visibility = ViewStates.Gone;
                tvParType2Code.Visibility = ViewStates.Gone;
                etParType2Quantity.Visibility = ViewStates.Gone;
                tvParWeight2.Visibility = ViewStates.Gone;
                tvParType3Code.Visibility = ViewStates.Gone;
                etParType3Quantity.Visibility = ViewStates.Gone;
                tvParWeight3.Visibility = ViewStates.Gone;
                // With the handlers attached, these writes also run them and bring Qty2, Qty3,
                // pQty2 and pQty3 back to 0.
                etType1Quantity.Text = "0";
                etType2Quantity.Text = "0";
                etParType2Quantity.Text = "0";
                etParType3Quantity.Text = "0";
                // WDC is a ';' list of variant codes with its spaces removed first. "A; B" becomes
                // "A;B", so two variants show, with tvType as "<DesignCode> - A". Three parts show
                // three variants; any other count shows only the main row.
                if (!string.IsNullOrEmpty(detail.WDC))
                {
                    // This writes the space-stripped WDC back into detail, and detail is the
                    // object later passed to UpdateIsFavoriteOProductGPList.
                    detail.WDC = detail.WDC.Replace(" ", "");
                    // Example: "A;B;C" labels the cart rows "<DesignCode> - A", "<DesignCode> - B"
                    // and "<DesignCode> - C" and fills the second and third rows from the cart's
                    // Qty2 and Qty3, or 0 when the design is not in the cart.
                    if (detail.WDC.Split(';').Length == 3)
                    {
                        //multi jewellery
                        tvType.Text = detail.DesignCode + " - " + detail.WDC.Split(';')[0];
                        tvType1.Text = detail.DesignCode + " - " + detail.WDC.Split(';')[1];
                        tvType2.Text = detail.DesignCode + " - " + detail.WDC.Split(';')[2];
                        etType1Quantity.Text = (cartItem != null ? cartItem.Qty2 : 0).ToString();
                        etType2Quantity.Text = (cartItem != null ? cartItem.Qty3 : 0).ToString();
                        tvType1Weight.Text = string.Format(GetString(Resource.String.total_weight), detail.Weight2);
                        tvType2Weight.Text = string.Format(GetString(Resource.String.total_weight), detail.Weight3);
                        // int.Parse cannot fail here, because these texts were just set from
                        // integers.
                        tvType1GrossWeight.Text = string.Format(GetString(Resource.String.total_weight), (detail.Weight2 * int.Parse(etType1Quantity.Text)));
                        tvType2GrossWeight.Text = string.Format(GetString(Resource.String.total_weight), (detail.Weight3 * int.Parse(etType2Quantity.Text)));
                        csd1Container.Visibility = ViewStates.Visible; ;
                        csd2Container.Visibility = ViewStates.Visible; ;

                        // The order form shows the variant codes alone, without the DesignCode
                        // prefix used by the cart rows.
                        tvParDesignType.Text = detail.WDC.Split(';')[0];
                        tvParType2Code.Text = detail.WDC.Split(';')[1];
                        tvParType3Code.Text = detail.WDC.Split(';')[2];
                        tvParWeight2.Text = string.Format(GetString(Resource.String.total_weight), detail.Weight2);
                        tvParWeight3.Text = string.Format(GetString(Resource.String.total_weight), detail.Weight3);
                        // The order form always starts at 0 for the extra variants and 1 for the
                        // main one, whatever is in the cart.
                        etParType2Quantity.Text = "0";
                        etParType3Quantity.Text = "0";

                        tvParType2Code.Visibility = ViewStates.Visible;
                        etParType2Quantity.Visibility = ViewStates.Visible;
                        tvParWeight2.Visibility = ViewStates.Visible;
                        tvParType3Code.Visibility = ViewStates.Visible;
                        etParType3Quantity.Visibility = ViewStates.Visible;
                        tvParWeight3.Visibility = ViewStates.Visible;
                    }
                    else if (detail.WDC.Split(';').Length == 2)
                    {
                        //multi jewellery
                        tvType.Text = detail.DesignCode + " - " + detail.WDC.Split(';')[0];
                        // With two parts only the second variant's cart row and order column are
                        // shown; the third keeps the hidden, zeroed state set above.
                        tvType1.Text = detail.DesignCode + " - " + detail.WDC.Split(';')[1];
                        etType1Quantity.Text = (cartItem != null ? cartItem.Qty2 : 0).ToString();
                        tvType1Weight.Text = string.Format(GetString(Resource.String.total_weight), detail.Weight2);
                        tvType1GrossWeight.Text = string.Format(GetString(Resource.String.total_weight), (detail.Weight2 * int.Parse(etType1Quantity.Text)));
                        csd1Container.Visibility = ViewStates.Visible; ;

                        tvParDesignType.Text = detail.WDC.Split(';')[0];
                        tvParType2Code.Text = detail.WDC.Split(';')[1];
                        tvParWeight2.Text = string.Format(GetString(Resource.String.total_weight), detail.Weight2);
                        etParType2Quantity.Text = "0";
                        tvParType2Code.Visibility = ViewStates.Visible;
                        etParType2Quantity.Visibility = ViewStates.Visible;
                        tvParWeight2.Visibility = ViewStates.Visible;
                    }
                }

                // The cart's comment is restored, or the box is cleared for a design that is not
                // in the cart.
                etComment.Text = cartItem != null ? cartItem.Comment : "";
                // Catalogue, brand, category, collection, shape, setting and designer labels are
                // copied straight from detail.
                tvCatalogueCategory.Text = detail.CCTN;
                tvBrandCollection.Text = detail.BrandName;
                tvDesignType.Text = detail.OrnamentCategoryName;
                tvOrnamentCollection.Text = detail.OCTN;
                tvSubCategoryCollection.Text = detail.OCLSName;
                tvShape.Text = detail.ShapeName;
                tvSettingType.Text = detail.SettingTypeName;
                tvDesigner.Text = detail.DesignerName;
                designerName.Text = detail.DesignerName;
                // Called once cartItem is known for this design, so the cart buttons match it.
                SetButtons();
                // Snapshot of comment plus the three cart quantities, compared with the same
                // concatenation before next or previous to detect unsaved edits. Every cart action
                // resets it.
                ControlIntialValue = etComment.Text + etTypeQuantity.Text + etType1Quantity.Text + etType2Quantity.Text;
            }
            catch (Exception e)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
            }
        }

        /// <summary>
        /// The Add button's label and the Update button's visibility follow whether cartItem is
        /// set.
        /// </summary>
        void SetButtons()
        {
            if (cartItem != null)
            {
                updateCart.Visibility = ViewStates.Visible;
                addToCart.Text = GetString(Resource.String.add_to_cart_again);
            }
            else
            {
                updateCart.Visibility = ViewStates.Gone;
                addToCart.Text = GetString(Resource.String.add_to_cart);
            }
        }

        void HideControls()
        {

        }

        /// <summary>
        /// Hides both zoom overlays and clears the shared zoom flag.
        /// </summary>
        public void HideFullScreen()
        {
            rlFullview.Visibility = ViewStates.Gone;
            Utilities.IsImageZoom = false;
            rlFullview2.Visibility = ViewStates.Gone;
            Utilities.IsImageZoom = false;
        }

        /// <summary>
        /// Saves the screen's cart quantities and comment for detail, mirrors the item into
        /// gCartItem and refreshes other screens; the Yes button of the unsaved-data prompt calls
        /// it before moving.
        /// </summary>
        public void InsertUpdateItem()
        {
            try
            {
                // An empty first quantity counts as 1 and empty others as 0. Text that is not a
                // number makes int.Parse throw, which is logged, and nothing is saved.
                int Qty1 = string.IsNullOrEmpty(etTypeQuantity.Text) ? 1 : int.Parse(etTypeQuantity.Text),
                    Qty2 = string.IsNullOrEmpty(etType1Quantity.Text) ? 0 : int.Parse(etType1Quantity.Text),
                    Qty3 = 0;
                Qty3 = string.IsNullOrEmpty(etType2Quantity.Text) ? 0 : int.Parse(etType2Quantity.Text);
                // A design not yet in the in-memory cart gets a new item. Otherwise the stored row
                // is reloaded so its CartItemID is kept and the save updates it.
                if (Utilities.gCartItem != null && !Utilities.gCartItem.ContainsKey(detail.ID))
                {

                    // CartID and SrNo are fixed at 1 and ProductType at 3; the three weights are
                    // copied from detail along with the quantities.
                    cartItem = new SharedData.Models.CartItem
                    {
                        CartID = 1, //i dont have cartId. explicity setting this 1
                        Comment = etComment.Text,
                        FSID = detail.ID,
                        ProductType = 3, //3 = gp
                        Qty1 = Qty1,
                        Qty2 = Qty2,
                        Qty3 = Qty3,
                        SrNo = 1, //for gp its 1.
                        Weight = detail.Weight,
                        Weight2 = detail.Weight2,
                        Weight3 = detail.Weight3
                    };
                }
                else
                {
                    // Also reached when gCartItem is null; the stored row is looked up by product
                    // ID and the first match is taken.
                    var cart = MainApplication.dataService.GetCartItemFromPID(detail.ID).FirstOrDefault();
                    if (cart != null)
                    {
                        cartItem = cart;
                        cartItem.Comment = etComment.Text;
                        cartItem.Qty1 = Qty1;
                        cartItem.Qty2 = Qty2;
                        cartItem.Qty3 = Qty3;
                    }
                    else
                    {
                        // The design is in memory but not in the store, so a new item is built
                        // just as in the first branch.
                        cartItem = new SharedData.Models.CartItem
                        {
                            CartID = 1, //i dont have cartId. explicity setting this 1
                            Comment = etComment.Text,
                            FSID = detail.ID,
                            ProductType = 3, //3 = gp
                            Qty1 = Qty1,
                            Qty2 = Qty2,
                            Qty3 = Qty3,
                            SrNo = 1, //for gp its 1.
                            Weight = detail.Weight,
                            Weight2 = detail.Weight2,
                            Weight3 = detail.Weight3
                        };
                    }
                }
                // Persist first, then mirror into gCartItem under FSID, then refresh the
                // catalogue, home screen and menu badges so they show the new cart.
                MainApplication.dataService.SaveCartItemList(cartItem);
                // Keyed by FSID, which is detail.ID for every item built in this method.
                if (!Utilities.gCartItem.ContainsKey(cartItem.FSID))
                    Utilities.gCartItem.Add(cartItem.FSID, cartItem);
                else
                    Utilities.gCartItem[cartItem.FSID] = cartItem;

                if (Utilities.catalogFragment != null)
                    Utilities.catalogFragment.UpdateDataset();
                if (Utilities.homeFragment != null)
                    Utilities.homeFragment.UpdateDataset();
                if (Utilities.baseFragmentActivity != null)
                    Utilities.baseFragmentActivity.SetMenuItem();
                if (Utilities.mainActivity != null)
                    Utilities.mainActivity.SetMenuItem();
            }
            catch (Exception e)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
            }

        }

        /// <summary>
        /// Handles taps from every view registered in OnViewCreated; the whole switch sits in one
        /// try, so a quantity that is not a number is logged rather than thrown.
        /// </summary>
        public void OnClick(View v)
        {
            try
            {
                // Locals that hide the Qty fields; the update and add cases fill them from the
                // text boxes.
                int Qty1 = 0, Qty2 = 0, Qty3 = 0;
                switch (v.Id)
                {
                    case Resource.Id.errorView:
                        break;
                    case Resource.Id.jewelleryImg:
                        break;
                    case Resource.Id.tvParWeight:
                        break;
                    // Example: a snapshot of "note" + "1" + "0" + "0" is "note100"; changing the
                    // main quantity to 2 makes the current text "note200", so the prompt appears.
                    case Resource.Id.detailPrevBtn:
                        // Yes saves the cart and then moves; No closes the dialog and stays on
                        // this design.
                        if (ControlIntialValue != etComment.Text + etTypeQuantity.Text + etType1Quantity.Text + etType2Quantity.Text)
                        {
                            AlertDialog.Builder alertbuilder = new AlertDialog.Builder(Context, Resource.Style.Theme_AppCompat_Light_Dialog_Alert);
                            alertbuilder.SetTitle("Unsaved Data");
                            alertbuilder.SetMessage("You have some unsaved data, do you want to save?");
                            alertbuilder.SetPositiveButton("Yes", (s, e) =>
                            {
                                InsertUpdateItem();
                                // The pre-decrement changes the shared index before the load. The
                                // Prev button is disabled at index 0, which keeps the index in
                                // range.
                                LoadProductDetail(Utilities.ProductIDList[--Utilities.SelectedProductIndex]);
                            });
                            alertbuilder.SetNegativeButton("No", (s, e) =>
                            {

                            });
                            AlertDialog alert = alertbuilder.Create();
                            alert.Show();
                            // Same full-width, content-height sizing as the ShopPopup dialog.
                            WindowManagerLayoutParams wlp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Format.Translucent);
                            wlp.Gravity = GravityFlags.CenterVertical;
                            alert.Window.SetLayout(wlp.Width, wlp.Height);
                        }
                        else
                            LoadProductDetail(Utilities.ProductIDList[--Utilities.SelectedProductIndex]);
                        break;
                    case Resource.Id.detailNextBtn:
                        // Mirror of the previous case, with the index moving forward instead.
                        if (ControlIntialValue != etComment.Text + etTypeQuantity.Text + etType1Quantity.Text + etType2Quantity.Text)
                        {
                            AlertDialog.Builder alertbuilder = new AlertDialog.Builder(Context, Resource.Style.Theme_AppCompat_Light_Dialog_Alert);
                            alertbuilder.SetTitle("Unsaved Data");
                            alertbuilder.SetMessage("You have some unsaved data, do you want to save?");
                            alertbuilder.SetPositiveButton("Yes", (s, e) =>
                            {
                                InsertUpdateItem();
                                // The pre-increment changes the shared index; Next is disabled at
                                // the last index.
                                LoadProductDetail(Utilities.ProductIDList[++Utilities.SelectedProductIndex]);
                            });
                            alertbuilder.SetNegativeButton("No", (s, e) =>
                            {

                            });
                            AlertDialog alert = alertbuilder.Create();
                            alert.Show();
                            WindowManagerLayoutParams wlp = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Format.Translucent);
                            wlp.Gravity = GravityFlags.CenterVertical;
                            alert.Window.SetLayout(wlp.Width, wlp.Height);
                        }
                        else
                            LoadProductDetail(Utilities.ProductIDList[++Utilities.SelectedProductIndex]);
                        break;
                    // Hides only the design overlay; HideFullScreen is what hides both overlays
                    // and clears Utilities.IsImageZoom.
                    case Resource.Id.btnclose_popup:
                        rlFullview.Visibility = ViewStates.Gone;
                        break;
                    // Writes the current cart quantities and comment over whatever is stored for
                    // this design.
                    case Resource.Id.btnUpdateCart:
                        // Same parsing defaults as InsertUpdateItem.
                        Qty1 = string.IsNullOrEmpty(etTypeQuantity.Text) ? 1 : int.Parse(etTypeQuantity.Text);
                        Qty2 = string.IsNullOrEmpty(etType1Quantity.Text) ? 0 : int.Parse(etType1Quantity.Text);
                        Qty3 = string.IsNullOrEmpty(etType2Quantity.Text) ? 0 : int.Parse(etType2Quantity.Text);

                        cartItem = new SharedData.Models.CartItem
                        {
                            CartID = 1, //i dont have cartId. explicity setting this 1
                            Comment = etComment.Text,
                            FSID = detail.ID,
                            ProductType = 3, //3 = jewellery
                            Qty1 = Qty1,
                            Qty2 = Qty2,
                            Qty3 = Qty3,
                            SrNo = 1, //for jewellery its 1 only
                            Weight = detail.Weight,
                            Weight2 = detail.Weight2,
                            Weight3 = detail.Weight3
                        };
                        // If a stored row exists it replaces the fresh object, so the save updates
                        // that row; the screen's quantities and comment are written onto it either
                        // way.
                        var existingCart = MainApplication.dataService.GetCartItemFromPID(detail.ID).FirstOrDefault();
                        if (existingCart != null)
                        {
                            cartItem = existingCart;
                        }
                        cartItem.Comment = etComment.Text;
                        cartItem.Qty1 = Qty1;
                        cartItem.Qty2 = Qty2;
                        cartItem.Qty3 = Qty3;
                        // Persist, mirror into gCartItem and refresh the other screens, in the
                        // same order as InsertUpdateItem.
                        MainApplication.dataService.SaveCartItemList(cartItem);
                        if (!Utilities.gCartItem.ContainsKey(cartItem.FSID))
                            Utilities.gCartItem.Add(cartItem.FSID, cartItem);
                        else
                            Utilities.gCartItem[cartItem.FSID] = cartItem;
                        if (Utilities.catalogFragment != null)
                            Utilities.catalogFragment.UpdateDataset();
                        if (Utilities.homeFragment != null)
                            Utilities.homeFragment.UpdateDataset();

                        if (Utilities.baseFragmentActivity != null)
                            Utilities.baseFragmentActivity.SetMenuItem();
                        if (Utilities.mainActivity != null)
                            Utilities.mainActivity.SetMenuItem();

                        // A fresh snapshot means next and previous will not prompt for what was
                        // just saved.
                        ControlIntialValue = etComment.Text + etTypeQuantity.Text + etType1Quantity.Text + etType2Quantity.Text;
                        break;
                    case Resource.Id.btnAddToCart:
                        // The same button adds when the design is not in the cart, and otherwise
                        // asks to remove it.
                        if (Utilities.gCartItem != null && !Utilities.gCartItem.ContainsKey(detail.ID))
                        {
                            // Empty boxes fall back to 1 for the main variant and 0 for the
                            // others, as in the update case.
                            Qty1 = string.IsNullOrEmpty(etTypeQuantity.Text) ? 1 : int.Parse(etTypeQuantity.Text);
                            Qty2 = string.IsNullOrEmpty(etType1Quantity.Text) ? 0 : int.Parse(etType1Quantity.Text);
                            Qty3 = string.IsNullOrEmpty(etType2Quantity.Text) ? 0 : int.Parse(etType2Quantity.Text);

                            cartItem = new SharedData.Models.CartItem
                            {
                                CartID = 1, //i dont have cartId. explicity setting this 1
                                Comment = etComment.Text,
                                FSID = detail.ID,
                                ProductType = 3, //3 = jewellery
                                Qty1 = Qty1,
                                Qty2 = Qty2,
                                Qty3 = Qty3,
                                SrNo = 1, //for jewellery its 1 only
                                Weight = detail.Weight,
                                Weight2 = detail.Weight2,
                                Weight3 = detail.Weight3
                            };
                            // A stored row found here is saved back as loaded, so its stored
                            // quantities win over the ones on screen.
                            var mycart = MainApplication.dataService.GetCartItemFromPID(detail.ID).FirstOrDefault();
                            if (mycart != null)
                            {
                                cartItem = mycart;
                            }
                            MainApplication.dataService.SaveCartItemList(cartItem);
                            if (!Utilities.gCartItem.ContainsKey(cartItem.FSID))
                                Utilities.gCartItem.Add(cartItem.FSID, cartItem);
                            else
                                Utilities.gCartItem[cartItem.FSID] = cartItem;
                            if (Utilities.catalogFragment != null)
                                Utilities.catalogFragment.UpdateDataset();
                            if (Utilities.homeFragment != null)
                                Utilities.homeFragment.UpdateDataset();

                            if (Utilities.baseFragmentActivity != null)
                                Utilities.baseFragmentActivity.SetMenuItem();
                            if (Utilities.mainActivity != null)
                                Utilities.mainActivity.SetMenuItem();
                            // With cartItem now set, SetButtons shows Update and relabels Add.
                            SetButtons();
                            ControlIntialValue = etComment.Text + etTypeQuantity.Text + etType1Quantity.Text + etType2Quantity.Text;
                        }
                        else
                        {
                            // Uses the default dialog theme, unlike the unsaved-data prompt.
                            AlertDialog.Builder alertbuilder = new AlertDialog.Builder(Context);
                            alertbuilder.SetTitle("Confirm remove");
                            alertbuilder.SetMessage("Are you sure want to remove " + detail.DesignNo + "?");
                            alertbuilder.SetPositiveButton("Remove", (s, e) =>
                            {
                                // The cart entry is read again at confirm time, since the cart can
                                // change while the dialog is open.
                                if (Utilities.gCartItem.ContainsKey(detail.ID))
                                    cartItem = Utilities.gCartItem[detail.ID];
                                else
                                    cartItem = null;
                                if (cartItem != null)
                                {
                                    // The stored row is removed by CartItemID, and the in-memory
                                    // entry by FSID.
                                    MainApplication.dataService.RemoveCartItemList(cartItem.CartItemID);
                                    Utilities.gCartItem.Remove(cartItem.FSID);
                                }
                                // Cleared even when no entry was found, so SetButtons returns to
                                // the add state.
                                cartItem = null;
                                SetButtons();
                                if (Utilities.catalogFragment != null)
                                    Utilities.catalogFragment.UpdateDataset();
                                if (Utilities.homeFragment != null)
                                    Utilities.homeFragment.UpdateDataset();

                                if (Utilities.baseFragmentActivity != null)
                                    Utilities.baseFragmentActivity.SetMenuItem();
                                if (Utilities.mainActivity != null)
                                    Utilities.mainActivity.SetMenuItem();
                                // The quantity boxes keep what was typed; only the snapshot is
                                // reset.
                                ControlIntialValue = etComment.Text + etTypeQuantity.Text + etType1Quantity.Text + etType2Quantity.Text;
                            });
                            alertbuilder.SetNegativeButton("Cancel", (s, e) =>
                            {

                            });
                            alertbuilder.Create().Show();
                        }
                        break;
                    // The flag is flipped on detail and the star updated before the change is
                    // stored.
                    case Resource.Id.addDetailToFav:
                        if (detail.IsFavorite)
                        {
                            detail.IsFavorite = false;
                            addDetailToFav.SetImageResource(Resource.Drawable.empty_star);
                        }
                        else
                        {
                            detail.IsFavorite = true;
                            addDetailToFav.SetImageResource(Resource.Drawable.full_star);
                        }
                        // The preferences flag tells other screens that favourites changed since
                        // they last loaded.
                        MainApplication.dataService.UpdateIsFavoriteOProductGPList(detail);
                        // Commit writes the preference synchronously.
                        var editor = MainApplication.sharedPreferences.Edit();
                        editor.PutBoolean(GlobalVariable.prefIsFavouriteUpdated, true);
                        editor.Commit();
                        break;
                    case Resource.Id.reDownload:
                        // A reload needs a connection; without one only a toast is shown.
                        if (Utilities.IsInternetConnection(Context))
                        {
                            string imageName = string.Format(GlobalVariable.GPImageUrl, detail.ImageName);
                            // Both the "actualImage" disk entry and the memory entry are dropped
                            // so DisplayImage has to fetch the image again.
                            MainApplication.imageLoader.DiskCache.Remove(imageName + "actualImage");
                            MemoryCacheUtils.RemoveFromCache(imageName, MainApplication.imageLoader.MemoryCache);
                            // The placeholder icon and the spinner show while the fresh copy
                            // downloads.
                            jewelleryImg.SetImageResource(Resource.Drawable.icon);
                            progressBar.Visibility = ViewStates.Visible;
                            // Same callbacks as in LoadData, except that here the whole success
                            // callback, including hiding the spinner, is wrapped in one try.
                            MainApplication.imageLoader.DisplayImage(imageName, jewelleryImg, new ImageLoadingListener(
                                (imageURL, view1, bitmap) =>
                                {
                                    try
                                    {
                                        MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                        progressBar.Visibility = ViewStates.Gone;
                                        imageViewLarge.SetImage(ImageSource.CachedBitmap(bitmap));
                                        MainApplication.dataService.RemoveFailedImages(imageURL);
                                    }
                                    catch (Exception e) { }
                                },
                        (imageURL, view1) =>
                        {
                            progressBar.Visibility = ViewStates.Visible;
                        },
                        (imageURL, view1, failReason) =>
                        {
                            progressBar.Visibility = ViewStates.Gone;
                            if (failReason.Cause is Java.IO.FileNotFoundException)
                            {
                                MainApplication.dataService.SaveFailedImages(new FailedImages
                                {
                                    ImageName = imageURL
                                });
                            }
                        },
                        (imageURL, view1) =>
                        {
                            MainApplication.imageLoader.DiskCache.Remove(imageURL);
                            progressBar.Visibility = ViewStates.Gone;
                        }
                        ));
                        }
                        else
                            Toast.MakeText(Context, "No internet connection", ToastLength.Long).Show();
                        break;
                    case Resource.Id.ivReferenceImage:
                        // The crop result goes to the hosting activity, not to this fragment.
                        CropImage.Activity().SetGuidelines(CropImageView.Guidelines.On).SetAllowRotation(true).SetAllowFlipping(true).SetMultiTouchEnabled(true).Start(Activity);
                        break;
                    case Resource.Id.ivReferenceRemove:
                        // Clears the reference photo so the next order is sent with an empty file
                        // name.
                        IsImageAdded = false;
                        ivReferenceRemove.Visibility = ViewStates.Gone;
                        // The thumbnail goes back to the system upload icon.
                        ivReferenceImage.SetImageResource(Android.Resource.Drawable.IcMenuUpload);
                        imageUri = null;
                        break;
                    // The Filling, Setting and Other labels each open ShopPopup with their own
                    // type number.
                    case Resource.Id.tvParFilling:
                        ShopPopup(1);
                        break;
                    case Resource.Id.tvParSetting:
                        ShopPopup(2);
                        break;
                    case Resource.Id.tvParOther:
                        ShopPopup(3);
                        break;
                    case Resource.Id.btnOrderParchuran:
                        // Checks run in this order: connection, customer code present, customer
                        // code known, KT present, KT known; the first one that fails shows a toast
                        // and nothing is sent.
                        if (Utilities.IsInternetConnection(Context))
                        {
                            // return leaves OnClick at once, skipping the break.
                            if (string.IsNullOrEmpty(actvPartyCode.Text))
                            {
                                Android.Widget.Toast.MakeText(Context, "Customer code cannot be empty.", Android.Widget.ToastLength.Long).Show();
                                return;
                            }
                            // The customer code is matched case-insensitively against the loaded
                            // party codes. If no AppUser was found, that list is empty and every
                            // code is rejected here.
                            if (!partyCodes.Select(x => x.ToLower()).Contains(actvPartyCode.Text.ToLower()))
                            {
                                Android.Widget.Toast.MakeText(Context, "Please select valid Customer code.", Android.Widget.ToastLength.Long).Show();
                                return;
                            }
                            if (string.IsNullOrEmpty(actvKT.Text))
                            {
                                Android.Widget.Toast.MakeText(Context, "KT cannot be empty.", Android.Widget.ToastLength.Long).Show();
                                return;
                            }
                            // The KT check, unlike the customer code check, is case-sensitive and
                            // needs an exact match with a loaded KT name.
                            if (!KTs.Contains(actvKT.Text))
                            {
                                Android.Widget.Toast.MakeText(Context, "Please select valid KT.", Android.Widget.ToastLength.Long).Show();
                                return;
                            }
                            // The work is handed off and then marshalled back with RunOnUiThread,
                            // so UploadImageAndParams always runs on the UI thread, which it needs
                            // because it reads and sets views throughout.
                            System.Threading.Tasks.Task.Run(() => { Activity.RunOnUiThread(UploadImageAndParams); });
                        }
                        else
                            Android.Widget.Toast.MakeText(Context, "No internet connection.", Android.Widget.ToastLength.Long).Show();
                        break;
                    case Resource.Id.btnAddToFav:
                        break;
                    case Resource.Id.designerCall:
                        break;
                    case Resource.Id.designerEmail:
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it, so exceptions are caught and logged here. It
        /// starts on the UI thread, and its awaits resume there through the Android synchronization
        /// context, which keeps the view updates after each call valid.
        /// </summary>
        async void UploadImageAndParams()
        {
            ShowLoader();
            // Replaces the please_wait text set when the dialog was first built.
            progress.SetMessage("Please wait");
            try
            {
                // Disabled to block a second submit while the upload and order calls are pending;
                // it is re-enabled when the order fails or throws, and after a successful order it
                // stays off until LoadData runs again.
                OrderParchuran.Enabled = false;
                string fileName = "";
                if (IsImageAdded)
                {
                    progress.SetMessage("Please wait! Uploading image.");
                    // imageUri.Path is opened as a local file path, and the stream stays open
                    // until the upload call returns. Example: a path ending in /crop/photo.jpg
                    // appends photo.jpg to the UploadImage method name.
                    using (FileStream fileStream = System.IO.File.Open(imageUri.Path, FileMode.Open))
                    {
                        // The last '/' segment of the file path is appended to the upload method
                        // name; if the result is null or has an error, fileName stays empty and
                        // the order is still sent without an image.
                        var uploadedImageResult = await GlobalVariable.ServiceCalls<SharedData.Models.UploadFile>(AppMethods.UploadImage + fileStream.Name.Split('/')[fileStream.Name.Split('/').Length - 1], fileStream);
                        if (uploadedImageResult != null)
                        {
                            if (string.IsNullOrEmpty(uploadedImageResult.error))
                            {
                                fileName = uploadedImageResult.Filename;
                            }
                        }
                    }
                }
                // Order quantities come from the order form's boxes, not the cart's; an empty main
                // box counts as 1 and empty others as 0, and text that is not a number throws into
                // the catch below.
                int Qty1 = 0, Qty2 = 0, Qty3 = 0;
                Qty1 = string.IsNullOrEmpty(etParQuantity.Text) ? 1 : int.Parse(etParQuantity.Text);
                Qty2 = string.IsNullOrEmpty(etParType2Quantity.Text) ? 0 : int.Parse(etParType2Quantity.Text);
                Qty3 = string.IsNullOrEmpty(etParType3Quantity.Text) ? 0 : int.Parse(etParType3Quantity.Text);

                // The local record starts with status 0 while the request sends 18 (Pending); on
                // success the server's GUID and status overwrite these before the record is saved
                // locally.
                ParchuranOrder parchuranOrder = new ParchuranOrder()
                {
                    CustomerCode = actvPartyCode.Text,
                    Extra3 = actvSubPartyCode.Text,
                    Filename = fileName,
                    Filling = tvParFilling.Text.ToLower() == "filling" ? "" : tvParFilling.Text,
                    UniqueGUID = Guid.NewGuid().ToString(),
                    Kt = actvKT.Text,
                    OrderStatusId = 0,
                    Other = tvParOther.Text.ToLower() == "other" ? "" : tvParOther.Text,
                    ProductID = detail.ID,
                    ProductType = 4,
                    Q1Changed = false,
                    Qty = Qty1,
                    Qty2 = Qty2,
                    Qty3 = Qty3,
                    Setting = tvParSetting.Text.ToLower() == "setting" ? "" : tvParSetting.Text,
                    Comment = "",
                    IsActive = true,
                    OrderDate = DateTime.Now,
                    SrNo = 1, // hard coded 1
                    Weight = detail.Weight,
                    Weight2 = detail.Weight2,
                    Weight3 = detail.Weight3
                };
                // Copies every field of the local record except OrderStatusId, and sends Extra3 as
                // SubPartyCode.
                ParchuranOrderRequest parchuranOrderReq = new ParchuranOrderRequest()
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
                    OrderStatusId = 18,//Pending = 18
                    ProductType = parchuranOrder.ProductType,
                    SrNo = parchuranOrder.SrNo,
                    Comment = parchuranOrder.Comment,
                    IsActive = parchuranOrder.IsActive,
                    OrderDate = parchuranOrder.OrderDate,
                    Weight = parchuranOrder.Weight,
                    Weight2 = parchuranOrder.Weight2,
                    Weight3 = parchuranOrder.Weight3
                };
                progress.SetMessage("Please wait! Sending order.");
                // This serialized form is used only for the file written next.
                var s = DataSerializer.Serialize<ParchuranOrderRequest>(parchuranOrderReq);
                // The serialized request is written to a file before it is sent, so it is kept
                // even if the call fails.
                Utilities.WriteToFile(AppMethods.SaveParchuranOrder + "\n" + s, Context);
                // Awaited on the UI thread, so the loader stays up and the button stays disabled
                // until the call returns.
                var apiresponse = await GlobalVariable.ServiceCalls<ParchuranOrderResponse>(AppMethods.SaveParchuranOrder, parchuranOrderReq);
                // Success needs a response, IsSuccess and a Result; any other outcome is reported
                // and the button is enabled again.
                if (apiresponse != null && apiresponse.IsSuccess && apiresponse.Result != null)
                {
                    parchuranOrder.UniqueGUID = apiresponse.Result.UniqueGUID;
                    parchuranOrder.OrderStatusId = apiresponse.Result.OrderStatusId;
                    // A sub-party not in the list is stored as type 1 so it is offered next time
                    // LoadData runs. The comparison ignores case.
                    if (!subPartyCodes.Select(x => x.ToLower()).Contains(parchuranOrder.Extra3.ToLower()))
                    {
                        // Stored with Type 1, the type LoadData reads sub-party names from.
                        MainApplication.dataService.AddParchuranOrderPartyName(new ParchuranOrderPartyName
                        {
                            PartyName = parchuranOrder.Extra3,
                            Type = 1
                        });
                    }
                    Android.Widget.Toast.MakeText(Context, "Order has been placed successfully.", Android.Widget.ToastLength.Long).Show();
                    // The order is stored locally only after the server has accepted it, carrying
                    // the server's GUID and status.
                    MainApplication.dataService.SaveParchuranOrderList(parchuranOrder);
                    OrderParchuran.Text = "Done";
                    OrderParchuran.Enabled = false;
                }
                else if (apiresponse != null && !string.IsNullOrEmpty(apiresponse.Message))
                {
                    // A refusal that comes with a message shows that message to the user.
                    Toast.MakeText(Context, "Something went wrong! " + apiresponse.Message, ToastLength.Long).Show();
                    OrderParchuran.Enabled = true;
                }
                else
                {
                    Toast.MakeText(Context, "Something went wrong! Please try again later...", ToastLength.Long).Show();
                    OrderParchuran.Enabled = true;
                }
                parchuranOrder = null;
            }
            catch (Exception e)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                OrderParchuran.Enabled = true;
            }
            // Runs after success, a refused order or an exception alike.
            HideLoader();
        }
        /// <summary>
        /// The nested listeners derive from Java.Lang.Object because Xamarin needs a Java peer for
        /// any object handed to Android as a listener.
        /// </summary>
        private class PartyCodeSelection : Java.Lang.Object, Android.Widget.AdapterView.IOnItemClickListener
        {
            /// <summary>
            /// Reference to the owning fragment, set in the constructor.
            /// </summary>
            JewelleryDetailFragment fragment;
            public PartyCodeSelection(JewelleryDetailFragment fragment)
            {
                this.fragment = fragment;
            }
            /// <summary>
            /// Runs when a suggested party code is picked; by then the box already holds the chosen
            /// text.
            /// </summary>
            public void OnItemClick(Android.Widget.AdapterView parent, View view, int position, long id)
            {
            }
        }
        /// <summary>
        /// Listener for the KT box, built the same way as the party-code listener.
        /// </summary>
        private class KTSelection : Java.Lang.Object, Android.Widget.AdapterView.IOnItemClickListener
        {
            JewelleryDetailFragment fragment;

            public KTSelection(JewelleryDetailFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Picking a KT fills actvKT before this method runs.
            /// </summary>
            public void OnItemClick(Android.Widget.AdapterView parent, View view, int position, long id)
            {
            }
        }
    }
}
