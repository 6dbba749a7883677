/*
 * Shows the special orders as an expandable list, built from a list of PCOrder and a dictionary of
 * their PCOrderItem pieces keyed by OrderGuid. The constructor reads the product row of every
 * piece once, and child views, image taps and search all look up design numbers and images in that
 * cache. Group views total each order's pieces and read its received date from the data service;
 * child views show one piece and its two images. Android recycles views, so each tap handler is
 * attached once and maps its view back to the current row through packed list positions. filter
 * swaps the working list and dictionary while the Actual copies keep the full data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Fragments;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Utils;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Adapters
{
    /// <summary>
    /// Expandable list of the special (PC) orders: one group per order with its number, work
    /// order, category, totals, received date and PDF button, and one child per ordered piece with
    /// its design, party, KT, notes, quantities, weights and approval state.
    /// </summary>
    public class PListOrderListAdapter : BaseExpandableListAdapter
    {
        Activity context;
        ParOrderListFragment fragment;
        ExpandableListView listView;
        /// <summary>
        /// orderList and orderItemList are what the views read. filter replaces them with new
        /// filtered copies, while ActualOrderList and ActualOrderItemList keep the full set, so an
        /// empty search can restore it without reloading.
        /// </summary>
        List<PCOrder> orderList;
        List<PCOrder> ActualOrderList;
        /// <summary>
        /// Pieces keyed by OrderGuid; an order with no entry here simply has no children.
        /// </summary>
        Dictionary<string, List<PCOrderItem>> orderItemList;
        Dictionary<string, List<PCOrderItem>> ActualOrderItemList;
        OrderType orderType;
        /// <summary>
        /// Products of every listed piece keyed by ID, read once when the adapter is made.
        /// </summary>
        Dictionary<int, OProductGPList> products = new Dictionary<int, OProductGPList>();

        public PListOrderListAdapter(ParOrderListFragment _fragment, Activity _context, ExpandableListView _listView, List<PCOrder> _orderList, Dictionary<string, List<PCOrderItem>> _orderItemList, OrderType _orderType)
        {
            fragment = _fragment;
            context = _context;
            listView = _listView;
            orderList = _orderList;
            ActualOrderList = _orderList;
            orderItemList = _orderItemList;
            ActualOrderItemList = _orderItemList;
            orderType = _orderType;
            try
            {
                // Flattens the pieces of all orders and keeps each FSID once, so one query fetches
                // every product the list can show.
                var ids = _orderItemList.SelectMany(x => x.Value).Select(x => x.FSID).Distinct().ToList();
                foreach (var product in MainApplication.dataService.GetOProductGPExList(ids))
                {
                    // If the same product ID comes back twice, the first row is kept, because
                    // Dictionary.Add would throw on a duplicate key.
                    if (!products.ContainsKey(product.ID))
                        products.Add(product.ID, product);
                }
            }
            catch (Exception ex)
            {
                // If this fails, products keeps only the rows added so far; pieces without a
                // product then show a blank design, hide the product image and never match a
                // design-number search.
                Crashes.TrackError(ex);
            }
        }

        public override int GroupCount
        {
            // Reads the working list, so after a search it counts only the orders that matched.
            get { return orderList.Count; }
        }

        public override bool HasStableIds
        {
            // Positions change when the list is filtered.
            get { return false; }
        }

        /// <summary>
        /// Views take their data by position from orderList and GetItems, not through GetChild or
        /// GetGroup.
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        /// <summary>
        /// Looks the order up in the current, possibly filtered, dictionary. An order without an
        /// entry gets a new empty list, so it shows no children and zero totals.
        /// </summary>
        List<PCOrderItem> GetItems(int groupPosition)
        {
            var order = orderList[groupPosition];
            if (orderItemList.ContainsKey(order.OrderGuid))
                return orderItemList[order.OrderGuid];
            return new List<PCOrderItem>();
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return GetItems(groupPosition).Count;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        /// <summary>
        /// Weights arrive as text; a value that is not a number counts as 0.
        /// </summary>
        static double ToWeight(string weight)
        {
            double value = 0;
            // TryParse sets the value to 0 when the text is null, empty or not a number, and it
            // parses using the device's current culture.
            double.TryParse(weight, out value);
            return value;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            try
            {
                // A recycled row arrives as convertView and is refilled; a layout is inflated only
                // when there is nothing to reuse.
                if (convertView == null)
                {
                    LayoutInflater infalInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                    convertView = infalInflater.Inflate(Resource.Layout.item_row_plist_order, parent, false);
                }

                TextView orderNo = convertView.FindViewById<TextView>(Resource.Id.orderNo);
                TextView orderDate = convertView.FindViewById<TextView>(Resource.Id.orderDate);
                TextView workorderno = convertView.FindViewById<TextView>(Resource.Id.workorderno);
                TextView ordercategory = convertView.FindViewById<TextView>(Resource.Id.ordercategory);
                TextView tvQty = convertView.FindViewById<TextView>(Resource.Id.tvQty);
                TextView tvWeight = convertView.FindViewById<TextView>(Resource.Id.tvWeight);
                TextView ttlReceived = convertView.FindViewById<TextView>(Resource.Id.ttlReceived);
                ImageView viewPrint = convertView.FindViewById<ImageView>(Resource.Id.viewPrint);

                PCOrder order = orderList[groupPosition];
                orderNo.Text = order.OrderNo;
                // Uses a 12-hour clock with an AM/PM marker, for example 05/03/2021 02:30 PM; an
                // order without a date shows an empty text.
                orderDate.Text = order.OrderDate.HasValue ? order.OrderDate.Value.ToString("dd/MM/yyyy hh:mm tt") : "";
                workorderno.Text = order.WorkOrderNo;
                ordercategory.Text = order.OrderCategory;

                int totalQty = 0;
                double totalWeight = 0;
                foreach (var item in GetItems(groupPosition))
                {
                    // Each weight is per piece and is multiplied by its quantity. For example, Qty
                    // 2 with Weight1 "5.5" and Qty2 1 with Weight2 "3" give Q: 3 and a weight of
                    // 2×5.5 + 1×3 = 14.
                    totalQty += item.Qty + item.Qty2 + item.Qty3;
                    totalWeight += (item.Qty * ToWeight(item.Weight1)) + (item.Qty2 * ToWeight(item.Weight2)) + (item.Qty3 * ToWeight(item.Weight3));
                }
                tvQty.Text = "Q: " + totalQty.ToString();
                tvWeight.Text = "Wt: " + string.Format(context.GetString(Resource.String.f3), totalWeight);

                // The date the order was received is kept on the device, one per order. "Date"
                // marks that none has been picked yet.
                var received = MainApplication.dataService.GetReceivedParchuranList(order.OrderGuid).FirstOrDefault();
                ttlReceived.Text = (received != null && !string.IsNullOrEmpty(received.ReceivedDate)) ? received.ReceivedDate : "Date";

                // Views are recycled, so the handlers are attached once per view and look the
                // order up again when tapped.
                if (!viewPrint.HasOnClickListeners)
                {
                    // The handlers capture this view rather than the group position, because the
                    // view may show a different order by the time it is tapped.
                    View groupView = convertView;
                    viewPrint.Click += (a, b) =>
                    {
                        try
                        {
                            // GetPositionForView returns the view's flat position, or a negative
                            // value when the view is no longer in the list.
                            // GetExpandableListPosition then packs the group index, which is
                            // unpacked to find the order.
                            int position = listView.GetPositionForView(groupView);
                            if (position < 0)
                                return;
                            long packed = listView.GetExpandableListPosition(position);
                            fragment.ShowGridView(orderList[ExpandableListView.GetPackedPositionGroup(packed)]);
                        }
                        catch (Exception ex)
                        {
                            Crashes.TrackError(ex);
                        }
                    };

                    ttlReceived.Click += (a, b) =>
                    {
                        try
                        {
                            int position = listView.GetPositionForView(groupView);
                            if (position < 0)
                                return;
                            long packed = listView.GetExpandableListPosition(position);
                            PCOrder vOrder = orderList[ExpandableListView.GetPackedPositionGroup(packed)];
                            // A new record is built on every tap, with both GUIDs set to the
                            // tapped order's GUID; it is handed to the date picker together with
                            // the label it shows.
                            var receive = new ReceivedParchuran
                            {
                                LivePOrderGuid = vOrder.OrderGuid,
                                OrderGuid = vOrder.OrderGuid
                            };
                            new DatePickerFragment(ttlReceived, receive).Show(context.FragmentManager, "DatePicker");
                        }
                        catch (Exception ex)
                        {
                            Crashes.TrackError(ex);
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                // Errors are tracked and the view is still returned, even if partly filled,
                // because the list needs a view for every row.
                Crashes.TrackError(ex);
            }
            return convertView;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            try
            {
                if (convertView == null)
                {
                    LayoutInflater infalInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                    convertView = infalInflater.Inflate(Resource.Layout.item_row_plist_orderitem, parent, false);
                }

                // childPosition is within range because GetChildrenCount counts the same list from
                // GetItems.
                PCOrderItem item = GetItems(groupPosition)[childPosition];
                OProductGPList product = products.ContainsKey(item.FSID) ? products[item.FSID] : null;

                // The serial number is 1-based within its order.
                convertView.FindViewById<TextView>(Resource.Id.srNo).Text = (childPosition + 1).ToString();
                convertView.FindViewById<TextView>(Resource.Id.tvDesignCode).Text = product != null ? product.DesignNo : "";
                convertView.FindViewById<TextView>(Resource.Id.tvCustomerCode).Text = "Customer: " + item.CustomerCode;
                convertView.FindViewById<TextView>(Resource.Id.tvKT).Text = "KT: " + item.Kt;
                convertView.FindViewById<TextView>(Resource.Id.tvFilling).Text = "Filling: " + item.Filling;
                convertView.FindViewById<TextView>(Resource.Id.tvSettingType).Text = "Setting: " + item.Setting;
                convertView.FindViewById<TextView>(Resource.Id.tvComment).Text = "Other: " + item.Other;
                convertView.FindViewById<TextView>(Resource.Id.tvQty1).Text = item.Qty.ToString();
                convertView.FindViewById<TextView>(Resource.Id.tvQty2).Text = item.Qty2.ToString();
                convertView.FindViewById<TextView>(Resource.Id.tvQty3).Text = item.Qty3.ToString();
                convertView.FindViewById<TextView>(Resource.Id.tvWeight1).Text = item.Weight1;
                convertView.FindViewById<TextView>(Resource.Id.tvWeight2).Text = item.Weight2;
                convertView.FindViewById<TextView>(Resource.Id.tvWeight3).Text = item.Weight3;
                // Refused pieces carry an approver but are not approved, and the reason is in the
                // comment, as in the special order list.
                string status = item.IsApproved ? "Approved" : (item.ApprovedBy > 0 ? "Rejected" + (string.IsNullOrEmpty(item.Comment) ? "" : " (Reason: " + item.Comment + ")") : "Pending");
                // Worked cases: IsApproved true gives "Approved"; false with ApprovedBy 5 and
                // Comment "size" gives "Rejected (Reason: size)"; false with ApprovedBy 0 gives
                // "Pending".
                convertView.FindViewById<TextView>(Resource.Id.statusView).Text = status;

                ImageView orderImg = convertView.FindViewById<ImageView>(Resource.Id.orderImg);
                ProgressBar progressBar = convertView.FindViewById<ProgressBar>(Resource.Id.progressBar);
                ImageView orderImgReference = convertView.FindViewById<ImageView>(Resource.Id.orderImgReference);

                if (product != null && !string.IsNullOrEmpty(product.ImageName))
                {
                    // When the image loads, its disk-cache copy is removed and the URL is cleared
                    // from the failed-image records. Starting a load shows the spinner. A failed
                    // or cancelled load hides the spinner.
                    MainApplication.imageLoader.DisplayImage(string.Format(GlobalVariable.GPImageUrl, product.ImageName), orderImg, new ImageLoadingListener((imageURL, view1, bitmap) =>
                    {
                        MainApplication.imageLoader.DiskCache.Remove(imageURL);
                        progressBar.Visibility = ViewStates.Gone;
                        MainApplication.dataService.RemoveFailedImages(imageURL);
                    }, (imageURL, view1) =>
                    {
                        progressBar.Visibility = ViewStates.Visible;
                    }, (imageURL, view1, failReason) =>
                    {
                        progressBar.Visibility = ViewStates.Gone;
                        // Only a missing-file failure is recorded as a failed image, so other load
                        // failures leave no record.
                        if (failReason.Cause is Java.IO.FileNotFoundException)
                        {
                            MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                        }
                    }, (imageURL, view1) =>
                    {
                        MainApplication.imageLoader.DiskCache.Remove(imageURL);
                        progressBar.Visibility = ViewStates.Gone;
                    }));
                    orderImg.Visibility = ViewStates.Visible;
                }
                else
                {
                    // Without a product or an image name, the image and the spinner are both
                    // hidden, so a recycled view does not keep showing the previous piece's
                    // picture.
                    orderImg.Visibility = ViewStates.Gone;
                    progressBar.Visibility = ViewStates.Gone;
                }

                // The piece's own reference photo, uploaded with the order.
                if (!string.IsNullOrEmpty(item.PImage))
                {
                    // Uses the same loaded, failed and cancelled handling as the product image,
                    // but this image has no spinner.
                    MainApplication.imageLoader.DisplayImage(string.Format(GlobalVariable.ReferenceImageUrl, item.PImage), orderImgReference, new ImageLoadingListener((imageURL, view1, bitmap) =>
                    {
                        MainApplication.imageLoader.DiskCache.Remove(imageURL);
                        MainApplication.dataService.RemoveFailedImages(imageURL);
                    }, (imageURL, view1) => { }, (imageURL, view1, failReason) =>
                    {
                        if (failReason.Cause is Java.IO.FileNotFoundException)
                        {
                            MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                        }
                    }, (imageURL, view1) =>
                    {
                        MainApplication.imageLoader.DiskCache.Remove(imageURL);
                    }));
                    orderImgReference.Visibility = ViewStates.Visible;
                }
                else
                {
                    orderImgReference.Visibility = ViewStates.Gone;
                }

                // Both image listeners are attached in this one block, so checking orderImg alone
                // is enough to tell whether the view already has them.
                if (!orderImg.HasOnClickListeners)
                {
                    View childView = convertView;
                    orderImg.Click += (a, b) =>
                    {
                        var vItem = GetTappedItem(childView);
                        // Checks the product again, since a piece whose product was not loaded has
                        // no image to enlarge.
                        if (vItem != null && products.ContainsKey(vItem.FSID))
                            fragment.ShowLargeImage(new string[] { products[vItem.FSID].ImageName }, 0, 1);
                    };
                    orderImgReference.Click += (a, b) =>
                    {
                        var vItem = GetTappedItem(childView);
                        if (vItem != null)
                            fragment.ShowLargeImage(new string[] { vItem.PImage }, 0, 0);
                    };
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            return convertView;
        }

        /// <summary>
        /// Finds the piece a recycled child view shows now, or null when it is not in the list.
        /// </summary>
        PCOrderItem GetTappedItem(View childView)
        {
            // A negative position means the view has left the list, so there is no piece to
            // return.
            int position = listView.GetPositionForView(childView);
            if (position < 0)
                return null;
            long packed = listView.GetExpandableListPosition(position);
            int group = ExpandableListView.GetPackedPositionGroup(packed);
            int child = ExpandableListView.GetPackedPositionChild(packed);
            // GetPackedPositionChild returns -1 when the packed position is a group row, so that
            // case returns null instead of indexing with -1.
            if (group < 0 || child < 0)
                return null;
            return GetItems(group)[child];
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        /// <summary>
        /// An empty text restores the full list. Otherwise an order whose number or work order
        /// number contains the text keeps all its pieces; other orders keep only the pieces whose
        /// design number or customer code contains it. Case is ignored.
        /// </summary>
        public void filter(string SearchText)
        {
            try
            {
                // A null or empty search restores the full data by pointing back to the Actual
                // copies.
                if (string.IsNullOrEmpty(SearchText))
                {
                    orderList = ActualOrderList;
                    orderItemList = ActualOrderItemList;
                }
                else
                {
                    // Both the search text and the compared fields are lower-cased with the
                    // current culture, so "AB" and "ab" match the same rows.
                    string text = SearchText.ToLower();
                    var list = new List<PCOrder>();
                    var dictOrderList = new Dictionary<string, List<PCOrderItem>>();
                    foreach (var order in ActualOrderList)
                    {
                        // An order with no pieces gets an empty list, so it stays in the results
                        // only if its number or work order number matches.
                        var items = ActualOrderItemList.ContainsKey(order.OrderGuid) ? ActualOrderItemList[order.OrderGuid] : new List<PCOrderItem>();
                        if ((!string.IsNullOrEmpty(order.OrderNo) && order.OrderNo.ToLower().Contains(text)) || (!string.IsNullOrEmpty(order.WorkOrderNo) && order.WorkOrderNo.ToLower().Contains(text)))
                        {
                            list.Add(order);
                            // A match on the order keeps all its pieces. For example, "ab" keeps
                            // order AB12 with all 3 of its pieces, but keeps order X9 only with
                            // its piece of design ab5 and not the one with cd1.
                            dictOrderList[order.OrderGuid] = items;
                        }
                        else
                        {
                            var matched = items.Where(x => (products.ContainsKey(x.FSID) && !string.IsNullOrEmpty(products[x.FSID].DesignNo) && products[x.FSID].DesignNo.ToLower().Contains(text))
                                || (!string.IsNullOrEmpty(x.CustomerCode) && x.CustomerCode.ToLower().Contains(text))).ToList();
                            if (matched.Count > 0)
                            {
                                list.Add(order);
                                dictOrderList[order.OrderGuid] = matched;
                            }
                        }
                    }
                    orderList = list;
                    orderItemList = dictOrderList;
                }
                // Redraws the list from the new working data; groups are not expanded or collapsed
                // here.
                NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                // If filtering fails, the error is only tracked and no refresh is requested.
                Crashes.TrackError(ex);
            }
        }
    }
}
