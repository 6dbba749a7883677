/*
 * Turns the cart into a locally stored order, using a party form whose fields are filled by hand,
 * by picking a saved party code, or from a copy kept in shared preferences. OnViewCreated binds
 * the views, loads the customer's saved party forms and sub-party names, and refills the form from
 * the kept copy. ReadForm and FillForm are the two directions between the views and an
 * OrderDetail; the image paths and loadedDetail are the state the views cannot hold themselves.
 * PlaceOrder checks the cart and the party code, then saves the party form, order, items, detail
 * and reference image. Last, it empties the cart, drops the kept copy and returns to MainActivity.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Adapters;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Microsoft.AppCenter.Crashes;
using Xamarin.Android.ImageCropper;

namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// Party form that turns the cart into an order. The form is kept in the OrderDetail
    /// preference while it is being filled, each party code's form is saved for reuse, and a
    /// placed order is stored locally with status 0 (pending); AlarmReceiver sends it with
    /// SaveLiveOrder, at once when online, else at its next alarm.
    /// </summary>
    public class AddCustomerPrefsFragment : SettingFragment, View.IOnClickListener
    {
        #region Variables
        /// <summary>
        /// Stays null until OnViewCreated runs, and OnPause checks it, because ReadForm and Value
        /// need the inflated views.
        /// </summary>
        View rootView;
        ScrollView formScroll;
        TextInputLayout tilPartyCode;
        /// <summary>
        /// The sub-party box fills OrderDetail.Extra3; the party code box decides which saved party
        /// form is used or created.
        /// </summary>
        AutoCompleteTextView actvPartyCode, actvSubPartyCode;
        TextView etOrderDate, etDeliveryDate, etCasDate;
        CheckBox isHm;
        ImageView ivReferenceImage, ivReferenceRemove, ivVisititingCard, ivVisititingCardRemove, ivOPStampImage, ivOPStampRemove, ivCiyazaStampImage, ivCiyazaStampRemove;
        /// <summary>
        /// Paths of the attached pictures: a device path after a crop, or the server file name
        /// when the form was filled from an earlier order.
        /// </summary>
        string referenceImagePath = "", visitingCardPath = "", opStampPath = "", ciyazaStampPath = "";
        /// <summary>
        /// The image view whose crop is awaited; AddImage puts the result there.
        /// </summary>
        int imageFor = -1;
        /// <summary>
        /// Filled once in OnViewCreated and then searched by party code, ignoring case, both when a
        /// suggestion is picked and when the order is placed.
        /// </summary>
        List<OCustomerPartyForm> partyForms = new List<OCustomerPartyForm>();
        /// <summary>
        /// Used only to decide whether a typed sub-party name is new; names added while placing an
        /// order are not put back into this list.
        /// </summary>
        List<string> subPartyNames = new List<string>();
        /// <summary>
        /// Fields of the detail that the form does not show (the second attachment and the master
        /// values) are kept from the form it was filled with.
        /// </summary>
        OrderDetail loadedDetail = new OrderDetail();
        /// <summary>
        /// Set once the order is stored, so the OnPause that follows Activity.Finish does not write
        /// the form back into the preference that PlaceOrder has just removed.
        /// </summary>
        bool IsOrderPlaced = false;
        #endregion

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setToolbarTitle("Party Form");
        }

        public override void OnResume()
        {
            base.OnResume();
            // The static name is set on every resume, and InvalidateOptionsMenu makes the activity
            // build its options menu again.
            BaseFragmentActivity.fragmentName = "AddCustomerPrefsFragment";
            Activity.InvalidateOptionsMenu();
        }

        /// <summary>
        /// An unfinished form is kept in the preference, so it is there again next time.
        /// </summary>
        public override void OnPause()
        {
            // Without the rootView check, a pause before the view exists would make ReadForm fail
            // on views that are not there.
            if (!IsOrderPlaced && rootView != null)
            {
                SaveOrderDetailPref(ReadForm());
            }
            base.OnPause();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            return inflater.Inflate(Resource.Layout.fragment_customer_prefs, container, false);
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            // Any failure while binding is reported to App Center and the screen stays open, but
            // views bound after the failing line stay null.
            try
            {
                rootView = view;
                formScroll = view.FindViewById<ScrollView>(Resource.Id.formScroll);
                tilPartyCode = view.FindViewById<TextInputLayout>(Resource.Id.tilPartyCode);
                actvPartyCode = view.FindViewById<AutoCompleteTextView>(Resource.Id.actvPartyCode);
                actvSubPartyCode = view.FindViewById<AutoCompleteTextView>(Resource.Id.actvSubPartyCode);
                etOrderDate = view.FindViewById<TextView>(Resource.Id.etOrderDate);
                etDeliveryDate = view.FindViewById<TextView>(Resource.Id.etDeliveryDate);
                etCasDate = view.FindViewById<TextView>(Resource.Id.etCasDate);
                isHm = view.FindViewById<CheckBox>(Resource.Id.isHm);
                ivReferenceImage = view.FindViewById<ImageView>(Resource.Id.ivReferenceImage);
                ivReferenceRemove = view.FindViewById<ImageView>(Resource.Id.ivReferenceRemove);
                ivVisititingCard = view.FindViewById<ImageView>(Resource.Id.ivVisititingCard);
                ivVisititingCardRemove = view.FindViewById<ImageView>(Resource.Id.ivVisititingCardRemove);
                ivOPStampImage = view.FindViewById<ImageView>(Resource.Id.ivOPStampImage);
                ivOPStampRemove = view.FindViewById<ImageView>(Resource.Id.ivOPStampRemove);
                ivCiyazaStampImage = view.FindViewById<ImageView>(Resource.Id.ivCiyazaStampImage);
                ivCiyazaStampRemove = view.FindViewById<ImageView>(Resource.Id.ivCiyazaStampRemove);

                etOrderDate.SetOnClickListener(this);
                etDeliveryDate.SetOnClickListener(this);
                etCasDate.SetOnClickListener(this);
                ivReferenceImage.SetOnClickListener(this);
                ivReferenceRemove.SetOnClickListener(this);
                ivVisititingCard.SetOnClickListener(this);
                ivVisititingCardRemove.SetOnClickListener(this);
                ivOPStampImage.SetOnClickListener(this);
                ivOPStampRemove.SetOnClickListener(this);
                ivCiyazaStampImage.SetOnClickListener(this);
                ivCiyazaStampRemove.SetOnClickListener(this);
                view.FindViewById(Resource.Id.buttonDraft).SetOnClickListener(this);
                view.FindViewById(Resource.Id.buttonPlaceOrder).SetOnClickListener(this);

                // The customer's saved party forms give the party codes, and the saved sub-party
                // names are offered again.
                partyForms = MainApplication.dataService.GetOCustomerPartyFormCustomerWise(Utilities.CustomerID);
                // The same enumParchuranOrder.Yes.GetHashCode() value is passed as Type when
                // PlaceOrder adds a name, so reading and adding use one category. The names are
                // sorted for the drop-down.
                subPartyNames = MainApplication.dataService.GetParchuranOrderPartyName(enumParchuranOrder.Yes.GetHashCode()).Select(x => x.PartyName).OrderBy(x => x).ToList();
                // A threshold of 1 shows suggestions from the first typed character.
                actvPartyCode.Threshold = 1;
                // Forms with an empty code are left out, and codes shared by several forms appear
                // once, sorted.
                actvPartyCode.Adapter = new AutoAdapter(Context, Android.Resource.Layout.SimpleDropDownItem1Line, partyForms.Select(x => x.PartyCode).Where(x => !string.IsNullOrEmpty(x)).Distinct().OrderBy(x => x).ToList());
                // Picking a suggestion fills the rest of the form from that code's saved form.
                actvPartyCode.OnItemClickListener = new PartyCodeSelection(this);
                actvSubPartyCode.Threshold = 1;
                actvSubPartyCode.Adapter = new AutoAdapter(Context, Android.Resource.Layout.SimpleDropDownItem1Line, subPartyNames);

                // A form left unfinished, or copied from an earlier order, is filled back in.
                var detail = LoadOrderDetailPref();
                // A null detail means no kept copy, or a stored value that did not deserialize to
                // an OrderDetail.
                if (detail != null)
                {
                    FillForm(detail);
                }
                else
                {
                    // A fresh form starts with today's order date; the delivery and cash dates
                    // keep the layout's own text.
                    etOrderDate.Text = FormatDate(DateTime.Now);
                }
            }
            catch (Exception ex)
            {
                // Errors are reported to App Center and not shown to the user.
                Crashes.TrackError(ex);
            }
        }

        #region Form
        string Value(int tilId)
        {
            // Looks the field up by the id of its TextInputLayout on every call and returns its
            // trimmed text, so surrounding spaces never reach the order.
            return rootView.FindViewById<TextInputLayout>(tilId).EditText.Text.Trim();
        }

        void SetValue(int tilId, string value)
        {
            // A null value becomes an empty field, so a detail with missing values still clears
            // what was shown before.
            rootView.FindViewById<TextInputLayout>(tilId).EditText.Text = value ?? "";
        }

        /// <summary>
        /// Dates are shown as day-month-year, the form DatePickerFragment reads and writes, and
        /// "Date" marks an empty one.
        /// </summary>
        static string FormatDate(DateTime? date)
        {
            // Day 5 of month 3 gives "5-3-" followed by the four-digit year, with no leading
            // zeros. An empty value gives "Date", which ParseDate turns back into null.
            return date.HasValue ? date.Value.Day + "-" + date.Value.Month + "-" + date.Value.Year : "Date";
        }

        static DateTime? ParseDate(string text)
        {
            DateTime date;
            // The invariant culture and the exact "d-M-yyyy" pattern accept both one- and
            // two-digit day and month, so every text FormatDate writes for a four-digit year
            // parses back. "Date" and any other text give null.
            if (DateTime.TryParseExact(text, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            return null;
        }

        /// <summary>
        /// Reads the whole form into an order detail.
        /// </summary>
        OrderDetail ReadForm()
        {
            // The reference image and the order comment are not part of the detail. PlaceOrder
            // stores the image as an OrderImages row and the comment on the Order itself. The
            // visiting card path goes into AttachedFile.
            var detail = new OrderDetail()
            {
                PartyCode = actvPartyCode.Text.Trim(),
                Extra3 = actvSubPartyCode.Text.Trim(),
                PartyName = Value(Resource.Id.tilPartyName),
                JewellersName = Value(Resource.Id.tilJewelName),
                PartyEmail = Value(Resource.Id.tilPartyEmail),
                PartyPhone = Value(Resource.Id.tilPartyPhone),
                PartyAddress = Value(Resource.Id.tilAddress),
                City = Value(Resource.Id.tilCity),
                State = Value(Resource.Id.tilState),
                ReferenceBy = Value(Resource.Id.tilReferenceBy),
                PartyTouch = Value(Resource.Id.tilOPTouch),
                PartyStamp = Value(Resource.Id.tilOPStamp),
                DallavelTouch = Value(Resource.Id.tilCiyazaOPTouch),
                DallavelStamp = Value(Resource.Id.tilCiyazaOPStamp),
                GRLength1 = Value(Resource.Id.tilGRDetail),
                LRLength1 = Value(Resource.Id.tilLRDetail),
                BLLength = Value(Resource.Id.tilBLDetail),
                GBlLength = Value(Resource.Id.tilGBLDetail),
                LatakanDetail = Value(Resource.Id.tilLatkanDetail),
                LoopDetail = Value(Resource.Id.tilLoopDetail),
                PatchBhungaliDetail = Value(Resource.Id.tilPatchDetail),
                Kundan = Value(Resource.Id.tilKundan),
                IsHm = isHm.Checked ? "Yes" : "No",
                AdDetail = Value(Resource.Id.tilADDetail),
                AdNana = Value(Resource.Id.tilADSmall),
                AdMotaColor = Value(Resource.Id.tilADMotaColor),
                RohdiumType = Value(Resource.Id.tilRohdiumType),
                MinaDetail = Value(Resource.Id.tilMinaDetail),
                ImpNote = Value(Resource.Id.tilImpNote),
                Note1 = Value(Resource.Id.tilOtherNote),
                OrderDate = ParseDate(etOrderDate.Text),
                DeliveryDate = ParseDate(etDeliveryDate.Text),
                CashDate = ParseDate(etCasDate.Text),
                AttachedFile = visitingCardPath,
                AttachedFile2 = loadedDetail.AttachedFile2,
                OPStampImageUrl = opStampPath,
                DallavelStampImageUrl = ciyazaStampPath,
                CustomerPartyFormGUID = loadedDetail.CustomerPartyFormGUID,
                PartyTouchMaster = loadedDetail.PartyTouchMaster,
                PartyStampMaster = loadedDetail.PartyStampMaster,
                DallavelTouchMaster = loadedDetail.DallavelTouchMaster,
                DallavelStampMaster = loadedDetail.DallavelStampMaster
            };
            return detail;
        }

        void FillForm(OrderDetail detail)
        {
            // Stored first, so a later ReadForm copies this detail's hidden fields (AttachedFile2,
            // the form GUID and the master values) into the next detail.
            loadedDetail = detail;
            actvPartyCode.Text = detail.PartyCode ?? "";
            actvSubPartyCode.Text = detail.Extra3 ?? "";
            SetValue(Resource.Id.tilPartyName, detail.PartyName);
            SetValue(Resource.Id.tilJewelName, detail.JewellersName);
            SetValue(Resource.Id.tilPartyEmail, detail.PartyEmail);
            SetValue(Resource.Id.tilPartyPhone, detail.PartyPhone);
            SetValue(Resource.Id.tilAddress, detail.PartyAddress);
            SetValue(Resource.Id.tilCity, detail.City);
            SetValue(Resource.Id.tilState, detail.State);
            SetValue(Resource.Id.tilReferenceBy, detail.ReferenceBy);
            SetValue(Resource.Id.tilOPTouch, detail.PartyTouch);
            SetValue(Resource.Id.tilOPStamp, detail.PartyStamp);
            SetValue(Resource.Id.tilCiyazaOPTouch, detail.DallavelTouch);
            SetValue(Resource.Id.tilCiyazaOPStamp, detail.DallavelStamp);
            SetValue(Resource.Id.tilGRDetail, detail.GRLength1);
            SetValue(Resource.Id.tilLRDetail, detail.LRLength1);
            SetValue(Resource.Id.tilBLDetail, detail.BLLength);
            SetValue(Resource.Id.tilGBLDetail, detail.GBlLength);
            SetValue(Resource.Id.tilLatkanDetail, detail.LatakanDetail);
            SetValue(Resource.Id.tilLoopDetail, detail.LoopDetail);
            SetValue(Resource.Id.tilPatchDetail, detail.PatchBhungaliDetail);
            SetValue(Resource.Id.tilKundan, detail.Kundan);
            // The check ignores case, and ReadForm always writes "Yes" or "No", so a detail read
            // back from this form round-trips.
            isHm.Checked = !string.IsNullOrEmpty(detail.IsHm) && detail.IsHm.ToLower() == "yes";
            SetValue(Resource.Id.tilADDetail, detail.AdDetail);
            SetValue(Resource.Id.tilADSmall, detail.AdNana);
            SetValue(Resource.Id.tilADMotaColor, detail.AdMotaColor);
            SetValue(Resource.Id.tilRohdiumType, detail.RohdiumType);
            SetValue(Resource.Id.tilMinaDetail, detail.MinaDetail);
            SetValue(Resource.Id.tilImpNote, detail.ImpNote);
            SetValue(Resource.Id.tilOtherNote, detail.Note1);
            // A missing order date shows as today. A missing delivery or cash date shows "Date"
            // and reads back as null.
            etOrderDate.Text = FormatDate(detail.OrderDate.HasValue ? detail.OrderDate : DateTime.Now);
            etDeliveryDate.Text = FormatDate(detail.DeliveryDate);
            etCasDate.Text = FormatDate(detail.CashDate);
            // The paths are taken over before ShowImage runs, so the removal buttons and ReadForm
            // see the same values the images show.
            visitingCardPath = detail.AttachedFile ?? "";
            opStampPath = detail.OPStampImageUrl ?? "";
            ciyazaStampPath = detail.DallavelStampImageUrl ?? "";
            // The visiting card uses the profile image address and both stamps use the party stamp
            // address when the value is a server file name.
            ShowImage(ivVisititingCard, ivVisititingCardRemove, visitingCardPath, GlobalVariable.ProfileImageUrl);
            ShowImage(ivOPStampImage, ivOPStampRemove, opStampPath, GlobalVariable.PartyStampImageUrl);
            ShowImage(ivCiyazaStampImage, ivCiyazaStampRemove, ciyazaStampPath, GlobalVariable.PartyStampImageUrl);
        }

        /// <summary>
        /// Fills the party's part of the form from its saved party form, leaving the order's own
        /// dates, remark and photo as they are.
        /// </summary>
        void FillPartyForm(OCustomerPartyForm form)
        {
            // Starting from the current form keeps the sub-party name and the order, delivery and
            // cash dates the user has already entered. Every party field is then replaced, even by
            // empty values from the saved form.
            var detail = ReadForm();
            detail.PartyCode = form.PartyCode;
            detail.PartyName = form.PartyName;
            detail.JewellersName = form.JewellersName;
            detail.PartyEmail = form.PartyEmail;
            detail.PartyPhone = form.PartyPhone;
            detail.PartyAddress = form.PartyAddress;
            detail.City = form.City;
            detail.State = form.State;
            detail.ReferenceBy = form.ReferenceBy;
            detail.PartyTouch = form.PartyTouch;
            detail.PartyStamp = form.PartyStamp;
            detail.DallavelTouch = form.DallavelTouch;
            detail.DallavelStamp = form.DallavelStamp;
            detail.GRLength1 = form.GRLength1;
            detail.LRLength1 = form.LRLength1;
            detail.BLLength = form.BLLength;
            detail.GBlLength = form.GBlLength;
            detail.LatakanDetail = form.LatakanDetail;
            detail.LoopDetail = form.LoopDetail;
            detail.PatchBhungaliDetail = form.PatchBhungaliDetail;
            detail.Kundan = form.Kundan;
            detail.IsHm = form.IsHm;
            detail.AdDetail = form.AdDetail;
            detail.AdNana = form.AdNana;
            detail.AdMotaColor = form.AdMotaColor;
            detail.RohdiumType = form.RohdiumType;
            detail.MinaDetail = form.MinaDetail;
            detail.ImpNote = form.ImpNote;
            detail.Note1 = form.Note1;
            detail.AttachedFile = form.AttachedFile;
            detail.AttachedFile2 = form.AttachedFile2;
            detail.OPStampImageUrl = form.OPStampImageUrl;
            detail.DallavelStampImageUrl = form.DallavelStampImageUrl;
            detail.CustomerPartyFormGUID = form.CustomerPartyFormGUID;
            detail.PartyTouchMaster = form.PartyTouchMaster;
            detail.PartyStampMaster = form.PartyStampMaster;
            detail.DallavelTouchMaster = form.DallavelTouchMaster;
            detail.DallavelStampMaster = form.DallavelStampMaster;
            // FillForm replaces loadedDetail with this detail, so the saved form's GUID and master
            // values travel with the next ReadForm.
            FillForm(detail);
        }

        /// <summary>
        /// Copies the form into the party's saved form, so that choosing the code again fills the
        /// same details.
        /// </summary>
        static void CopyToPartyForm(OrderDetail detail, OCustomerPartyForm form)
        {
            // CustomerPartyFormGUID is not copied, so a form found in PlaceOrder keeps its own
            // GUID and a new form keeps the one it was created with.
            form.PartyCode = detail.PartyCode;
            form.PartyName = detail.PartyName;
            form.JewellersName = detail.JewellersName;
            form.PartyEmail = detail.PartyEmail;
            form.PartyPhone = detail.PartyPhone;
            form.PartyAddress = detail.PartyAddress;
            form.City = detail.City;
            form.State = detail.State;
            form.ReferenceBy = detail.ReferenceBy;
            form.PartyTouch = detail.PartyTouch;
            form.PartyStamp = detail.PartyStamp;
            form.DallavelTouch = detail.DallavelTouch;
            form.DallavelStamp = detail.DallavelStamp;
            form.GRLength1 = detail.GRLength1;
            form.LRLength1 = detail.LRLength1;
            form.BLLength = detail.BLLength;
            form.GBlLength = detail.GBlLength;
            form.LatakanDetail = detail.LatakanDetail;
            form.LoopDetail = detail.LoopDetail;
            form.PatchBhungaliDetail = detail.PatchBhungaliDetail;
            form.Kundan = detail.Kundan;
            form.IsHm = detail.IsHm;
            form.AdDetail = detail.AdDetail;
            form.AdNana = detail.AdNana;
            form.AdMotaColor = detail.AdMotaColor;
            form.RohdiumType = detail.RohdiumType;
            form.MinaDetail = detail.MinaDetail;
            form.ImpNote = detail.ImpNote;
            form.Note1 = detail.Note1;
            form.AttachedFile = detail.AttachedFile;
            form.AttachedFile2 = detail.AttachedFile2;
            form.OPStampImageUrl = detail.OPStampImageUrl;
            form.DallavelStampImageUrl = detail.DallavelStampImageUrl;
            form.PartyTouchMaster = detail.PartyTouchMaster;
            form.PartyStampMaster = detail.PartyStampMaster;
            form.DallavelTouchMaster = detail.DallavelTouchMaster;
            form.DallavelStampMaster = detail.DallavelStampMaster;
        }

        /// <summary>
        /// A device path (with '/') is shown from the file, a server file name through the given
        /// image address; an empty value shows the upload icon.
        /// </summary>
        void ShowImage(ImageView imageView, ImageView removeView, string value, string urlFormat)
        {
            // With an empty value the method returns before urlFormat is used, which is why the
            // removal paths can pass null for it.
            if (string.IsNullOrEmpty(value))
            {
                imageView.SetImageResource(Android.Resource.Drawable.IcMenuUpload);
                removeView.Visibility = ViewStates.Gone;
                return;
            }
            // A cropped file has a device path containing '/', while a value taken from a saved
            // form is taken as a bare server file name.
            if (value.Contains("/"))
            {
                // The file scheme is added because the stored value is a plain path such as the
                // one from uri.Path in AddImage.
                imageView.SetImageURI(Android.Net.Uri.Parse("file://" + value));
            }
            else
            {
                // urlFormat must contain a {0} slot for the file name. The callback that receives
                // the bitmap and the last two-argument callback both remove that address from the
                // image loader's disk cache, so the picture is not kept on disk.
                MainApplication.imageLoader.DisplayImage(string.Format(urlFormat, value), imageView, new ImageLoadingListener((imageURL, view1, bitmap) =>
                {
                    MainApplication.imageLoader.DiskCache.Remove(imageURL);
                }, (imageURL, view1) => { }, (imageURL, view1, failReason) => { }, (imageURL, view1) =>
                {
                    MainApplication.imageLoader.DiskCache.Remove(imageURL);
                }));
            }
            // Reached only for a non-empty value, so the remove button is shown exactly when a
            // picture is attached.
            removeView.Visibility = ViewStates.Visible;
        }

        OrderDetail LoadOrderDetailPref()
        {
            // A missing key reads as an empty string, which the next check turns into null.
            var json = MainApplication.sharedPreferences.GetString(GlobalVariable.prefOrderDetail, "");
            if (string.IsNullOrEmpty(json))
                return null;
            // The as-cast gives null when the stored value deserializes to something other than an
            // OrderDetail.
            return DataSerializer.DeSerialize(json, typeof(OrderDetail)) as OrderDetail;
        }

        void SaveOrderDetailPref(OrderDetail detail)
        {
            var json = DataSerializer.Serialize(detail);
            // If serializing gives nothing, the old kept copy stays as it was instead of being
            // overwritten.
            if (!string.IsNullOrEmpty(json))
            {
                var editor = MainApplication.sharedPreferences.Edit();
                editor.PutString(GlobalVariable.prefOrderDetail, json);
                // Commit writes synchronously, so the copy is on disk before the pause or
                // navigation goes on.
                editor.Commit();
            }
        }

        void RemoveOrderDetailPref()
        {
            // The editor is only opened when there is something to remove.
            if (MainApplication.sharedPreferences.Contains(GlobalVariable.prefOrderDetail))
            {
                var editor = MainApplication.sharedPreferences.Edit();
                editor.Remove(GlobalVariable.prefOrderDetail);
                editor.Commit();
            }
        }

        /// <summary>
        /// Empties the whole form and forgets the kept copy, after confirmation (toolbar delete).
        /// </summary>
        public void ClearOrderDetail()
        {
            // The dialog uses the app's custom alert style. Nothing is cleared unless Clear is
            // pressed.
            var builder = new AlertDialog.Builder(Context, Resource.Style.AlertDialogCustom);
            builder.SetTitle("Clear Form");
            builder.SetMessage("Are you sure you want to clear the party form?");
            builder.SetPositiveButton("Clear", (s, e) =>
            {
                // The kept copy is removed first; the next OnPause writes the emptied form back
                // into the preference.
                RemoveOrderDetailPref();
                referenceImagePath = "";
                ShowImage(ivReferenceImage, ivReferenceRemove, "", null);
                // An empty detail clears every field and the three form images, sets the order
                // date to today and resets loadedDetail, so no hidden values from the previous
                // party carry over.
                FillForm(new OrderDetail());
                // The comment and the reference image are not handled by FillForm, so they are
                // cleared separately.
                SetValue(Resource.Id.til_comment, "");
            });
            builder.SetNegativeButton("Cancel", (s, e) => { });
            builder.Create().Show();
        }
        #endregion

        /// <summary>
        /// The crop result for the picture last asked for. Its file is uploaded when the order is
        /// sent.
        /// </summary>
        public void AddImage(Android.Net.Uri uri)
        {
            // imageFor holds the id of the image view that was tapped. An id that matches none of
            // the three branches, including -1, puts the picture in the reference slot.
            if (imageFor == Resource.Id.ivVisititingCard)
            {
                visitingCardPath = uri.Path;
                ivVisititingCard.SetImageURI(uri);
                ivVisititingCardRemove.Visibility = ViewStates.Visible;
            }
            else if (imageFor == Resource.Id.ivOPStampImage)
            {
                opStampPath = uri.Path;
                ivOPStampImage.SetImageURI(uri);
                ivOPStampRemove.Visibility = ViewStates.Visible;
            }
            else if (imageFor == Resource.Id.ivCiyazaStampImage)
            {
                ciyazaStampPath = uri.Path;
                ivCiyazaStampImage.SetImageURI(uri);
                ivCiyazaStampRemove.Visibility = ViewStates.Visible;
            }
            else
            {
                // The reference path is stored with the order in PlaceOrder, not inside the order
                // detail.
                referenceImagePath = uri.Path;
                ivReferenceImage.SetImageURI(uri);
                ivReferenceRemove.Visibility = ViewStates.Visible;
            }
            // Resetting to -1 means a crop result that arrives without a new tap goes to the
            // reference image.
            imageFor = -1;
        }

        public void OnClick(View v)
        {
            try
            {
                // All three date fields, all four image slots, the four remove buttons and the two
                // action buttons share this one listener and are told apart by view id.
                switch (v.Id)
                {
                    case Resource.Id.etOrderDate:
                    case Resource.Id.etDeliveryDate:
                    case Resource.Id.etCasDate:
                        // The picker gets the tapped TextView and writes the chosen date straight
                        // into it, so ReadForm picks it up through ParseDate.
                        new DatePickerFragment((TextView)v).Show(Activity.FragmentManager, "DatePicker");
                        break;
                    case Resource.Id.ivReferenceImage:
                    case Resource.Id.ivVisititingCard:
                    case Resource.Id.ivOPStampImage:
                    case Resource.Id.ivCiyazaStampImage:
                        // The crop result goes to the hosting activity, which hands it to AddImage.
                        imageFor = v.Id;
                        CropImage.Activity().SetGuidelines(CropImageView.Guidelines.On).SetAllowRotation(true).SetAllowFlipping(true).SetMultiTouchEnabled(true).Start(Activity);
                        break;
                    case Resource.Id.ivReferenceRemove:
                        // Clearing the path before ShowImage keeps the stored value and the shown
                        // icon in step.
                        referenceImagePath = "";
                        ShowImage(ivReferenceImage, ivReferenceRemove, "", null);
                        break;
                    case Resource.Id.ivVisititingCardRemove:
                        visitingCardPath = "";
                        ShowImage(ivVisititingCard, ivVisititingCardRemove, "", null);
                        break;
                    case Resource.Id.ivOPStampRemove:
                        opStampPath = "";
                        ShowImage(ivOPStampImage, ivOPStampRemove, "", null);
                        break;
                    case Resource.Id.ivCiyazaStampRemove:
                        ciyazaStampPath = "";
                        ShowImage(ivCiyazaStampImage, ivCiyazaStampRemove, "", null);
                        break;
                    case Resource.Id.buttonDraft:
                        // Draft and placed orders take the same path; only the IsDraft flag on the
                        // Order and the argument to SendSavedOrder differ.
                        PlaceOrder(true);
                        break;
                    case Resource.Id.buttonPlaceOrder:
                        PlaceOrder(false);
                        break;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Builds the order from the cart and the form, stores it locally as pending, empties the
        /// cart and, when online, has it sent at once.
        /// </summary>
        void PlaceOrder(bool isDraft)
        {
            try
            {
                // A null cart and an empty one are treated the same, and nothing is saved.
                if (Utilities.gCartItem == null || Utilities.gCartItem.Count == 0)
                {
                    Toast.MakeText(Context, "Cart is empty.", ToastLength.Long).Show();
                    return;
                }

                // The same rule as the cart screen: every line needs at least one piece.
                List<int> FSIDByQty = Utilities.gCartItem.Values.Where(x => (x.Qty1 + x.Qty2 + x.Qty3) < 1).Select(x => x.FSID).ToList();
                if (FSIDByQty.Count > 0)
                {
                    // The FSIDs are joined with commas for the lookup and the design codes come
                    // back joined the same way. For example, a line with quantities 0, 0 and 0
                    // sums to 0 and is listed.
                    string designCodes = string.Join(",", MainApplication.dataService.GetOProductGPDesignCodeList(string.Join(",", FSIDByQty)));
                    Toast.MakeText(Context, "Qty cannot be empty for " + designCodes + ", please change/remove design from cart", ToastLength.Long).Show();
                    return;
                }

                // Only the party code is required. Every other field may be empty.
                if (string.IsNullOrEmpty(actvPartyCode.Text.Trim()))
                {
                    tilPartyCode.Error = "Party code cannot be empty.";
                    // The form scrolls to the code field so the error is visible.
                    formScroll.ScrollTo(0, tilPartyCode.Top);
                    return;
                }
                // Turning the error off removes a message left from an earlier failed attempt.
                tilPartyCode.ErrorEnabled = false;

                var orderDetail = ReadForm();

                // The party's form is saved (or updated) for reuse, and the order points at it.
                var partyForm = partyForms.Where(x => !string.IsNullOrEmpty(x.PartyCode) && x.PartyCode.ToLower() == orderDetail.PartyCode.ToLower()).FirstOrDefault();
                // No saved form with this code (ignoring case) exists, so a new one is created
                // with a fresh GUID, the creation time and the current user.
                if (partyForm == null)
                {
                    partyForm = new OCustomerPartyForm()
                    {
                        CustomerPartyFormGUID = Guid.NewGuid().ToString(),
                        CreatedDate = DateTime.Now,
                        CreatedBy = GlobalVariable.commanRequest.UserID
                    };
                }
                // The form gets every party field, image and master value from the order detail,
                // while keeping its own GUID.
                CopyToPartyForm(orderDetail, partyForm);
                partyForm.CustomerID = Utilities.CustomerID;
                partyForm.IsActive = true;
                partyForm.UpdatedBy = GlobalVariable.commanRequest.UserID;
                // The form is saved before the order, so the GUID the order detail points at
                // already belongs to a stored form.
                MainApplication.dataService.SaveOCustomerPartyForm(partyForm);
                orderDetail.CustomerPartyFormGUID = partyForm.CustomerPartyFormGUID;

                // A sub-party name is added only when it is non-empty and differs from every known
                // name ignoring case, so "ABC" is not added again when "abc" exists.
                if (!string.IsNullOrEmpty(orderDetail.Extra3) && !subPartyNames.Select(x => x.ToLower()).Contains(orderDetail.Extra3.ToLower()))
                {
                    MainApplication.dataService.AddParchuranOrderPartyName(new ParchuranOrderPartyName
                    {
                        PartyName = orderDetail.Extra3,
                        Type = enumParchuranOrder.Yes.GetHashCode()
                    });
                }

                // Status 0 marks the order as not yet sent; the senders pick up every such order.
                var order = new Order()
                {
                    OrderGuid = Guid.NewGuid().ToString(),
                    OrderNo = "",
                    UserID = GlobalVariable.commanRequest.UserID,
                    CustomerID = Utilities.CustomerID,
                    Comment = Value(Resource.Id.til_comment),
                    IsDraft = isDraft,
                    OrderStatusId = 0,
                    IsExhibition = false,
                    OrderDate = DateTime.Now
                };
                // The detail is tied to the order by its GUID, like the items and the reference
                // image below.
                orderDetail.OrderGuid = order.OrderGuid;
                // An order date left as "Date" reads as null and falls back to the time the order
                // was created.
                if (!orderDetail.OrderDate.HasValue)
                {
                    orderDetail.OrderDate = order.OrderDate;
                }

                var orderItems = new List<OrderItem>();
                // Serial numbers run 1, 2, 3 in the order the cart dictionary yields its items.
                int srNo = 1;
                // Each cart line becomes one order item with its quantities, weights and comment;
                // the quantity check above has already made sure each has at least one piece.
                foreach (CartItem cartItem in Utilities.gCartItem.Values)
                {
                    orderItems.Add(new OrderItem()
                    {
                        OrderGuid = order.OrderGuid,
                        FSID = cartItem.FSID,
                        ProductType = cartItem.ProductType,
                        Qty1 = cartItem.Qty1,
                        Qty2 = cartItem.Qty2,
                        Qty3 = cartItem.Qty3,
                        Weight = cartItem.Weight,
                        Weight2 = cartItem.Weight2,
                        Weight3 = cartItem.Weight3,
                        SrNo = srNo++,
                        Comment = cartItem.Comment
                    });
                }

                // The order, its items and its detail are saved as separate rows that share the
                // order GUID.
                MainApplication.dataService.SaveOrderList(order);
                MainApplication.dataService.SaveOrderItemList(orderItems);
                MainApplication.dataService.SaveOrderDetailList(orderDetail);
                // The reference image row is added only when a picture was attached.
                if (!string.IsNullOrEmpty(referenceImagePath))
                {
                    MainApplication.dataService.SaveOrderImages(new OrderImages { OrderGuid = order.OrderGuid, ImageUrl = referenceImagePath });
                }

                // The cart has become the order, so it is emptied everywhere it is shown.
                IsOrderPlaced = true;
                // The static flag is how other screens learn that an order has been placed.
                Utilities.OrderPlaced = true;
                // The in-memory cart is replaced, not cleared, and the stored cart list is emptied
                // as well, so both agree.
                Utilities.gCartItem = new Dictionary<int, CartItem>();
                // The stored cart is emptied as well, so a restart does not bring the placed items
                // back.
                MainApplication.dataService.ClearCartItemList();
                // The kept form is dropped so the next party form starts empty.
                RemoveOrderDetailPref();
                // Each screen that shows the cart is refreshed only if it is currently registered.
                if (Utilities.catalogFragment != null)
                {
                    Utilities.catalogFragment.UpdateDataset();
                }
                if (Utilities.baseFragmentActivity != null)
                {
                    Utilities.baseFragmentActivity.SetMenuItem();
                }
                if (Utilities.mainActivity != null)
                {
                    Utilities.mainActivity.SetMenuItem();
                }

                // The text returned by SendSavedOrder for this draft flag is shown to the user as
                // a toast.
                Toast.MakeText(Context, SendSavedOrder(isDraft), ToastLength.Long).Show();

                // MainActivity is started and this activity finished, so Back does not return to
                // the placed form.
                var intent = new Intent(Activity, typeof(MainActivity));
                StartActivity(intent);
                Activity.Finish();
            }
            catch (Exception ex)
            {
                // A failure after some rows are saved is only reported; the rows already stored
                // are not removed.
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Choosing a saved party code fills the form from that party's saved form.
        /// </summary>
        private class PartyCodeSelection : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            AddCustomerPrefsFragment fragment;

            public PartyCodeSelection(AddCustomerPrefsFragment fragment)
            {
                this.fragment = fragment;
            }

            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                // The chosen suggestion is read from the text box rather than from the adapter
                // position.
                string code = fragment.actvPartyCode.Text;
                // Codes are matched ignoring case and the first matching saved form wins, so
                // duplicate codes fill from whichever form comes first.
                var form = fragment.partyForms.Where(x => !string.IsNullOrEmpty(x.PartyCode) && x.PartyCode.ToLower() == code.ToLower()).FirstOrDefault();
                // A code with no saved form leaves the form unchanged.
                if (form != null)
                {
                    fragment.FillPartyForm(form);
                }
            }
        }
    }
}
