/*
 * Lets the user build one exhibition order on the device, send it on as a regular order, and keep
 * it between visits. OnViewCreated finds the views, fills the two party pickers and calls
 * LoadData. LoadData reads the stored header, detail, lines and photos, fills the form, and builds
 * both adapters from those lists. SaveData writes the form and lists back, replacing all stored
 * lines and photos each time. SendOrder saves first, checks each line against the product tables
 * through FindProduct, and copies everything into Order, OrderItem, OrderDetail and OrderImages
 * rows. It then empties the exhibition tables, calls SendSavedOrder and closes the activity.
 * LoadData writes into the views, so it must run after they are looked up.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Adapters;
using AndroidTestApp.FastScroll;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Microsoft.AppCenter.Crashes;
using Xamarin.Android.ImageCropper;

namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// Exhibition order: a quick order typed as design code and style number lines, with the
    /// party's details and photos. The work in progress lives in the Exhibition tables (one
    /// ExhibitionOrder, its ExOrderDetail, OExhItem lines and OExhImages). Sending turns it into
    /// an order marked IsExhibition, stored as pending and sent with SaveLiveOrder.
    /// </summary>
    public class ExOdFragment : SettingFragment, View.IOnClickListener
    {
        #region Variables
        /// <summary>
        /// Design code that a newly added line starts with; the line adapter sets it from the
        /// last line when Enter adds a row.
        /// </summary>
        public string NewDesignCode = string.Empty;
        /// <summary>
        /// Photos already on the server, by their file name. Only the other photos need an upload
        /// when the order is sent.
        /// </summary>
        public List<string> UploadedImageList = new List<string>();

        RecyclerView recyclerViewItem, recyclerViewImages;
        ExOrderCategoryAdapter categoryAdapter;
        ExOrderImageAdapter imageAdapter;
        /// <summary>
        /// The order's lines. LoadData replaces this list with the stored one and then hands it to
        /// a new line adapter, and SaveData persists it.
        /// </summary>
        List<OExhItem> itemList = new List<OExhItem>();
        /// <summary>
        /// One URI per photo. Only each URI's Path is stored, either a bare file name or a device
        /// path.
        /// </summary>
        List<Android.Net.Uri> imageList = new List<Android.Net.Uri>();
        /// <summary>
        /// The single header being edited. Its OrderGuid is stamped onto the detail, the lines and
        /// the photos when they are saved.
        /// </summary>
        ExhibitionOrder exhibitionOrder;
        ExOrderDetail exOrderDetail;
        TextInputLayout tilPartyCode;
        AutoCompleteTextView actvPartyCode, actvSubPartyCode;
        TextView etDeliveryDate;
        /// <summary>
        /// Kept so that Value and SetValue can find the text fields after OnViewCreated returns.
        /// LoadData depends on it being set first.
        /// </summary>
        View rootView;
        #endregion

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setToolbarTitle("Exhibition Order");
        }

        public override void OnResume()
        {
            base.OnResume();
            // The name is set before the menu is invalidated, so the rebuilt menu is created with
            // this fragment's name already in place.
            BaseFragmentActivity.fragmentName = "ExOdFragment";
            Activity.InvalidateOptionsMenu();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment framework adds the returned view to the
            // container itself.
            return inflater.Inflate(Resource.Layout.fragment_ex_od, container, false);
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            // Any failure during setup is reported to App Center, and the screen stays with
            // whatever was wired up before the failure.
            try
            {
                rootView = view;
                tilPartyCode = view.FindViewById<TextInputLayout>(Resource.Id.tilPartyCode);
                actvPartyCode = view.FindViewById<AutoCompleteTextView>(Resource.Id.actvPartyCode);
                actvSubPartyCode = view.FindViewById<AutoCompleteTextView>(Resource.Id.actvSubPartyCode);
                etDeliveryDate = view.FindViewById<TextView>(Resource.Id.etDeliveryDate);
                recyclerViewItem = view.FindViewById<RecyclerView>(Resource.Id.recyclerViewItem);
                recyclerViewImages = view.FindViewById<RecyclerView>(Resource.Id.recyclerViewImages);
                etDeliveryDate.SetOnClickListener(this);
                view.FindViewById(Resource.Id.fabAdd).SetOnClickListener(this);
                view.FindViewById(Resource.Id.fabAddImage).SetOnClickListener(this);

                // With a threshold of 1, suggestions appear after the first typed character.
                actvPartyCode.Threshold = 1;
                // Offers the current customer's party codes, with blanks dropped, duplicates
                // removed and the rest sorted. For example, "B", "A", "" and "A" give "A" and "B".
                actvPartyCode.Adapter = new AutoAdapter(Activity, Android.Resource.Layout.SimpleDropDownItem1Line, MainApplication.dataService.GetOCustomerPartyFormCustomerWise(Utilities.CustomerID).Select(x => x.PartyCode).Where(x => !string.IsNullOrEmpty(x)).Distinct().OrderBy(x => x).ToList());
                actvSubPartyCode.Threshold = 1;
                // The enum member is passed as its GetHashCode value, which for an int-based enum
                // equals its numeric value. Unlike the party codes, these names are not
                // deduplicated and blanks are not removed.
                actvSubPartyCode.Adapter = new AutoAdapter(Activity, Android.Resource.Layout.SimpleDropDownItem1Line, MainApplication.dataService.GetParchuranOrderPartyName(enumParchuranOrder.Yes.GetHashCode()).Select(x => x.PartyName).OrderBy(x => x).ToList());

                recyclerViewItem.SetLayoutManager(new LinearLayoutManager(Activity));
                // Photos scroll sideways in a single row.
                recyclerViewImages.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Horizontal, false));
                // Runs after the layout managers are set, because LoadData attaches the adapters
                // to these same recycler views.
                LoadData();
                FastScroller fastScroller = view.FindViewById<FastScroller>(Resource.Id.fastscroller);
                fastScroller.SetRecyclerView(recyclerViewItem);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Reads the saved exhibition order back, or starts a new one.
        /// </summary>
        void LoadData()
        {
            // Only the first stored header is used, so at most one exhibition order is in progress
            // at a time.
            exhibitionOrder = MainApplication.dataService.GetExhibitionOrder().FirstOrDefault();
            if (exhibitionOrder == null)
            {
                // A new order gets a fresh GUID, and ReadForm and SaveData copy it onto the
                // detail, lines and photos.
                exhibitionOrder = new ExhibitionOrder() { OrderGuid = Guid.NewGuid().ToString() };
            }
            exOrderDetail = MainApplication.dataService.GetExOrderDetail().FirstOrDefault();
            if (exOrderDetail == null)
            {
                exOrderDetail = new ExOrderDetail();
            }
            itemList = MainApplication.dataService.GetOExhItem();
            // Both photo lists are rebuilt from scratch, so calling LoadData again (as
            // ClearAllDetail does) does not duplicate entries.
            imageList = new List<Android.Net.Uri>();
            UploadedImageList = new List<string>();
            foreach (var image in MainApplication.dataService.GetOExhImages())
            {
                var uri = Android.Net.Uri.Parse(image.ImageUrl);
                imageList.Add(uri);
                // A bare file name is an image already on the server; a device path still has to
                // be uploaded.
                if (!uri.Path.Contains("/"))
                {
                    UploadedImageList.Add(uri.Path);
                }
            }
            if (itemList.Count > 0)
            {
                // The next added line continues with the last line's design code. When there are
                // no lines, the current value is kept, which is why ClearAllDetail empties it
                // first.
                NewDesignCode = itemList[itemList.Count - 1].OC;
            }

            actvPartyCode.Text = exOrderDetail.PartyCode;
            actvSubPartyCode.Text = exOrderDetail.Extra3;
            SetValue(Resource.Id.tilPartyName, exOrderDetail.PartyName);
            SetValue(Resource.Id.tilImpNote, exOrderDetail.ImpNote);
            SetValue(Resource.Id.til_comment, exhibitionOrder.Comment);
            // The date is shown as an unpadded day-month-year, which is the same form ReadForm
            // parses back with "d-M-yyyy". Day 5 of month 3 appears as "5-3-" followed by the
            // year. Without a date, the text "Date" is shown.
            etDeliveryDate.Text = exOrderDetail.DeliveryDate.HasValue ? exOrderDetail.DeliveryDate.Value.Day + "-" + exOrderDetail.DeliveryDate.Value.Month + "-" + exOrderDetail.DeliveryDate.Value.Year : "Date";

            // New adapters are built on every load, so they always receive the lists just read.
            categoryAdapter = new ExOrderCategoryAdapter(this, Activity, itemList, recyclerViewItem, MainApplication.dataService.GetOProductDesignCodeList());
            recyclerViewItem.SetAdapter(categoryAdapter);
            imageAdapter = new ExOrderImageAdapter(this, Activity, imageList, recyclerViewImages);
            recyclerViewImages.SetAdapter(imageAdapter);
        }

        string Value(int tilId)
        {
            // Returns the trimmed text of the EditText inside the given TextInputLayout, found
            // under rootView.
            return rootView.FindViewById<TextInputLayout>(tilId).EditText.Text.Trim();
        }

        void SetValue(int tilId, string value)
        {
            // A null value is shown as an empty field.
            rootView.FindViewById<TextInputLayout>(tilId).EditText.Text = value ?? "";
        }

        /// <summary>
        /// Copies the header fields into the order and its detail.
        /// </summary>
        void ReadForm()
        {
            exOrderDetail.PartyCode = actvPartyCode.Text.Trim();
            exOrderDetail.Extra3 = actvSubPartyCode.Text.Trim();
            exOrderDetail.PartyName = Value(Resource.Id.tilPartyName);
            exOrderDetail.ImpNote = Value(Resource.Id.tilImpNote);
            exhibitionOrder.Comment = Value(Resource.Id.til_comment);
            DateTime deliveryDate;
            // The placeholder "Date", or any text not in d-M-yyyy form, fails this parse, and the
            // detail keeps its previous DeliveryDate.
            if (DateTime.TryParseExact(etDeliveryDate.Text, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out deliveryDate))
            {
                exOrderDetail.DeliveryDate = deliveryDate;
            }
            // Links the detail to the header, so the pair can be matched after a reload.
            exOrderDetail.OrderGuid = exhibitionOrder.OrderGuid;
        }

        /// <summary>
        /// Saves the whole exhibition order to the device and reports whether that worked, so the
        /// screen is left only after a successful save.
        /// </summary>
        public bool SaveData()
        {
            try
            {
                // The form is read first, so the saved header and detail hold what is on screen.
                ReadForm();
                MainApplication.dataService.SaveExhibitionOrder(exhibitionOrder);
                MainApplication.dataService.SaveExOrderDetail(exOrderDetail);
                foreach (var item in itemList)
                {
                    // Each line is stamped with the header's GUID before it is written.
                    item.OrderGuid = exhibitionOrder.OrderGuid;
                }
                // The lines are replaced as a whole, so removed lines do not come back.
                MainApplication.dataService.ClearOExhItem();
                MainApplication.dataService.SaveOExhItem(itemList, true);
                // Photos are replaced as a whole, like the lines. For a photo loaded as a bare
                // file name, uri.Path is that name, so it is stored unchanged.
                MainApplication.dataService.ClearOExhImages();
                foreach (var uri in imageList)
                {
                    MainApplication.dataService.SaveOExhImages(new OExhImages { OrderGuid = exhibitionOrder.OrderGuid, ImageUrl = uri.Path });
                }
                Toast.MakeText(Context, "Exhibition order saved.", ToastLength.Short).Show();
                return true;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                Toast.MakeText(Context, "Exhibition order could not be saved.", ToastLength.Long).Show();
                // A false result makes SendOrder stop before any checks or sending.
                return false;
            }
        }

        /// <summary>
        /// Removes everything: header, lines and photos, here and in the Exhibition tables.
        /// </summary>
        public void ClearAllDetail()
        {
            try
            {
                MainApplication.dataService.ClearExhibitionOrder();
                MainApplication.dataService.ClearExOrderDetail();
                MainApplication.dataService.ClearOExhItem();
                MainApplication.dataService.ClearOExhImages();
                // Cleared before LoadData, because LoadData only overwrites this value when stored
                // lines exist, and there are none after clearing.
                NewDesignCode = string.Empty;
                // With the tables empty, LoadData starts a new header with a new GUID and attaches
                // new, empty adapters.
                LoadData();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Removes only the design lines; the party details and photos stay.
        /// </summary>
        public void ClearProducts()
        {
            try
            {
                // The list is cleared in place, and the adapter's filter is then called with empty
                // text, the same call OnClick makes after adding a line.
                itemList.Clear();
                MainApplication.dataService.ClearOExhItem();
                categoryAdapter.filter("");
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// The line adapter compares against lower-cased fields, so the text is lower-cased here.
        /// </summary>
        public void FilterEvent(string newText)
        {
            // categoryAdapter stays null until LoadData runs, so a filter request arriving earlier
            // is ignored.
            if (categoryAdapter != null)
            {
                categoryAdapter.filter(string.IsNullOrEmpty(newText) ? "" : newText.ToLower());
            }
        }

        /// <summary>
        /// The crop result becomes a new photo of the order.
        /// </summary>
        public void AddImage(Android.Net.Uri uri)
        {
            // The photo is only held in memory here. It reaches the device tables on the next
            // SaveData.
            imageList.Add(uri);
            imageAdapter.NotifyDataSetChanged();
            // Scrolls to the photo just added, which is now the last item.
            recyclerViewImages.ScrollToPosition(imageList.Count - 1);
        }

        public void OnClick(View v)
        {
            try
            {
                switch (v.Id)
                {
                    case Resource.Id.fabAdd:
                        // A new line starts with the last design code used and one piece.
                        itemList.Add(new OExhItem { OC = NewDesignCode, Qty = 1 });
                        // Called with empty text after a line is added, as in ClearProducts.
                        categoryAdapter.filter("");
                        recyclerViewItem.ScrollToPosition(itemList.Count - 1);
                        break;
                    case Resource.Id.fabAddImage:
                        // Start is given the host Activity, so the cropper's result is delivered
                        // to that activity rather than directly to this fragment.
                        CropImage.Activity().SetGuidelines(CropImageView.Guidelines.On).SetAllowRotation(true).SetAllowFlipping(true).SetMultiTouchEnabled(true).Start(Activity);
                        break;
                    case Resource.Id.etDeliveryDate:
                        // The picker receives the delivery date TextView it is meant to write
                        // into.
                        new DatePickerFragment(etDeliveryDate).Show(Activity.FragmentManager, "DatePicker");
                        break;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Finds the product of a line. The style number is the design number without its design
        /// code, compared as a number, so "12" matches design "AB0012" of code "AB".
        /// </summary>
        OProductGPList FindProduct(OExhItem item)
        {
            int styleNo;
            // A line with no design code, or with a style number that is not a whole number (such
            // as "12A"), has no product.
            if (string.IsNullOrEmpty(item.OC) || !int.TryParse(item.StyleNo, out styleNo))
                return null;
            foreach (var designNo in MainApplication.dataService.GetOProductDesignNoList(item.OC))
            {
                int number;
                // Upper-casing both sides makes the removal of the design code case-insensitive.
                // For example, "ab0012" with code "AB" becomes "0012", which parses as 12. Design
                // numbers that do not leave a pure number are skipped.
                if (int.TryParse(designNo.ToUpper().Replace(item.OC.ToUpper(), ""), out number) && number == styleNo)
                {
                    var product = MainApplication.dataService.IsOProductGPDesignNo(designNo);
                    // A match is accepted only if a product with a positive ID exists. Otherwise
                    // the search moves on to the next design number.
                    if (product != null && product.ID > 0)
                        return product;
                }
            }
            return null;
        }

        /// <summary>
        /// Sends the exhibition as an order (a draft when isDraft is true). Every line must be a
        /// known design; otherwise nothing is sent and the unknown lines are named. The order is
        /// stored as pending first, so offline it goes out with the next send. This is async void,
        /// so exceptions are caught here.
        /// </summary>
        public async void SendOrder(bool isDraft)
        {
            try
            {
                // Saving comes first, so the form is kept on the device even when one of the
                // checks below stops the send.
                if (!SaveData())
                    return;
                if (itemList.Count == 0)
                {
                    Toast.MakeText(Context, "Please add at least one design.", ToastLength.Long).Show();
                    return;
                }
                // PartyCode here is the trimmed text that ReadForm copied from the picker during
                // SaveData.
                if (string.IsNullOrEmpty(exOrderDetail.PartyCode))
                {
                    tilPartyCode.Error = "Party code cannot be empty.";
                    return;
                }
                // Clears any error left from an earlier attempt once the party code is present.
                tilPartyCode.ErrorEnabled = false;

                var invalid = new List<string>();
                foreach (var item in itemList)
                {
                    var product = FindProduct(item);
                    // Every line gets a fresh IsValid flag and message on each attempt, so a line
                    // that has since been corrected loses its old error.
                    item.IsValid = product != null;
                    item.Message = product != null ? "" : "Design not found";
                    if (product != null)
                    {
                        // The product's ID and its three weights are copied onto the line, and the
                        // order item is built from these values later.
                        item.FSID = product.ID;
                        item.Weight = product.Weight;
                        item.Weight2 = product.Weight2;
                        item.Weight3 = product.Weight3;
                    }
                    else
                    {
                        // Unknown lines are named as design code plus style number. For example,
                        // "AB" and "12" are shown as "AB12".
                        invalid.Add(item.OC + item.StyleNo);
                    }
                }
                if (invalid.Count > 0)
                {
                    // The lines are stored again so their IsValid flags and messages are kept.
                    // They still carry the header GUID set by SaveData.
                    MainApplication.dataService.ClearOExhItem();
                    MainApplication.dataService.SaveOExhItem(itemList, true);
                    Toast.MakeText(Context, "Invalid design: " + string.Join(", ", invalid), ToastLength.Long).Show();
                    return;
                }

                // The loader is hidden either after sending or in the catch block.
                ShowLoader();
                // The order gets its own new GUID, separate from the exhibition's GUID. The items,
                // detail and photos below are all keyed to it.
                var order = new Order()
                {
                    OrderGuid = Guid.NewGuid().ToString(),
                    OrderNo = "",
                    UserID = GlobalVariable.commanRequest.UserID,
                    CustomerID = Utilities.CustomerID,
                    Comment = exhibitionOrder.Comment,
                    IsDraft = isDraft,
                    OrderStatusId = 0,
                    IsExhibition = true,
                    OrderDate = DateTime.Now
                };

                var orderItems = new List<OrderItem>();
                // Serial numbers follow the list order and start at 1.
                int srNo = 1;
                foreach (var item in itemList)
                {
                    orderItems.Add(new OrderItem()
                    {
                        OrderGuid = order.OrderGuid,
                        FSID = item.FSID,
                        ProductType = item.ProductType > 0 ? item.ProductType : 3,
                        Qty1 = item.Qty,
                        Qty2 = item.Qty2,
                        Qty3 = item.Qty3,
                        Weight = item.Weight,
                        Weight2 = item.Weight2,
                        Weight3 = item.Weight3,
                        SrNo = srNo++,
                        Comment = item.Comment
                    });
                }

                // The detail is copied field by field. Fields this form does not edit come across
                // exactly as they were stored.
                var orderDetail = new OrderDetail()
                {
                    OrderGuid = order.OrderGuid,
                    OrderDate = exOrderDetail.OrderDate,
                    CashDate = exOrderDetail.CashDate,
                    DeliveryDate = exOrderDetail.DeliveryDate,
                    PartyCode = exOrderDetail.PartyCode,
                    Extra3 = exOrderDetail.Extra3,
                    PartyName = exOrderDetail.PartyName,
                    JewellersName = exOrderDetail.JewellersName,
                    Note1 = exOrderDetail.Note1,
                    PartyAddress = exOrderDetail.PartyAddress,
                    State = exOrderDetail.State,
                    City = exOrderDetail.City,
                    AttachedFile = exOrderDetail.AttachedFile,
                    AttachedFile2 = exOrderDetail.AttachedFile2,
                    ReferenceBy = exOrderDetail.ReferenceBy,
                    PartyTouch = exOrderDetail.PartyTouch,
                    PartyStamp = exOrderDetail.PartyStamp,
                    DallavelTouch = exOrderDetail.DallavelTouch,
                    DallavelStamp = exOrderDetail.DallavelStamp,
                    OPStampImageUrl = exOrderDetail.OPStampImageUrl,
                    DallavelStampImageUrl = exOrderDetail.DallavelStampImageUrl,
                    PartyEmail = exOrderDetail.PartyEmail,
                    PartyPhone = exOrderDetail.PartyPhone,
                    GRLength1 = exOrderDetail.GRLength1,
                    GRLength2 = exOrderDetail.GRLength2,
                    LRLength1 = exOrderDetail.LRLength1,
                    LRLength2 = exOrderDetail.LRLength2,
                    BLLength = exOrderDetail.BLLength,
                    GBlLength = exOrderDetail.GBlLength,
                    LatakanDetail = exOrderDetail.LatakanDetail,
                    LoopDetail = exOrderDetail.LoopDetail,
                    PatchBhungaliDetail = exOrderDetail.PatchBhungaliDetail,
                    Kundan = exOrderDetail.Kundan,
                    IsHm = exOrderDetail.IsHm,
                    AdDetail = exOrderDetail.AdDetail,
                    AdNana = exOrderDetail.AdNana,
                    AdMotaColor = exOrderDetail.AdMotaColor,
                    RohdiumType = exOrderDetail.RohdiumType,
                    MinaDetail = exOrderDetail.MinaDetail,
                    ImpNote = exOrderDetail.ImpNote,
                    PartyTouchMaster = exOrderDetail.PartyTouchMaster,
                    PartyStampMaster = exOrderDetail.PartyStampMaster,
                    DallavelTouchMaster = exOrderDetail.DallavelTouchMaster,
                    DallavelStampMaster = exOrderDetail.DallavelStampMaster
                };

                // The order, its items and its detail are stored before the exhibition tables are
                // cleared, so the order stays on the device as pending.
                MainApplication.dataService.SaveOrderList(order);
                MainApplication.dataService.SaveOrderItemList(orderItems);
                MainApplication.dataService.SaveOrderDetailList(orderDetail);
                // Photos already on the server go by their file name; the others by their device
                // path, which the sender uploads.
                foreach (var uri in imageList)
                {
                    MainApplication.dataService.SaveOrderImages(new OrderImages { OrderGuid = order.OrderGuid, ImageUrl = uri.Path });
                }

                // The exhibition has become an order, so its tables are emptied.
                MainApplication.dataService.ClearExhibitionOrder();
                MainApplication.dataService.ClearExOrderDetail();
                MainApplication.dataService.ClearOExhItem();
                MainApplication.dataService.ClearOExhImages();
                // OrderPlaced is set before sending, right after the order is stored.
                Utilities.OrderPlaced = true;

                // SendSavedOrder returns the text shown to the user, and the activity closes after
                // it is displayed.
                string message = SendSavedOrder(isDraft);
                HideLoader();
                Toast.MakeText(Context, message, ToastLength.Long).Show();
                Activity.Finish();
            }
            catch (Exception ex)
            {
                // The loader is hidden on every failure path, so it is not left on screen. The
                // error is then reported to App Center.
                HideLoader();
                Crashes.TrackError(ex);
            }
        }
    }
}
