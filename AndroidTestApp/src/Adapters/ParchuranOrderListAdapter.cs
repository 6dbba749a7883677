/*
 * Backs a RecyclerView list of special orders from the local store. Each order's details, computed
 * totals, approval status and two remote images are bound into recycled row holders. The full list
 * given at construction is kept next to a filtered view, which filter replaces and every row
 * lookup reads. Product records are read once from the local data service and supply design
 * numbers, photos and variant names. Row taps open a large image, a delete confirmation or an edit
 * dialog; delete and edit call the server first, and only on success change the local store and
 * the in-memory order. The edit dialog shares its photo views and pending photo through static
 * fields, which SetImage fills and which are reset when the dialog opens, is sent or is cancelled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using AndroidTestApp.FastScroll;
using AndroidTestApp.Fragments;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using Microsoft.AppCenter.Crashes;
using Xamarin.Android.ImageCropper;

namespace AndroidTestApp.Adapters
{
    /// <summary>
    /// Rows of the special single-piece orders kept locally. Each row shows the design, party,
    /// KT, the filling, setting and other notes, quantities and weights, the approval state and
    /// the reference photo. An order can be changed (UpdateParchuranOrder) or deleted
    /// (DeleteParchuranOrder) on the server, and the local copy follows.
    /// </summary>
    public class ParchuranOrderListAdapter : BaseRecyclerAdapter
    {
        /// <summary>
        /// context supplies inflaters, resources, toasts and dialog themes. fragment receives the
        /// large-image and refresh requests and hosts the crop activity.
        /// </summary>
        Context context;
        ParchuranOrderFragment fragment;
        /// <summary>
        /// orderList is what rows and taps index into. It starts as the same list object as
        /// ActualOrderList and only becomes a separate list when filter builds one with ToList.
        /// ActualOrderList always keeps the unfiltered set.
        /// </summary>
        List<ParchuranOrder> orderList;
        List<ParchuranOrder> ActualOrderList;
        /// <summary>
        /// Used to map a tapped row view back to its current adapter position.
        /// </summary>
        RecyclerView recyclerView;
        /// <summary>
        /// Products of the listed orders keyed by ID, read once when the adapter is made.
        /// </summary>
        Dictionary<int, OProductGPList> products = new Dictionary<int, OProductGPList>();
        /// <summary>
        /// One progress dialog, created lazily by ShowLoader and reused for every server call this
        /// adapter makes.
        /// </summary>
        Android.App.ProgressDialog progress;

        /// <summary>
        /// These static fields hold the views of the open update dialog, so that the crop result
        /// delivered to the activity can reach them through SetImage without an adapter instance.
        /// </summary>
        public static ImageView ivReferenceImage, ivReferenceRemove;
        /// <summary>
        /// SetImage sets this; it is cleared when the dialog opens, when the photo is removed,
        /// after a send and on cancel. The submit handler uploads imageUri only while it is true.
        /// </summary>
        public static bool IsImageAdded = false;
        public static Android.Net.Uri imageUri;

        /// <summary>
        /// Product IDs go through Distinct so each product is asked for once; for example, orders
        /// on products 7, 7 and 9 request [7, 9]. If the lookup throws, the error is tracked and
        /// the dictionary stays as far as it was filled. The affected rows then show an empty
        /// design number and no product photo.
        /// </summary>
        public ParchuranOrderListAdapter(ParchuranOrderFragment _fragment, Context _context, List<ParchuranOrder> _orderList, RecyclerView _recyclerView)
        {
            fragment = _fragment;
            context = _context;
            orderList = _orderList;
            ActualOrderList = _orderList;
            recyclerView = _recyclerView;
            try
            {
                foreach (var product in MainApplication.dataService.GetOProductGPExList(_orderList.Select(x => x.ProductID).Distinct().ToList()))
                {
                    // When the service returns the same ID twice, the first record is kept,
                    // because Dictionary.Add would throw on a repeated key.
                    if (!products.ContainsKey(product.ID))
                        products.Add(product.ID, product);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Shows the cropped photo in the open update dialog and marks it for upload when the
        /// change is sent.
        /// </summary>
        public static void SetImage(Android.Net.Uri uri)
        {
            // The remove icon appears only once a photo is present. Its handler in
            // ShowUpdateDialog reverses all four of these assignments.
            ivReferenceImage.SetImageURI(uri);
            ivReferenceRemove.Visibility = ViewStates.Visible;
            IsImageAdded = true;
            imageUri = uri;
        }

        public override int ItemCount
        {
            // Counts the filtered view, so the RecyclerView shows only matching rows.
            get { return orderList.Count; }
        }

        /// <summary>
        /// An empty text restores the full list. Otherwise a row is kept when its design number,
        /// customer code, sub-party or KT contains the text, ignoring case.
        /// </summary>
        public void filter(string searchText)
        {
            try
            {
                // The full list is assigned back as the same object, not a copy, so orderList and
                // ActualOrderList are again identical.
                if (string.IsNullOrEmpty(searchText))
                {
                    orderList = ActualOrderList;
                }
                else
                {
                    // The search text is lowered once and each field is lowered before Contains,
                    // which makes the match ignore case; for example, "ab" keeps a design "XAB12"
                    // and a KT "ab-1". Empty or null customer code, sub-party and KT are skipped,
                    // so ToLower never runs on null. GetDesignNo returns "" when there is no
                    // product, so that branch needs no guard.
                    string text = searchText.ToLower();
                    orderList = ActualOrderList.Where(x => GetDesignNo(x).ToLower().Contains(text)
                        || (!string.IsNullOrEmpty(x.CustomerCode) && x.CustomerCode.ToLower().Contains(text))
                        || (!string.IsNullOrEmpty(x.Extra3) && x.Extra3.ToLower().Contains(text))
                        || (!string.IsNullOrEmpty(x.Kt) && x.Kt.ToLower().Contains(text))).ToList();
                }
                // A full refresh is used because any number of rows may have appeared or vanished.
                NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Returns the product's design number, or "" when the product was not loaded or has none.
        /// Callers can therefore lower, compare and show it without null checks.
        /// </summary>
        string GetDesignNo(ParchuranOrder order)
        {
            if (products.ContainsKey(order.ProductID) && !string.IsNullOrEmpty(products[order.ProductID].DesignNo))
                return products[order.ProductID].DesignNo;
            return "";
        }

        /// <summary>
        /// Approved orders show as approved. A refusal leaves IsApproved false with an approver
        /// set, and the reason in Comment. Anything else is still pending.
        /// </summary>
        string GetStatus(ParchuranOrder order)
        {
            // Approval is checked first, so an approved order reads "Approved" whatever ApprovedBy
            // and Comment hold.
            if (order.IsApproved)
                return "Approved";
            // Example: IsApproved false, ApprovedBy 4 and Comment "size" give "Rejected (Reason:
            // size)"; with an empty comment the text is just "Rejected". ApprovedBy of 0 or below
            // falls through to "Pending".
            if (order.ApprovedBy > 0)
                return "Rejected" + (string.IsNullOrEmpty(order.Comment) ? "" : " (Reason: " + order.Comment + ")");
            return "Pending";
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // The cast relies on OnCreateViewHolder, which creates only ParchuranOrderHolder
                // instances. Any exception during binding is tracked by the catch below, and the
                // rest of the row is not updated.
                var view = holder as ParchuranOrderHolder;
                ParchuranOrder item = orderList[position];
                // null when the product was not found or the constructor's lookup failed; the
                // photo branch below checks it.
                OProductGPList product = products.ContainsKey(item.ProductID) ? products[item.ProductID] : null;

                // The serial number is the 1-based position in the current, possibly filtered
                // list, so numbering starts again from 1 after a search.
                view.srNo.Text = (position + 1).ToString();
                view.tvDesignCode.Text = GetDesignNo(item);
                // Uses a 12-hour clock with an AM/PM marker.
                view.orderDate.Text = item.OrderDate.ToString("dd/MM/yyyy hh:mm tt");
                view.tvCustomerCode.Text = "Customer: " + item.CustomerCode;
                view.tvSubTitle.Text = "Sub party: " + item.Extra3;
                view.tvKT.Text = "KT: " + item.Kt;
                view.tvFilling.Text = "Filling: " + item.Filling;
                view.tvSettingType.Text = "Setting: " + item.Setting;
                view.tvComment.Text = "Other: " + item.Other;
                // Quantities of the three variants, then the weight of the whole order, for
                // example 2 pieces at 3.5 and 1 at 4 give "Q: 3" and "Wt: 11.000".
                int totalQty = item.Qty + item.Qty2 + item.Qty3;
                // Each variant's quantity is multiplied by its own per-piece weight, so a variant
                // with quantity 0 adds nothing to the total.
                double totalWeight = (item.Qty * item.Weight) + (item.Qty2 * item.Weight2) + (item.Qty3 * item.Weight3);
                view.tvQty.Text = "Q: " + totalQty.ToString();
                // The number format for the total comes from a string resource, not from code.
                view.tvWeight.Text = "Wt: " + string.Format(context.GetString(Resource.String.f3), totalWeight);
                view.statusView.Text = GetStatus(item);

                // Both branches set visibility, because a recycled holder may still show the
                // previous row's photo or spinner.
                if (product != null && !string.IsNullOrEmpty(product.ImageName))
                {
                    // The product photo passes the row spinner so loading shows; the reference
                    // photo below passes null and shows no spinner.
                    DisplayImage(string.Format(GlobalVariable.GPImageUrl, product.ImageName), view.orderImg, view.progressBar);
                    view.orderImg.Visibility = ViewStates.Visible;
                }
                else
                {
                    view.orderImg.Visibility = ViewStates.Gone;
                    view.progressBar.Visibility = ViewStates.Gone;
                }

                // The reference photo is the file uploaded with the order.
                if (!string.IsNullOrEmpty(item.Filename))
                {
                    DisplayImage(string.Format(GlobalVariable.ReferenceImageUrl, item.Filename), view.orderImgReference, null);
                    view.orderImgReference.Visibility = ViewStates.Visible;
                }
                else
                {
                    // Hiding the view clears a photo left from another row when the holder is
                    // reused.
                    view.orderImgReference.Visibility = ViewStates.Gone;
                }

                // Handlers are attached once per holder, and each one looks its row up again when
                // tapped, because the holder is rebound to other rows.
                if (!view.ivDelete.HasOnClickListeners)
                {
                    // Checking only ivDelete stands for all four handlers, since they are attached
                    // together in this block. Attaching them on every bind would stack duplicates
                    // and run each action several times per tap.
                    view.orderImg.Click += (a, b) =>
                    {
                        // GetChildPosition gives the row's adapter position at tap time; a
                        // negative result means the view is not bound to a row, and the tap is
                        // ignored. Reading orderList here, rather than a captured item, respects
                        // any filter applied since the row was bound.
                        int pos = recyclerView.GetChildPosition(view.ItemView);
                        if (pos < 0)
                            return;
                        var order = orderList[pos];
                        // Without a loaded product there is no photo name, so the tap does
                        // nothing.
                        if (products.ContainsKey(order.ProductID))
                            fragment.ShowLargeImage(string.Format(GlobalVariable.GPImageUrl, products[order.ProductID].ImageName));
                    };

                    view.orderImgReference.Click += (a, b) =>
                    {
                        int pos = recyclerView.GetChildPosition(view.ItemView);
                        if (pos < 0)
                            return;
                        fragment.ShowLargeImage(string.Format(GlobalVariable.ReferenceImageUrl, orderList[pos].Filename));
                    };

                    view.ivDelete.Click += (a, b) =>
                    {
                        int pos = recyclerView.GetChildPosition(view.ItemView);
                        if (pos < 0)
                            return;
                        // Nothing changes until the user confirms in the dialog DeleteOrder opens.
                        DeleteOrder(orderList[pos]);
                    };

                    view.ivAction.Click += (a, b) =>
                    {
                        int pos = recyclerView.GetChildPosition(view.ItemView);
                        if (pos < 0)
                            return;
                        // ShowUpdateDialog gets the same ParchuranOrder object the lists hold, so
                        // the edits it makes on success show up in both lists.
                        ShowUpdateDialog(orderList[pos]);
                    };
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Loads one image through the shared loader. The spinner, when given, shows while it
        /// loads; a file missing on the server is recorded as a failed image.
        /// </summary>
        void DisplayImage(string url, ImageView imageView, ProgressBar progressBar)
        {
            // The four callbacks handle a finished load (with bitmap), the start of loading, a
            // failure (with reason) and a final case that only hides the spinner and drops the
            // cache entry.
            MainApplication.imageLoader.DisplayImage(url, imageView, new ImageLoadingListener((imageURL, view1, bitmap) =>
            {
                // A finished load removes the URL from the disk cache and from the saved
                // failed-image list, so a file that once failed and now loads is no longer
                // recorded.
                MainApplication.imageLoader.DiskCache.Remove(imageURL);
                if (progressBar != null)
                    progressBar.Visibility = ViewStates.Gone;
                MainApplication.dataService.RemoveFailedImages(imageURL);
            }, (imageURL, view1) =>
            {
                if (progressBar != null)
                    progressBar.Visibility = ViewStates.Visible;
            }, (imageURL, view1, failReason) =>
            {
                if (progressBar != null)
                    progressBar.Visibility = ViewStates.Gone;
                // Only a missing file is recorded as failed; any other failure cause just hides
                // the spinner.
                if (failReason.Cause is Java.IO.FileNotFoundException)
                {
                    MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                }
            }, (imageURL, view1) =>
            {
                // Like the finished case, this drops the disk cache entry and hides the spinner,
                // but leaves the failed-image record as it is.
                MainApplication.imageLoader.DiskCache.Remove(imageURL);
                if (progressBar != null)
                    progressBar.Visibility = ViewStates.Gone;
            }));
        }

        /// <summary>
        /// After confirmation the order is deleted on the server first. Only when the server
        /// agrees is the local copy removed and the list rebuilt.
        /// </summary>
        void DeleteOrder(ParchuranOrder order)
        {
            // The dialog only collects the choice. All the work runs in the async Delete handler,
            // and Cancel does nothing.
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(context, Resource.Style.MyAlertDialogStyle);
            alert.SetTitle("Confirm delete");
            alert.SetMessage("Are you sure you want to delete this order?");
            alert.SetPositiveButton("Delete", async (s, e) =>
            {
                try
                {
                    // The connection check runs before the loader, so an offline tap shows a toast
                    // and changes nothing.
                    if (!Utilities.IsInternetConnection(context))
                    {
                        Toast.MakeText(context, "No internet connection.", ToastLength.Long).Show();
                        return;
                    }
                    ShowLoader();
                    var request = new DeleteParchuranOrderRequest
                    {
                        UniqueGUID = order.UniqueGUID
                    };
                    // The method name and serialized request are written to a local file before
                    // the call, so each delete attempt leaves its request on record.
                    Utilities.WriteToFile(AppMethods.DeleteParchuranOrder + "\n" + DataSerializer.Serialize(request), context);
                    var response = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.DeleteParchuranOrder, request);
                    HideLoader();
                    // A null response and a failed response without a message both end in the
                    // generic toast; a server message is shown after "Something went wrong!".
                    if (response != null && response.IsSuccess)
                    {
                        // The local store removal uses UniqueGUID, the same key the server request
                        // carried.
                        MainApplication.dataService.RemoveParchuranOrderList(order.UniqueGUID);
                        Toast.MakeText(context, "Order has been deleted successfully.", ToastLength.Long).Show();
                        // The row goes at once; the fragment shows its empty view when none is left.
                        ActualOrderList.Remove(order);
                        // With no filter active, both fields hold the same list, so this second
                        // Remove finds nothing and returns false. With a filter, it removes the
                        // row from the filtered list.
                        orderList.Remove(order);
                        NotifyDataSetChanged();
                        fragment.RefreshList();
                    }
                    else if (response != null && !string.IsNullOrEmpty(response.Message))
                    {
                        Toast.MakeText(context, "Something went wrong! " + response.Message, ToastLength.Long).Show();
                    }
                    else
                    {
                        Toast.MakeText(context, "Something went wrong! Please try again later...", ToastLength.Long).Show();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including one from the service call, closes the loader so the
                    // screen is not left blocked. The error is tracked, and no toast is shown.
                    HideLoader();
                    Crashes.TrackError(ex);
                }
            });
            alert.SetNegativeButton("Cancel", (s, e) => { });
            alert.Create().Show();
        }

        /// <summary>
        /// Opens the special-order dialog filled with the order, so its party, KT, quantities,
        /// notes and reference photo can be changed and sent with UpdateParchuranOrder.
        /// </summary>
        void ShowUpdateDialog(ParchuranOrder order)
        {
            try
            {
                LayoutInflater li = LayoutInflater.From(context);
                // Inflated with a null parent because the AlertDialog supplies the container.
                var promptsView = li.Inflate(Resource.Layout.alert_parchuran_accessory, null);
                Android.App.AlertDialog.Builder alertDialogBuilder = new Android.App.AlertDialog.Builder(context, Resource.Style.DialogCustom);
                alertDialogBuilder.SetView(promptsView);

                Button btnSubmit = (Button)promptsView.FindViewById(Resource.Id.btnParOrderSubmit);
                TextView tvParDesignCode = (TextView)promptsView.FindViewById(Resource.Id.tvParDesignCode);
                EditText etParQuantity = (EditText)promptsView.FindViewById(Resource.Id.etParQuantity);
                TextView tvParWeight = (TextView)promptsView.FindViewById(Resource.Id.tvParWeight);
                TextView tvParType2 = (TextView)promptsView.FindViewById(Resource.Id.tvParType2);
                EditText etParType2Quantity = (EditText)promptsView.FindViewById(Resource.Id.etParType2Quantity);
                TextView tvParWeight2 = (TextView)promptsView.FindViewById(Resource.Id.tvParWeight2);
                TextView tvParType3 = (TextView)promptsView.FindViewById(Resource.Id.tvParType3);
                EditText etParType3Quantity = (EditText)promptsView.FindViewById(Resource.Id.etParType3Quantity);
                TextView tvParWeight3 = (TextView)promptsView.FindViewById(Resource.Id.tvParWeight3);
                TextView tvParFilling = (TextView)promptsView.FindViewById(Resource.Id.tvParFilling);
                TextView tvParSetting = (TextView)promptsView.FindViewById(Resource.Id.tvParSetting);
                TextView tvParOther = (TextView)promptsView.FindViewById(Resource.Id.tvParOther);
                AutoCompleteTextView actvPartyCode = (AutoCompleteTextView)promptsView.FindViewById(Resource.Id.actvPartyCode);
                AutoCompleteTextView actvSubPartyCode = (AutoCompleteTextView)promptsView.FindViewById(Resource.Id.actvSubPartyCode);
                AutoCompleteTextView actvKT = (AutoCompleteTextView)promptsView.FindViewById(Resource.Id.actvKT);
                // Opening the dialog points the static views at this dialog's widgets and clears
                // any photo left from an earlier dialog. SetImage and the submit handler then act
                // on this order only.
                ivReferenceImage = (ImageView)promptsView.FindViewById(Resource.Id.ivReferenceImage);
                ivReferenceRemove = (ImageView)promptsView.FindViewById(Resource.Id.ivReferenceRemove);
                IsImageAdded = false;
                imageUri = null;

                // The same suggestion lists as a new special order: the customer's party codes,
                // the saved sub-party names (type 1) and the saved KT names (type 2).
                List<string> partyCodes = MainApplication.dataService.GetOCustomerPartyFormCustomerWiseForParchuranOrder(Utilities.CustomerID).Select(x => x.PartyCode).OrderBy(x => x).ToList();
                List<string> subPartyCodes = MainApplication.dataService.GetParchuranOrderPartyName(enumParchuranOrder.Yes.GetHashCode()).Select(x => x.PartyName).OrderBy(x => x).ToList();
                List<string> KTs = MainApplication.dataService.GetParchuranOrderPartyName(2).Select(x => x.PartyName).OrderBy(x => x).ToList();
                // A threshold of 1 makes suggestions appear after the first typed character.
                actvPartyCode.Threshold = 1;
                actvPartyCode.Adapter = new AutoAdapter(context, Android.Resource.Layout.SimpleDropDownItem1Line, partyCodes);
                actvSubPartyCode.Threshold = 1;
                actvSubPartyCode.Adapter = new AutoAdapter(context, Android.Resource.Layout.SimpleDropDownItem1Line, subPartyCodes);
                actvKT.Threshold = 1;
                actvKT.Adapter = new AutoAdapter(context, Android.Resource.Layout.SimpleDropDownItem1Line, KTs);

                // The design number is shown read-only; the request keeps the order's ProductID.
                tvParDesignCode.Text = GetDesignNo(order);
                actvPartyCode.Text = order.CustomerCode;
                actvSubPartyCode.Text = order.Extra3;
                actvKT.Text = order.Kt;
                etParQuantity.Text = order.Qty.ToString();
                etParType2Quantity.Text = order.Qty2.ToString();
                etParType3Quantity.Text = order.Qty3.ToString();
                // The weights come from the order and are only shown; the request sends them back
                // unchanged.
                tvParWeight.Text = string.Format(context.GetString(Resource.String.weight_label_2), order.Weight);
                tvParWeight2.Text = string.Format(context.GetString(Resource.String.weight_label_2), order.Weight2);
                tvParWeight3.Text = string.Format(context.GetString(Resource.String.weight_label_2), order.Weight3);
                // An empty note shows its placeholder word, which EditNote and the submit handler
                // both treat as no text.
                tvParFilling.Text = string.IsNullOrEmpty(order.Filling) ? "Filling" : order.Filling;
                tvParSetting.Text = string.IsNullOrEmpty(order.Setting) ? "Setting" : order.Setting;
                tvParOther.Text = string.IsNullOrEmpty(order.Other) ? "Other" : order.Other;
                if (!string.IsNullOrEmpty(order.Filename))
                {
                    // The existing reference photo is shown, but IsImageAdded stays false, so it
                    // is not uploaded again unless a new crop replaces it.
                    DisplayImage(string.Format(GlobalVariable.ReferenceImageUrl, order.Filename), ivReferenceImage, null);
                }

                // The second and third variant rows are shown only when the design has them,
                // which its WDC lists as "A;B" or "A;B;C".
                string[] wdc = new string[0];
                if (products.ContainsKey(order.ProductID) && !string.IsNullOrEmpty(products[order.ProductID].WDC))
                {
                    // Spaces are removed before splitting, so "X ; Y ; Z" gives ["X", "Y", "Z"]:
                    // type 2 shows "Y" and type 3 shows "Z". The first entry is not used in this
                    // dialog. A WDC with no ';' gives one entry and hides both extra rows.
                    wdc = products[order.ProductID].WDC.Replace(" ", "").Split(';');
                }
                tvParType2.Text = wdc.Length > 1 ? wdc[1] : "";
                tvParType3.Text = wdc.Length > 2 ? wdc[2] : "";
                // Hidden rows still hold the quantities loaded from the order, and those values
                // are read and sent with the update.
                tvParType2.Visibility = etParType2Quantity.Visibility = tvParWeight2.Visibility = wdc.Length > 1 ? ViewStates.Visible : ViewStates.Gone;
                tvParType3.Visibility = etParType3Quantity.Visibility = tvParWeight3.Visibility = wdc.Length > 2 ? ViewStates.Visible : ViewStates.Gone;
                btnSubmit.Text = "Update Order";

                // These handlers belong to this dialog's own views, which are inflated fresh each
                // time, so they are attached once per dialog.
                tvParFilling.Click += (s, e) => { EditNote(tvParFilling, "Filling"); };
                tvParSetting.Click += (s, e) => { EditNote(tvParSetting, "Setting"); };
                tvParOther.Click += (s, e) => { EditNote(tvParOther, "Other"); };

                // The cropper reports back to the activity, which hands the photo to SetImage
                // while ivReferenceImage is set.
                ivReferenceImage.Click += (s, e) =>
                {
                    // The crop activity is started from the fragment's activity.
                    CropImage.Activity()
                        .SetGuidelines(CropImageView.Guidelines.On)
                        .SetMultiTouchEnabled(true)
                        .SetAllowRotation(true)
                        .SetAllowFlipping(true)
                        .Start(fragment.Activity);
                };
                ivReferenceRemove.Click += (s, e) =>
                {
                    IsImageAdded = false;
                    imageUri = null;
                    // Resets the preview to the platform upload icon. order.Filename is not
                    // cleared, so the update still sends the order's earlier file name.
                    ivReferenceImage.SetImageResource(Android.Resource.Drawable.IcMenuUpload);
                    ivReferenceRemove.Visibility = ViewStates.Gone;
                };

                // The dialog is created before the submit handler is attached, so the handler can
                // dismiss it on success.
                Android.App.AlertDialog alertD = alertDialogBuilder.Create();
                btnSubmit.Click += async (s, e) =>
                {
                    try
                    {
                        // Checks run in order: connection, then customer code, then KT. Each
                        // failure shows its toast and leaves the dialog open for correction.
                        if (!Utilities.IsInternetConnection(context))
                        {
                            Toast.MakeText(context, "No internet connection.", ToastLength.Long).Show();
                            return;
                        }
                        if (string.IsNullOrEmpty(actvPartyCode.Text))
                        {
                            Toast.MakeText(context, "Customer code cannot be empty.", ToastLength.Long).Show();
                            return;
                        }
                        if (string.IsNullOrEmpty(actvKT.Text))
                        {
                            Toast.MakeText(context, "KT cannot be empty.", ToastLength.Long).Show();
                            return;
                        }
                        ShowLoader();
                        // A new photo is uploaded first; without one the order keeps its file.
                        string fileName = order.Filename;
                        if (IsImageAdded && imageUri != null)
                        {
                            // The cropped image is read from the URI's file path, and its upload
                            // name is the last segment of that path; for example, a path ending
                            // "a/b/p1.jpg" is sent as "p1.jpg" appended to the upload method. If
                            // the upload returns nothing or an error, fileName stays the order's
                            // current file and the update still goes ahead.
                            using (FileStream fileStream = System.IO.File.Open(imageUri.Path, FileMode.Open))
                            {
                                var uploadResult = await GlobalVariable.ServiceCalls<UploadFile>(AppMethods.UploadImage + fileStream.Name.Split('/')[fileStream.Name.Split('/').Length - 1], fileStream);
                                if (uploadResult != null && string.IsNullOrEmpty(uploadResult.error))
                                {
                                    fileName = uploadResult.Filename;
                                }
                            }
                        }

                        // Fields the dialog cannot change are copied from the order. A note equal
                        // to its placeholder, ignoring case, is sent empty, so typing "filling"
                        // clears the note. An empty first quantity becomes 1 and empty second and
                        // third quantities become 0. Text that int.Parse rejects throws into the
                        // catch below, which stops the send without a toast.
                        var request = new ParchuranOrderRequest()
                        {
                            UniqueGUID = order.UniqueGUID,
                            ProductID = order.ProductID,
                            CustomerCode = actvPartyCode.Text,
                            SubPartyCode = actvSubPartyCode.Text,
                            Kt = actvKT.Text,
                            Filename = fileName,
                            Filling = tvParFilling.Text.ToLower() == "filling" ? "" : tvParFilling.Text,
                            Setting = tvParSetting.Text.ToLower() == "setting" ? "" : tvParSetting.Text,
                            Other = tvParOther.Text.ToLower() == "other" ? "" : tvParOther.Text,
                            Qty = string.IsNullOrEmpty(etParQuantity.Text) ? 1 : int.Parse(etParQuantity.Text),
                            Qty2 = string.IsNullOrEmpty(etParType2Quantity.Text) ? 0 : int.Parse(etParType2Quantity.Text),
                            Qty3 = string.IsNullOrEmpty(etParType3Quantity.Text) ? 0 : int.Parse(etParType3Quantity.Text),
                            OrderStatusId = order.OrderStatusId,
                            ProductType = order.ProductType,
                            SrNo = order.SrNo,
                            Comment = order.Comment,
                            IsActive = order.IsActive,
                            OrderDate = order.OrderDate,
                            Weight = order.Weight,
                            Weight2 = order.Weight2,
                            Weight3 = order.Weight3
                        };
                        Utilities.WriteToFile(AppMethods.UpdateParchuranOrder + "\n" + DataSerializer.Serialize(request), context);
                        var response = await GlobalVariable.ServiceCalls<ParchuranOrderResponse>(AppMethods.UpdateParchuranOrder, request);
                        HideLoader();
                        if (response != null && response.IsSuccess)
                        {
                            // On success the edited values are written into the same order object
                            // the lists hold, so the redraw below shows them without rebuilding
                            // the list. Weights and product stay as they were.
                            order.CustomerCode = request.CustomerCode;
                            order.Extra3 = request.SubPartyCode;
                            order.Kt = request.Kt;
                            order.Filename = request.Filename;
                            order.Filling = request.Filling;
                            order.Setting = request.Setting;
                            order.Other = request.Other;
                            order.Qty = request.Qty;
                            order.Qty2 = request.Qty2;
                            order.Qty3 = request.Qty3;
                            // The server's status replaces the local one only when the response
                            // carries a result.
                            if (response.Result != null)
                            {
                                order.OrderStatusId = response.Result.OrderStatusId;
                            }
                            MainApplication.dataService.SaveParchuranOrderList(order);
                            // A sub-party name not seen before is kept for the next order.
                            if (!string.IsNullOrEmpty(order.Extra3) && !subPartyCodes.Select(x => x.ToLower()).Contains(order.Extra3.ToLower()))
                            {
                                MainApplication.dataService.AddParchuranOrderPartyName(new ParchuranOrderPartyName
                                {
                                    PartyName = order.Extra3,
                                    Type = enumParchuranOrder.Yes.GetHashCode()
                                });
                            }
                            // Dismiss does not raise the cancel event, so the pending photo and
                            // the static view are cleared here as well.
                            IsImageAdded = false;
                            imageUri = null;
                            ivReferenceImage = null;
                            alertD.Dismiss();
                            Toast.MakeText(context, "Order has been updated successfully.", ToastLength.Long).Show();
                            NotifyDataSetChanged();
                        }
                        else if (response != null && !string.IsNullOrEmpty(response.Message))
                        {
                            Toast.MakeText(context, "Something went wrong! " + response.Message, ToastLength.Long).Show();
                        }
                        else
                        {
                            Toast.MakeText(context, "Something went wrong! Please try again later...", ToastLength.Long).Show();
                        }
                    }
                    catch (Exception ex)
                    {
                        HideLoader();
                        Crashes.TrackError(ex);
                    }
                };

                // Closing the dialog drops the pending photo, so a later crop is not sent to a
                // closed dialog.
                alertD.CancelEvent += (a, b) =>
                {
                    IsImageAdded = false;
                    imageUri = null;
                    ivReferenceImage = null;
                };
                alertD.Show();
            }
            catch (Exception ex)
            {
                // Errors while building the dialog, such as a failed suggestion lookup, are
                // tracked, and no dialog appears.
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Asks for the text of one note. A label still showing its placeholder word starts the
        /// box empty.
        /// </summary>
        void EditNote(TextView label, string word)
        {
            // The label passed in changes only on OK; Cancel or back leaves it as it was.
            LayoutInflater inflater = LayoutInflater.From(context);
            var promptView = inflater.Inflate(Resource.Layout.alert_qty_set_status, null);
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(context, Resource.Style.MyTheme_Dialog);
            builder.SetView(promptView);
            TextView tvTitle = (TextView)promptView.FindViewById(Resource.Id.tvTitle);
            tvTitle.Text = "Enter " + word + ":";
            EditText userInput = (EditText)promptView.FindViewById(Resource.Id.editTextDialogUserInput);
            userInput.Hint = word;
            // For example, a label showing "Setting" with word "Setting" opens an empty box, while
            // a label showing "Pave" opens with "Pave" filled in.
            userInput.Text = label.Text.ToLower() == word.ToLower() ? "" : label.Text;
            builder.SetCancelable(true)
                .SetPositiveButton("OK", (s, e) => { label.Text = userInput.Text; })
                .SetNegativeButton("Cancel", (s, e) => { });
            builder.Create().Show();
        }

        void ShowLoader()
        {
            // The dialog is created and shown the first time, and later shown again only when
            // hidden, so overlapping calls never stack loaders. SetCancelable(false) stops the
            // back key from closing it during a call.
            if (progress == null)
            {
                progress = new Android.App.ProgressDialog(context);
                progress.SetMessage(context.GetString(Resource.String.please_wait));
                progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                progress.Indeterminate = true;
                progress.SetCancelable(false);
                progress.Show();
            }
            else if (!progress.IsShowing)
            {
                progress.Show();
            }
        }

        void HideLoader()
        {
            // The dismiss is skipped only when no loader has been created yet.
            if (progress != null)
                progress.Dismiss();
        }

        public override string GetTextToShowInBubble(int pos)
        {
            // A position beyond the current list returns "" instead of throwing.
            if (orderList != null && orderList.Count > pos)
                return GetDesignNo(orderList[pos]);
            return "";
        }

        public override void ShowHideBubble(TextView bubble)
        {
            // The bubble is made visible on every call, with no condition.
            bubble.Visibility = ViewStates.Visible;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false: the parent supplies layout parameters, and the RecyclerView
            // attaches the view itself.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_row_parchuran_orderitem, parent, false);
            return new ParchuranOrderHolder(itemView);
        }

        private class ParchuranOrderHolder : RecyclerView.ViewHolder
        {
            public TextView srNo, tvDesignCode, orderDate, tvCustomerCode, tvSubTitle, tvKT, tvFilling, tvSettingType, tvComment, tvQty, tvWeight, statusView;
            public ImageView orderImg, orderImgReference, ivDelete, ivAction;
            public ProgressBar progressBar;

            /// <summary>
            /// Each view is looked up once per holder, so every later bind reuses these references
            /// instead of searching the layout again.
            /// </summary>
            public ParchuranOrderHolder(View view) : base(view)
            {
                srNo = view.FindViewById<TextView>(Resource.Id.srNo);
                tvDesignCode = view.FindViewById<TextView>(Resource.Id.tvDesignCode);
                orderDate = view.FindViewById<TextView>(Resource.Id.orderDate);
                tvCustomerCode = view.FindViewById<TextView>(Resource.Id.tvCustomerCode);
                tvSubTitle = view.FindViewById<TextView>(Resource.Id.tvSubTitle);
                tvKT = view.FindViewById<TextView>(Resource.Id.tvKT);
                tvFilling = view.FindViewById<TextView>(Resource.Id.tvFilling);
                tvSettingType = view.FindViewById<TextView>(Resource.Id.tvSettingType);
                tvComment = view.FindViewById<TextView>(Resource.Id.tvComment);
                tvQty = view.FindViewById<TextView>(Resource.Id.tvQty);
                tvWeight = view.FindViewById<TextView>(Resource.Id.tvWeight);
                statusView = view.FindViewById<TextView>(Resource.Id.statusView);
                orderImg = view.FindViewById<ImageView>(Resource.Id.orderImg);
                orderImgReference = view.FindViewById<ImageView>(Resource.Id.orderImgReference);
                ivDelete = view.FindViewById<ImageView>(Resource.Id.ivDelete);
                ivAction = view.FindViewById<ImageView>(Resource.Id.ivAction);
                progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            }
        }
    }
}
