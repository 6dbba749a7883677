/*
 * Presents orders as the groups of an expandable list and each order's items as its children, and
 * lets the user copy an order into the cart or the exhibition store, or open its detail and
 * summaries. The constructor stores the caller's orders and GUID-keyed items, then starts a
 * background pass that fills ProductList, the image lists and IDCode. Row binding and the click
 * handlers read those collections, so child rows bound before the pass ends lack product details.
 * Group index N must match orderList[N] and the Nth key of orderItemList, and filter replaces both
 * together before notifying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Response;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Com.Nostra13.Universalimageloader.Core;
using Java.IO;
using Microsoft.AppCenter.Crashes;
using Android.Support.V4.App;
using System.Threading.Tasks;
using AndroidTestApp.Fragments;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views.Animations;
using Android.Util;
using Com.Nostra13.Universalimageloader.Utils;

namespace AndroidTestApp.Adapters
{
    /// <summary>
    /// The adapter keeps the caller's list and dictionary instances rather than copies, and
    /// GroupCount and the row views read them on every call, so the caller and the adapter share
    /// the same objects until filter swaps in newly built ones. The binding, click and filter
    /// methods catch their own exceptions, mostly reporting them through App Center Crashes, so
    /// failures do not reach the list view.
    /// </summary>
    public class OrderListAdapter : BaseExpandableListAdapter
    {
        /// <summary>
        /// Used to inflate row layouts, read string resources and colours, build the dialogs and
        /// start the next activities.
        /// </summary>
        Context context;
        /// <summary>
        /// The orders currently shown; group position N reads orderList[N]. filter assigns a new
        /// list here, so a reference held by the caller stops matching what is displayed after the
        /// first non-empty search.
        /// </summary>
        List<Order> orderList;
        /// <summary>
        /// The unfiltered orders. It is assigned only in the constructor and is the source for
        /// every filter call, so an order is searchable only if it is in this same list instance.
        /// </summary>
        List<Order> ActualOrderList;
        /// <summary>
        /// Items grouped by order GUID. GetGroupView looks an order's items up by its GUID, while
        /// GetChildrenCount, GetChildView and the image handlers look them up by key position, so
        /// both access styles reach the same items only while the key order follows orderList.
        /// </summary>
        Dictionary<string, List<OrderItem>> orderItemList;
        /// <summary>
        /// The unfiltered item dictionary, assigned only in the constructor. filter reads it on
        /// every search and hands this same instance back when the search text is empty.
        /// </summary>
        Dictionary<string, List<OrderItem>> ActualOrderItemList;
        DisplayImageOptions options = new DisplayImageOptions.Builder()
                        .ShowImageOnLoading(Resource.Drawable.default_pic)
                        .ShowImageForEmptyUri(Resource.Drawable.default_pic)
                        .ShowImageOnFail(Resource.Drawable.default_pic)
                        .CacheInMemory(true)
                        .CacheOnDisk(true)
                        .ConsiderExifParams(true)
                        .Build();
        /// <summary>
        /// Order GUID to the product image names of that order's items, in item order. The product
        /// image long-press passes this array to the fragment's viewer and uses the clicked
        /// product's position in it as the start index.
        /// </summary>
        Dictionary<string, List<string>> ProductImages = new Dictionary<string, List<string>>();
        /// <summary>
        /// FSID to DesignNo. It is written on the background thread and read by filter on the UI
        /// thread, which is why both sides lock on the dictionary itself.
        /// </summary>
        Dictionary<int, string> IDCode = new Dictionary<int, string>();
        /// <summary>
        /// Order GUID to reference image names, one entry per item that has a product, with null
        /// where the product has no reference image. The reference image long-press passes this
        /// array to the viewer.
        /// </summary>
        Dictionary<string, List<string>> ProductReferenceImages = new Dictionary<string, List<string>>();
        /// <summary>
        /// The hosting fragment. Its run-time type decides whether the grid button, the
        /// SelectedGroup lookup and the large image viewer do anything, and its Activity is
        /// finished after each navigation away from the list.
        /// </summary>
        Android.Support.V4.App.Fragment fragment;
        /// <summary>
        /// Products for every FSID in the constructor's items. It starts as an empty list, so
        /// lookups into it return null rather than throw until the background pass replaces it.
        /// </summary>
        List<OProductGPList> ProductList = new List<OProductGPList>();
        /// <summary>
        /// Selects draft behaviour: only DraftOrder triggers the draft clean-up after a copy, and
        /// only DraftOrder copies the party, stamp, contact and attachment fields into an
        /// exhibition detail.
        /// </summary>
        OrderType orderType;
        List<OrderItem> orderItems;
        /// <summary>
        /// Maps a clicked row view back to its flat position in the list, which the handlers then
        /// turn into a group and a child index.
        /// </summary>
        ExpandableListView listView;
        /// <summary>
        /// Stores the arguments, flattens the items and starts the background lookup fill,
        /// returning before that fill completes. The fragment, context and list view are kept for
        /// the click handlers, which use them long after construction.
        /// </summary>
        public OrderListAdapter(Android.Support.V4.App.Fragment _fragment, Context _context, ExpandableListView listView, List<Order> _orderlist, Dictionary<string, List<OrderItem>> _orderItemList, OrderType _orderType)
        {
            // If _orderItemList is null, SelectMany throws before the task starts; the catch
            // reports it and ActualOrderList and ActualOrderItemList stay null, which filter later
            // turns into an empty display on an empty search.
            try
            {
                this.context = _context;
                this.orderList = _orderlist;
                this.listView = listView;
                this.orderItemList = _orderItemList;
                this.fragment = _fragment;
                this.orderType = _orderType;
                // A flat list of every item across all orders. ShowPopup and SetLocalVariables
                // filter it by OrderGuid. It is not recomputed by filter, so it always holds the
                // items passed to the constructor.
                orderItems = orderItemList.SelectMany(x => x.Value).ToList();
                // The image and design-number lookups are filled on a background thread. Until
                // that finishes, ProductList, ProductImages and IDCode may be empty or partly
                // filled. Lookups into them in the click handlers and in filter then throw and are
                // caught.
                Task.Run(() =>
                {
                    // orderItems is assigned just before this task starts and SetLocalVariables
                    // reads it, so the flattening has to stay above Task.Run. The task is not
                    // awaited, and its exceptions are handled inside SetLocalVariables itself.
                    SetLocalVariables(_orderlist);
                });

                // The unfiltered collections are kept so filter can restore them when the search
                // text is empty. They are the same instances as orderList and orderItemList until
                // filter swaps those out.
                ActualOrderItemList = orderItemList;
                ActualOrderList = orderList;
            }
            catch (Exception ex)
            {
                // Reported without rethrowing, so the caller still receives an adapter whose
                // fields after the failing step may be unset.
                Crashes.TrackError(ex);
            }
        }
        /// <summary>
        /// Builds per-order lists of product image names and reference image names, plus the
        /// FSID-to-DesignNo map that filter uses for searching. This runs off the UI thread.
        /// </summary>
        async void SetLocalVariables(List<Order> _orderlist)
        {
            // The outer catch covers the data service call and the per-order setup; failures of a
            // single item are handled by the inner catch and do not reach it.
            try
            {
                // ProductList is replaced wholesale by the data service result for every FSID
                // across all orders. GetGroupView, GetChildView and ShowPopup all read from it.
                ProductList = (MainApplication.dataService.GetOProductGPExList(orderItems.Select(x => x.FSID).ToList()));
                // Every order passed in gets an entry in both image dictionaries, including an
                // order with no items, whose two lists then stay empty.
                foreach (var order in _orderlist)
                {
                    if (!ProductImages.ContainsKey(order.OrderGuid))
                        ProductImages.Add(order.OrderGuid, new List<string>());
                    // The lists are cleared so a repeated run replaces each order's images instead
                    // of appending duplicates.
                    ProductImages[order.OrderGuid].Clear();

                    if (!ProductReferenceImages.ContainsKey(order.OrderGuid))
                        ProductReferenceImages.Add(order.OrderGuid, new List<string>());
                    ProductReferenceImages[order.OrderGuid].Clear();
                    // This match is exact, so an item whose GUID differs from its order's GUID
                    // only in letter case gets no image entry here, while ShowPopup and filter
                    // compare GUIDs lowercased.
                    var tempData = orderItems.Where(x => x.OrderGuid == order.OrderGuid).ToList();
                    if (tempData != null)
                    {
                        foreach (var item in tempData)
                        {
                            // The try wraps one item at a time, so a failure on one item leaves
                            // the rest to be processed. Because the image name is added first, an
                            // item with no product adds nothing to either list, keeping the two
                            // image lists the same length.
                            try
                            {
                                // When no product matches the FSID, FirstOrDefault returns null
                                // and reading ImageName throws. The inner catch then skips this
                                // item, so its reference image and design number are skipped too.
                                ProductImages[order.OrderGuid].Add(ProductList.Where(y => y.ID == item.FSID).FirstOrDefault().ImageName);
                                // Only products with a non-empty reference image name are
                                // considered. When there is none, null is added, so this list
                                // still gets one entry per item.
                                ProductReferenceImages[order.OrderGuid].Add(ProductList.Where(y => y.ID == item.FSID && !string.IsNullOrEmpty(y.ReferenceImageName)).Select(z => z.ReferenceImageName).ToList().FirstOrDefault());
                                // The first DesignNo seen for an FSID is kept. Later items with
                                // the same FSID do not overwrite it.
                                lock (IDCode)
                                {
                                    // The lock pairs with the one in filter, which may read IDCode
                                    // on the UI thread while this loop is still adding entries.
                                    if (!IDCode.ContainsKey(item.FSID))
                                        IDCode.Add(item.FSID, ProductList.Where(x => x.ID == item.FSID).FirstOrDefault().DesignNo);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If GetOProductGPExList throws, ProductList keeps its initial empty list and no
                // lookups are built, so child rows skip their product block and the design-number
                // search in filter matches nothing.
                Crashes.TrackError(ex);
            }
        }
        /// <summary>
        /// The number of orders currently shown, which after a non-empty search is the filtered
        /// count.
        /// </summary>
        public override int GroupCount
        {
            get
            {
                return orderList.Count;
            }
        }

        public override bool HasStableIds
        {
            // Ids are plain positions, which change after filtering, so they are not reported as
            // stable.
            get { return false; }
        }
        /// <summary>
        /// GetChild and GetGroup return null. The views read orderList and orderItemList directly
        /// instead.
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        /// <summary>
        /// The id is the child's index within its group, so ids repeat across groups: the first
        /// item of every order has id 0.
        /// </summary>
        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            // Group position is used as an index into orderItemList's keys, so this relies on the
            // dictionary's key order matching orderList. After filter, both are rebuilt together
            // so the two stay aligned.
            return orderItemList[orderItemList.Keys.ToList()[groupPosition]].Count();
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        /// <summary>
        /// The id is the group's current position, so the same order gets a different id once
        /// filter moves it.
        /// </summary>
        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        /// <summary>
        /// Binds one order header. The totals come from orderItemList by the order's GUID, and the
        /// copy, summary and grid buttons get handlers that resolve the order again at click time.
        /// Any exception is reported and the view is returned as far as it was bound.
        /// </summary>
        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            try
            {
                // A recycled view is reused as it stands; passing parent with attachToRoot false
                // gives the new row the parent's layout parameters without adding it to the
                // parent.
                if (convertView == null)
                {
                    // The inflater is taken from the stored context, so rows are styled by that
                    // context's theme.
                    LayoutInflater infalInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                    convertView = infalInflater.Inflate(Resource.Layout.order_row, parent, false);
                }

                // The child views are looked up again on every bind, since the adapter keeps no
                // holder object on the row.
                TextView orderNo = (TextView)convertView.FindViewById(Resource.Id.orderNo);
                TextView date = (TextView)convertView.FindViewById(Resource.Id.date);
                TextView tvqty = (TextView)convertView.FindViewById(Resource.Id.tvqty);
                TextView invoiceNo = (TextView)convertView.FindViewById(Resource.Id.invoiceNo);
                TextView tvWeight = (TextView)convertView.FindViewById(Resource.Id.tvWeight);
                ImageView summary = (ImageView)convertView.FindViewById(Resource.Id.summary);
                ImageView close = (ImageView)convertView.FindViewById(Resource.Id.close);
                ImageView fillGrid = (ImageView)convertView.FindViewById(Resource.Id.fillGrid);


                // The grid button depends on a per-user flag and is re-evaluated for every row
                // bind. The user lookup runs on the UI thread.
                var appUser = MainApplication.dataService.GetAppUser(GlobalVariable.commanRequest.UserID).FirstOrDefault();
                // A missing user record hides the grid button, the same as a user without the
                // flag.
                if (appUser != null && appUser.IsStockOrderGrid)
                {
                    fillGrid.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    fillGrid.Visibility = Android.Views.ViewStates.Gone;
                }

                Order order = orderList[groupPosition];
                // Returning null from GetGroupView for a null order entry leaves the list without
                // a view for that row.
                if (order == null)
                    return null;
                orderNo.Text = order.OrderNo;
                // OrderDate must have a value. Only the time is shown, as 12-hour time with AM/PM.
                date.Text = order.OrderDate.Value.ToString("hh:mm tt");
                // The invoice field shows the work order number, one of the two order fields that
                // filter matches against.
                invoiceNo.Text = order.WorkOrderNo;
                // The totals start at zero on every bind, so a recycled header does not carry
                // totals from the order it showed before.
                int TotalQty = 0;
                double TotalWeight = 0;
                // The indexer throws if the order's GUID has no entry in orderItemList. The outer
                // catch then returns the view with whatever text it last held.
                if (orderItemList[order.OrderGuid].Count > 0)
                {

                    // Total pieces across all three quantity slots of every item in the order.
                    orderItemList[order.OrderGuid].ForEach(x => TotalQty += (x.Qty1 + x.Qty2 + x.Qty3));
                    // Weight2 and Weight3 are nullable and count as 0 when missing. For example,
                    // Qty1=2 at 3.5 plus Qty3=1 with Weight3 null gives 7.0.
                    orderItemList[order.OrderGuid].ForEach(x => TotalWeight += ((x.Qty1 * x.Weight) + (x.Qty2 * ((x.Weight2.HasValue) ? x.Weight2.Value : 0)) + (x.Qty3 * ((x.Weight3.HasValue) ? x.Weight3.Value : 0))));
                }
                // For example, two items with quantities (2, 0, 1) and (1, 1, 0) give "Q: 5".
                tvqty.Text = "Q: " + TotalQty.ToString();
                // The f3 string resource is the format pattern; the weight total is passed to it
                // as argument 0.
                string TotalWeightString = context.GetString(Resource.String.f3);
                tvWeight.Text = "Wt: " + string.Format(TotalWeightString, TotalWeight);

                // Views are recycled, so the handler is attached only once per view. A second
                // attachment would copy the order twice. The handler therefore reads the view's
                // current position when clicked instead of capturing groupPosition.
                if (!close.HasOnClickListeners)
                {
                    close.Click += (a, b) =>
                    {
                        // A failure part-way through the copy is reported and the rest of the
                        // click is skipped; steps already completed, such as cart rows already
                        // saved, are not undone.
                        try
                        {
                            // The position is looked up at click time because this convertView may
                            // now show a different order. A negative value means the view is no
                            // longer attached to the list.
                            int position = listView.GetPositionForView(convertView);
                            if (position < 0)
                                return;
                            // GetExpandableListPosition turns the flat position into a packed
                            // group and child position, and GetPackedPositionGroup extracts the
                            // group index. For example, with group 0 expanded to two children,
                            // flat position 3 is group 1's header and gives group 1.
                            Order vOrder = orderList[ExpandableListView.GetPackedPositionGroup(listView.GetExpandableListPosition(position))];
                            // Orders that are not exhibition orders are copied into the cart;
                            // exhibition orders are copied into the exhibition tables instead.
                            if (!vOrder.IsExhibition)
                            {
                                // An order with no items does nothing when its copy button is
                                // pressed: no dialog, copy or navigation follows.
                                if (orderItemList[vOrder.OrderGuid].Count > 0)
                                {
                                    // When the cart already has items, nothing from this order is
                                    // copied. The user can only go on to the customer preferences
                                    // screen with the existing cart.
                                    if (Utilities.gCartItem != null && Utilities.gCartItem.Count > 0)
                                    {
                                        Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(context, Resource.Style.MyAlertDialogStyle);
                                        builder.SetTitle("Existing cart");
                                        builder.SetMessage("You have items in cart already! Click Yes to process with existing cart");
                                        builder.SetNegativeButton("Cancel", delegate
                                        {
                                            // Returning here only closes the dialog. No state has
                                            // changed at this point.
                                            return;
                                        });
                                        // Ok keeps the existing cart as it is, opens
                                        // BaseFragmentActivity on the customer preferences
                                        // fragment and finishes the current activity.
                                        builder.SetPositiveButton("Ok", delegate
                                        {
                                            Intent intent = new Intent(context, typeof(BaseFragmentActivity));
                                            // The extra's key and value name the fragment to open,
                                            // so they must match the names the receiving activity
                                            // checks for.
                                            intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "AddCustomerPrefsFragment");
                                            context.StartActivity(intent);
                                            // The current activity is finished after the next one
                                            // starts, so Back does not return to the order list.
                                            fragment.Activity.Finish();
                                        });
                                        // After the dialog is shown the handler returns; the order
                                        // itself is not copied in either button's path.
                                        builder.Create().Show();
                                    }
                                    else
                                    {
                                        // Each order item becomes a cart row. A cart row that
                                        // already exists for the same FSID is kept as it is
                                        // instead of being replaced with this order's quantities.
                                        foreach (var item in orderItemList[vOrder.OrderGuid])
                                        {

                                            // CartID and SrNo are set to 1 for every row built
                                            // here, whatever the item's position in the order.
                                            CartItem newCartItem = new CartItem()
                                            {
                                                CartID = 1,
                                                Comment = item.Comment,
                                                FSID = item.FSID,
                                                ProductType = item.ProductType,
                                                Qty1 = item.Qty1,
                                                Qty2 = item.Qty2,
                                                Qty3 = item.Qty3,
                                                SrNo = 1,
                                                Weight = item.Weight,
                                                Weight2 = item.Weight2,
                                                Weight3 = item.Weight3
                                            };
                                            // The stored cart is looked up by product, so a
                                            // product already in the cart keeps its stored row.
                                            CartItem cartItem = MainApplication.dataService.GetCartItemFromPID(item.FSID).FirstOrDefault();
                                            if (cartItem != null)
                                            {
                                                newCartItem = cartItem;
                                            }
                                            // The row is passed to SaveCartItemList in both cases,
                                            // including a row that was just read from storage.
                                            MainApplication.dataService.SaveCartItemList(newCartItem);
                                            // The in-memory cart is keyed by FSID, so one entry
                                            // per product is kept even if the order lists the
                                            // product twice.
                                            if (!Utilities.gCartItem.ContainsKey(item.FSID))
                                            {
                                                Utilities.gCartItem.Add(newCartItem.FSID, newCartItem);
                                            }
                                            else
                                            {
                                                Utilities.gCartItem[newCartItem.FSID] = newCartItem;
                                            }
                                        }


                                        // The order's detail is stored in preferences so the cart
                                        // flow can prefill the customer data.
                                        var orderDetail = MainApplication.dataService.GetOrderDetailListOrderWise(vOrder.OrderGuid).FirstOrDefault();
                                        // When the order has no detail record nothing is written,
                                        // and any detail stored by an earlier copy stays in
                                        // preferences.
                                        if (orderDetail != null)
                                        {
                                            // The detail is stored as serialized text under the
                                            // prefOrderDetail key, replacing an earlier value; an
                                            // empty result leaves the stored value unchanged.
                                            var __orderDetail = DataSerializer.Serialize(orderDetail);
                                            if (!string.IsNullOrEmpty(__orderDetail))
                                            {
                                                var editor = MainApplication.sharedPreferences.Edit();
                                                editor.PutString(GlobalVariable.prefOrderDetail, __orderDetail);
                                                // Commit writes synchronously and returns once the
                                                // value is stored, so the detail is in place before
                                                // the navigation below starts.
                                                editor.Commit();
                                            }
                                        }
                                        // The task only posts the work back to the UI thread, so
                                        // the draft clean-up, the refreshes and the navigation run
                                        // on the UI thread after this click handler has returned.
                                        Task.Run(async () =>
                                        {
                                            ((Android.App.Activity)fragment.Activity).RunOnUiThread(async () =>
                                            {
                                                // For drafts, a status of 0 means the draft is
                                                // removed locally with no server call. Otherwise the
                                                // server is asked to move it to the cart, and the
                                                // local copy is removed only when that call
                                                // succeeds. With no connection, the draft is marked
                                                // locally instead.
                                                if (orderType == OrderType.DraftOrder)
                                                {
                                                    if (vOrder.OrderStatusId == 0)
                                                    {
                                                        MainApplication.dataService.RemoveOrderList(vOrder.OrderGuid);
                                                    }
                                                    else if (Utilities.IsInternetConnection(context))
                                                    {
                                                        // Only the order GUID is sent in the request.
                                                        SharedData.Models.Request.MoveDraftToCartRequest request = new SharedData.Models.Request.MoveDraftToCartRequest();
                                                        request.OrderGuid = vOrder.OrderGuid;
                                                        var jsonReasult = DataSerializer.Serialize(request);
                                                        // The request is logged before the call is made, so
                                                        // the log line exists whether or not the call
                                                        // succeeds.
                                                        Utilities.WriteToFile(AppMethods.DraftToCart + "\n" + jsonReasult, context);
                                                        // This is awaited inside a UI-thread lambda, so the
                                                        // navigation below runs only after the server
                                                        // replies.
                                                        BaseResponse result = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.DraftToCart, request);
                                                        // A null result or a failure reply leaves the draft
                                                        // stored locally; the refreshes and navigation below
                                                        // still run.
                                                        if (result != null && result.IsSuccess)
                                                        {
                                                            MainApplication.dataService.RemoveOrderList(vOrder.OrderGuid);
                                                        }

                                                    }
                                                    else
                                                    {
                                                        MainApplication.dataService.UpdateOrderDraft2Cart(vOrder, 0);
                                                    }
                                                }

                                                // The fragments and activities held in Utilities are
                                                // refreshed so the cart counts they show reflect the
                                                // items just added.
                                                if (Utilities.catalogFragment != null)
                                                {
                                                    // Each refresh is skipped when its static reference
                                                    // in Utilities is null.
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

                                                // Navigation to MainActivity follows every draft
                                                // outcome and non-draft orders alike, and the
                                                // hosting activity is then finished so Back does not
                                                // return to the order list.
                                                Intent intent = new Intent(context, typeof(MainActivity));
                                                context.StartActivity(intent);
                                                fragment.Activity.Finish();
                                            });
                                        });
                                    }
                                }
                            }
                            else
                            {
                                // If exhibition data already exists, the order is not copied. The
                                // user is only sent to the exhibition screen.
                                if (MainApplication.dataService.GetExhibitionOrder(-1).Count > 0)
                                {
                                    // This dialog mirrors the cart one: Cancel only closes it, and
                                    // Ok leaves the stored exhibition data as it is and opens the
                                    // exhibition screen.
                                    Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(context, Resource.Style.MyAlertDialogStyle);
                                    builder.SetTitle("Existing Exhibition Data");
                                    builder.SetMessage("You have items in exhibition already! Click Yes to process with existing data");
                                    builder.SetNegativeButton("Cancel", delegate
                                    {
                                        return;
                                    });
                                    builder.SetPositiveButton("Ok", delegate
                                    {
                                        Intent intent = new Intent(context, typeof(BaseFragmentActivity));
                                        // The same fragment name is used at the end of a
                                        // successful copy, so both routes land on the same screen.
                                        intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "ExOdFragment");
                                        context.StartActivity(intent);
                                        fragment.Activity.Finish();
                                    });
                                    builder.Create().Show();
                                }
                                else
                                {
                                    // Image URLs saved for the order are copied into the
                                    // exhibition order. A null result from the data service leaves
                                    // the list empty.
                                    List<string> imgList = new List<string>();
                                    // Image rows saved with the source order are read by its GUID
                                    // and their URLs are carried over unchanged.
                                    var imageDetail = MainApplication.dataService.GetOrderImages(vOrder.OrderGuid);
                                    if (imageDetail != null)
                                    {
                                        // Only ImageUrl is taken from each image row.
                                        imgList.AddRange(imageDetail.Select(x => x.ImageUrl).ToList());
                                    }

                                    // If either the item lookup or the product lookup returns
                                    // null, this list stays empty and the exhibition order is
                                    // still saved, with no items.
                                    List<OExhItem> exhItemList = new List<OExhItem>();
                                    // Items are read again from the data service by GUID rather
                                    // than taken from orderItemList, so the copy uses all stored
                                    // items even when a search has narrowed the displayed ones.
                                    List<OrderItem> orders = MainApplication.dataService.GetOrderItemListOrderWise(vOrder.OrderGuid);
                                    if (orders != null)
                                    {
                                        // The second argument differs from the constructor's call,
                                        // so this lookup may return a different set of products.
                                        List<OProductGPList> list1 = MainApplication.dataService.GetOProductGPExList(orders.Select(x => x.FSID).ToList(), false);
                                        if (list1 != null)
                                        {
                                            foreach (var item in orders)
                                            {
                                                // Items whose product is not found are left out of
                                                // the exhibition order.
                                                OProductGPList oProductGPList = list1.Where(x => x.ID == item.FSID).FirstOrDefault();
                                                if (oProductGPList != null)
                                                {
                                                    // DesignNo with DesignCode removed must parse as a
                                                    // 16-bit integer, or the conversion throws and the
                                                    // whole copy is abandoned. For example, DesignNo
                                                    // "AB0123" with code "AB" gives 123, so leading
                                                    // zeros are dropped from DesignNo and StyleNo.
                                                    int resultDesignNo = Convert.ToInt16(oProductGPList.DesignNo.Replace(oProductGPList.DesignCode, ""));
                                                    // Every exhibition item gets ProductType 3, IsValid
                                                    // true and an empty Message, and its Qty takes the
                                                    // order item's Qty1.
                                                    exhItemList.Add(new OExhItem
                                                    {
                                                        Comment = item.Comment,
                                                        DesignNo = resultDesignNo.ToString(),
                                                        FSID = item.FSID,
                                                        IsValid = true,
                                                        Message = "",
                                                        OC = oProductGPList.DesignCode,
                                                        OrderGuid = item.OrderGuid,
                                                        ProductType = 3,
                                                        Qty = item.Qty1,
                                                        Qty2 = item.Qty2,
                                                        Qty3 = item.Qty3,
                                                        StyleNo = resultDesignNo.ToString(),
                                                        Weight = item.Weight,
                                                        Weight2 =  item.Weight2.HasValue ? item.Weight2.Value : 0,
                                                        Weight3 = item.Weight3.HasValue ? item.Weight3.Value : 0
                                                    });
                                                }
                                            }
                                        }
                                    }
                                    // Without a detail record the exhibition detail is saved with
                                    // the defaults of a new ExOrderDetail.
                                    ExOrderDetail exOrderDetail = new ExOrderDetail();
                                    // This is the same detail lookup the cart path and ShowPopup
                                    // use, taking the first record returned.
                                    var orderDetail = MainApplication.dataService.GetOrderDetailListOrderWise(vOrder.OrderGuid).FirstOrDefault();
                                    if (orderDetail != null)
                                    {
                                        exOrderDetail.AdDetail = orderDetail.AdDetail;
                                        exOrderDetail.AdMotaColor = orderDetail.AdMotaColor;
                                        exOrderDetail.AdNana = orderDetail.AdNana;
                                        // The short-named fields BL, GBL, GR1, GR2, LR1 and LR2
                                        // receive the same values as their long-named
                                        // counterparts.
                                        exOrderDetail.BL = orderDetail.BLLength;
                                        exOrderDetail.BLLength = orderDetail.BLLength;
                                        exOrderDetail.CashDate = orderDetail.CashDate;
                                        exOrderDetail.DeliveryDate = orderDetail.DeliveryDate;
                                        exOrderDetail.GBL = orderDetail.GBlLength;
                                        exOrderDetail.GBlLength = orderDetail.GBlLength;
                                        exOrderDetail.GR1 = orderDetail.GRLength1;
                                        exOrderDetail.GR2 = orderDetail.GRLength2;
                                        exOrderDetail.GRLength1 = orderDetail.GRLength1;
                                        exOrderDetail.GRLength2 = orderDetail.GRLength2;
                                        exOrderDetail.JewellersName = orderDetail.JewellersName;
                                        exOrderDetail.Kundan = orderDetail.Kundan;
                                        exOrderDetail.LatakanDetail = orderDetail.LatakanDetail;
                                        exOrderDetail.LoopDetail = orderDetail.LoopDetail;
                                        exOrderDetail.LR1 = orderDetail.LRLength1;
                                        exOrderDetail.LR2 = orderDetail.LRLength2;
                                        exOrderDetail.LRLength1 = orderDetail.LRLength1;
                                        exOrderDetail.LRLength2 = orderDetail.LRLength2;
                                        exOrderDetail.MinaDetail = orderDetail.MinaDetail;
                                        exOrderDetail.OrderDate = orderDetail.OrderDate;
                                        exOrderDetail.PartyAddress = orderDetail.PartyAddress;
                                        // Party, stamp, contact and attachment fields are copied
                                        // only from drafts. For other order types those fields
                                        // keep the defaults of a new ExOrderDetail.
                                        if (orderType == OrderType.DraftOrder)
                                        {
                                            exOrderDetail.PartyCode = orderDetail.PartyCode;
                                            exOrderDetail.Extra3 = orderDetail.Extra3;

                                            exOrderDetail.DallavelStamp = orderDetail.DallavelStamp;
                                            exOrderDetail.DallavelTouch = orderDetail.DallavelTouch;
                                            exOrderDetail.OPStampImageUrl = orderDetail.OPStampImageUrl;
                                            exOrderDetail.DallavelStampImageUrl = orderDetail.DallavelStampImageUrl;
                                            exOrderDetail.PartyStamp = orderDetail.PartyStamp;
                                            exOrderDetail.PartyTouch = orderDetail.PartyTouch;
                                            exOrderDetail.PartyEmail = orderDetail.PartyEmail;
                                            exOrderDetail.PartyPhone = orderDetail.PartyPhone;
                                            exOrderDetail.ReferenceBy = orderDetail.ReferenceBy;
                                            exOrderDetail.IsHm = orderDetail.IsHm;
                                            exOrderDetail.ImpNote = orderDetail.ImpNote;
                                            exOrderDetail.Note1 = orderDetail.Note1;
                                            exOrderDetail.AttachedFile = orderDetail.AttachedFile;
                                            exOrderDetail.AttachedFile2 = orderDetail.AttachedFile2;
                                        }
                                        // The fields from here on are copied for every order type.
                                        exOrderDetail.PartyName = orderDetail.PartyName;
                                        exOrderDetail.PatchBhungaliDetail = orderDetail.PatchBhungaliDetail;
                                        exOrderDetail.City = orderDetail.City;
                                        exOrderDetail.State = orderDetail.State;
                                        exOrderDetail.RohdiumType = orderDetail.RohdiumType;
                                        exOrderDetail.OrderGuid = orderDetail.OrderGuid;
                                        exOrderDetail.PartyTouchMaster = orderDetail.PartyTouchMaster;
                                        exOrderDetail.DallavelTouchMaster = orderDetail.DallavelTouchMaster;
                                        exOrderDetail.PartyStampMaster = orderDetail.PartyStampMaster;
                                        exOrderDetail.DallavelStampMaster = orderDetail.DallavelStampMaster;
                                    }
                                    ExhibitionOrder exhibitionOrder = new ExhibitionOrder();

                                    exhibitionOrder.Comment = vOrder.Comment;
                                    exhibitionOrder.OrderGuid = Guid.NewGuid().ToString();
                                    exhibitionOrder.OrderNo = vOrder.OrderNo;
                                    exhibitionOrder.OrderStatusId = vOrder.OrderStatusId;
                                    exhibitionOrder.OrderGuid = vOrder.OrderGuid;
                                    exhibitionOrder.IsDraft = vOrder.IsDraft;
                                    exhibitionOrder.imageDetail = imgList;
                                    exhibitionOrder.list2 = exhItemList;
                                    exhibitionOrder.orderDetail = exOrderDetail;
                                    // The order, its detail and its items are saved in separate
                                    // calls, so an exception in a later call leaves the earlier
                                    // records saved.
                                    MainApplication.dataService.SaveExhibitionOrder(exhibitionOrder);
                                    MainApplication.dataService.SaveExOrderDetail(exhibitionOrder.orderDetail);
                                    MainApplication.dataService.SaveOExhItem(exhibitionOrder.list2, true);
                                    // Earlier exhibition images are cleared before this order's
                                    // images are saved, so only one order's images are held at a
                                    // time.
                                    MainApplication.dataService.ClearOExhImages();
                                    foreach (string url in exhibitionOrder.imageDetail)
                                    {
                                        // Each image row is saved under exhibitionOrder.OrderGuid,
                                        // the key the exhibition order holds at this point.
                                        MainApplication.dataService.SaveOExhImages(new OExhImages { ImageUrl = url, OrderGuid = exhibitionOrder.OrderGuid });
                                    }
                                    // As in the cart path, the task only posts to the UI thread,
                                    // so the clean-up and navigation run after this handler
                                    // returns.
                                    Task.Run(async () =>
                                    {
                                        ((Android.App.Activity)fragment.Activity).RunOnUiThread(async () =>
                                        {
                                            // This is the same draft clean-up as the cart path:
                                            // local removal for status 0, a server call when
                                            // online, and a local flag when offline.
                                            if (orderType == OrderType.DraftOrder)
                                            {
                                                if (vOrder.OrderStatusId == 0)
                                                {
                                                    MainApplication.dataService.RemoveOrderList(vOrder.OrderGuid);
                                                }
                                                else if (Utilities.IsInternetConnection(context))
                                                {
                                                    SharedData.Models.Request.MoveDraftToCartRequest request = new SharedData.Models.Request.MoveDraftToCartRequest();
                                                    request.OrderGuid = vOrder.OrderGuid;
                                                    var jsonReasult = DataSerializer.Serialize(request);
                                                    Utilities.WriteToFile(AppMethods.DraftToCart + "\n" + jsonReasult, context);
                                                    BaseResponse result = await GlobalVariable.ServiceCalls<BaseResponse>(AppMethods.DraftToCart, request);
                                                    if (result != null && result.IsSuccess)
                                                    {
                                                        MainApplication.dataService.RemoveOrderList(vOrder.OrderGuid);
                                                    }
                                                }
                                                else
                                                {
                                                    MainApplication.dataService.UpdateOrderDraft2Cart(vOrder, 0);
                                                }
                                            }

                                            // The exhibition screen opens whatever the draft
                                            // clean-up result was.
                                            Intent intent = new Intent(context, typeof(BaseFragmentActivity));
                                            intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "ExOdFragment");
                                            context.StartActivity(intent);
                                            fragment.Activity.Finish();
                                        });
                                    });
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Crashes.TrackError(ex);
                        }
                    };
                }

                // The copy button is made visible on every bind, including orders that have no
                // items.
                close.Visibility = ViewStates.Visible;

                if (!summary.HasOnClickListeners)
                {
                    summary.Click += (a, b) =>
                    {
                        try
                        {
                            // The order is resolved at click time for the same reason as the close
                            // handler: the recycled view may now show another group.
                            int position = listView.GetPositionForView(convertView);
                            if (position < 0)
                                return;

                            Order vOrder = orderList[ExpandableListView.GetPackedPositionGroup(listView.GetExpandableListPosition(position))];
                            // The popup is built from the data service and this adapter's lookups
                            // each time it opens; nothing is cached between opens.
                            ShowPopup(vOrder);
                        }
                        catch (Exception ex)
                        {
                            Crashes.TrackError(ex);
                        }
                    };
                }

                // The handler is attached even while the button is Gone, so a later bind that
                // shows the button already has it.
                if (!fillGrid.HasOnClickListeners)
                {
                    fillGrid.Click += (a, b) =>
                    {
                        try
                        {
                            // The order is resolved at click time because the recycled view may
                            // now show another group.
                            int position = listView.GetPositionForView(convertView);
                            if (position < 0)
                                return;

                            Order vOrder = orderList[ExpandableListView.GetPackedPositionGroup(listView.GetExpandableListPosition(position))];
                            // The order is passed on as found; ShowInGrid decides whether anything
                            // happens.
                            ShowInGrid(vOrder);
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
                Crashes.TrackError(ex);
            }
            // After an exception the view is returned with whatever was bound before the failure,
            // which on a recycled view can include text from another order.
            return convertView;
        }

        /// <summary>
        /// Exceptions here are swallowed without being reported, unlike the other handlers.
        /// </summary>
        public void ShowInGrid(Order order)
        {
            try
            {
                // The grid view is only available from OnlineOrderFragment. From any other
                // fragment the click does nothing.
                if (fragment is OnlineOrderFragment)
                {
                    ((OnlineOrderFragment)fragment).ShowGridView(order);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Shows a full-screen dialog with the order's detail form and three summary tabs. Nothing
        /// is shown when the order has no detail record.
        /// </summary>
        public void ShowPopup(Order order)
        {
            // An exception outside the image block is reported, and if it happens before Show the
            // dialog does not appear.
            try
            {
                // Only the first detail record is used; an order with several shows the first one
                // returned.
                var orderDetail = MainApplication.dataService.GetOrderDetailListOrderWise(order.OrderGuid).FirstOrDefault();
                if (orderDetail != null)
                {
                    Android.Support.V7.App.AlertDialog alertDialog = null;
                    LayoutInflater layoutInflater = LayoutInflater.From(context);
                    View view = layoutInflater.Inflate(Resource.Layout.order_detailview, null);
                    Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(context, Resource.Style.MyAlertDialogStyle);
                    builder.SetView(view);
                    string orderStatus = "";
                    // Only these four statuses get a suffix in the title. Any other status shows
                    // the order number alone.
                    if (order.OrderStatusId == (int)OrderStatus.Received)
                    {
                        orderStatus = "- Received";
                    }
                    else if (order.OrderStatusId == (int)OrderStatus.Hold)
                    {
                        orderStatus = "- Hold";
                    }
                    else if (order.OrderStatusId == (int)OrderStatus.Sent)
                    {
                        orderStatus = "- Sent";
                    }
                    else if (order.OrderStatusId == (int)OrderStatus.Casting)
                    {
                        orderStatus = "- Casting";
                    } else {
                        orderStatus = "";
                    }
                    // For example, order number "1045" with the Hold status gives the title "Order
                    // Detail: 1045 - Hold"; other statuses leave a trailing space after the
                    // number.
                    builder.SetTitle("Order Detail: " + order.OrderNo + " " + orderStatus);

                    Button detail = (Button)view.FindViewById(Resource.Id.bt_detail);
                    Button summary = (Button)view.FindViewById(Resource.Id.bt_summary);
                    var summaryRV = (RecyclerView)view.FindViewById(Resource.Id.rv_summary);
                    var summaryRV2 = (RecyclerView)view.FindViewById(Resource.Id.rv_summary2);
                    var summaryRV3 = (RecyclerView)view.FindViewById(Resource.Id.rv_summary3);

                    ScrollView summaryScroll = (ScrollView)view.FindViewById(Resource.Id.scv_summary);
                    ScrollView formScroll = (ScrollView)view.FindViewById(Resource.Id.scv_form);

                    // Two party code fields are shown: the first holds PartyCode and the second
                    // holds Extra3.
                    EditText tvpartyCode = (EditText)view.FindViewById(Resource.Id.tv_PartyCode_data);
                    EditText tvpartyCode_ = (EditText)view.FindViewById(Resource.Id.tv_PartyCode_data2);

                    EditText tvpartyName = (EditText)view.FindViewById(Resource.Id.tv_PartyName_data);
                    EditText tvPName = (EditText)view.FindViewById(Resource.Id.tv_PartyAdd_data);

                    // State text goes into the tv_City_data view and City text into
                    // tv_PartyGruaName_data.
                    EditText tvState = (EditText)view.FindViewById(Resource.Id.tv_City_data);
                    EditText tvCity = (EditText)view.FindViewById(Resource.Id.tv_PartyGruaName_data);

                    // The first touch and stamp group shows the party's values and stamp image;
                    // the second group shows the Dallavel values and stamp image.
                    EditText tvptouch = (EditText)view.FindViewById(Resource.Id.tv__Touch_data);
                    EditText tvpstamp = (EditText)view.FindViewById(Resource.Id.tv_s_data);
                    ImageView ivpStamp = (ImageView)view.FindViewById(Resource.Id.iv_s);

                    EditText tvctouch = (EditText)view.FindViewById(Resource.Id.tv_c_data);
                    EditText tvcstamp = (EditText)view.FindViewById(Resource.Id.tv_s_data2);
                    ImageView ivcStamp = (ImageView)view.FindViewById(Resource.Id.iv_s_data);

                    EditText tvWorkOrderno = (EditText)view.FindViewById(Resource.Id.tv_wno_data);
                    EditText tvMobileno = (EditText)view.FindViewById(Resource.Id.tvmobile);
                    EditText tvEmail = (EditText)view.FindViewById(Resource.Id.tvEmail);

                    EditText tvGlength = (EditText)view.FindViewById(Resource.Id.tvg);
                    EditText tvRlength = (EditText)view.FindViewById(Resource.Id.tvr);
                    EditText tvBlLength = (EditText)view.FindViewById(Resource.Id.tvbl);
                    EditText tvGblLEngth = (EditText)view.FindViewById(Resource.Id.tvgbl);

                    EditText tvLatakan = (EditText)view.FindViewById(Resource.Id.tvLotokon);
                    EditText tvCha = (EditText)view.FindViewById(Resource.Id.tvChain);
                    EditText tvPatchBhungali = (EditText)view.FindViewById(Resource.Id.tvBhangali);
                    EditText tvRodiumType = (EditText)view.FindViewById(Resource.Id.tvRodiyam);

                    EditText tvNote = (EditText)view.FindViewById(Resource.Id.tvNote);
                    EditText tvNote2 = (EditText)view.FindViewById(Resource.Id.tvNote1);

                    EditText tvMeenaColor = (EditText)view.FindViewById(Resource.Id.tvMina);
                    EditText tvKundan = (EditText)view.FindViewById(Resource.Id.tvKundan);

                    EditText etadDetail = (EditText)view.FindViewById(Resource.Id.etadDetail);
                    EditText etadNana = (EditText)view.FindViewById(Resource.Id.etadNana);
                    EditText etadMotaColor = (EditText)view.FindViewById(Resource.Id.etadMotaColor);
                    CheckBox etadIsHM = (CheckBox)view.FindViewById(Resource.Id.etadIsHM);

                    ImageView ivAttachedFile = (ImageView)view.FindViewById(Resource.Id.ivAttachedFile);
                    ImageView ivAttachedFile2 = (ImageView)view.FindViewById(Resource.Id.ivAttachedFile2);

                    EditText tvorderDate = (EditText)view.FindViewById(Resource.Id.tv_ornddt_data);
                    EditText tvdeliveryDate = (EditText)view.FindViewById(Resource.Id.tv_dldt_data);
                    EditText tvsdate = (EditText)view.FindViewById(Resource.Id.tvsdate);

                    EditText tvJewellerName = (EditText)view.FindViewById(Resource.Id.tv_jn_data);

                    EditText tvReferenceBy = (EditText)view.FindViewById(Resource.Id.tv_rn_data);


                    // The summary panel starts hidden, so the dialog opens on the detail form; the
                    // two tab buttons switch between them.
                    summaryScroll.Visibility = ViewStates.Gone;
                    tvpartyCode.Text = orderDetail.PartyCode;
                    tvpartyCode_.Text = orderDetail.Extra3;
                    tvpartyName.Text = orderDetail.PartyName;
                    // The work order number comes from the order itself, not from the detail
                    // record.
                    tvWorkOrderno.Text = order.WorkOrderNo;
                    // Empty text is shown when a date is missing, rather than a default date.
                    tvorderDate.Text = orderDetail.OrderDate.HasValue ? orderDetail.OrderDate.Value.ToString("dd/MM/yyyy hh:mm tt") : "";
                    tvdeliveryDate.Text = orderDetail.DeliveryDate.HasValue ? orderDetail.DeliveryDate.Value.ToString("dd/MM/yyyy hh:mm tt") : "";
                    // The second date field also shows DeliveryDate.
                    tvsdate.Text = orderDetail.DeliveryDate.HasValue ? orderDetail.DeliveryDate.Value.ToString("dd/MM/yyyy hh:mm tt") : "";

                    tvJewellerName.Text = orderDetail.JewellersName;
                    tvPName.Text = orderDetail.PartyAddress;
                    tvptouch.Text = orderDetail.PartyTouch;
                    tvpstamp.Text = orderDetail.PartyStamp;
                    tvctouch.Text = orderDetail.DallavelTouch;
                    tvcstamp.Text = orderDetail.DallavelStamp;
                    tvCity.Text = orderDetail.City;
                    tvState.Text = orderDetail.State;
                    tvMobileno.Text = orderDetail.PartyPhone;
                    tvEmail.Text = orderDetail.PartyEmail;

                    // Only the first G and L lengths are shown; GRLength2 and LRLength2 are not
                    // displayed in this dialog.
                    tvGlength.Text = orderDetail.GRLength1;
                    tvRlength.Text = orderDetail.LRLength1;
                    tvLatakan.Text = orderDetail.LatakanDetail;
                    // The chain field shows LoopDetail.
                    tvCha.Text = orderDetail.LoopDetail;
                    tvPatchBhungali.Text = orderDetail.PatchBhungaliDetail;
                    tvBlLength.Text = orderDetail.BLLength;
                    tvGblLEngth.Text = orderDetail.GBlLength;
                    tvRodiumType.Text = orderDetail.RohdiumType;
                    tvKundan.Text = orderDetail.Kundan;
                    tvNote.Text = orderDetail.ImpNote;
                    tvNote2.Text = orderDetail.Note1;
                    tvMeenaColor.Text = orderDetail.MinaDetail;

                    etadDetail.Text = orderDetail.AdDetail;
                    etadNana.Text = orderDetail.AdNana;
                    etadMotaColor.Text = orderDetail.AdMotaColor;
                    // The flag is stored as a string. Only "1" checks the box, and null or any
                    // other value leaves it unchecked.
                    if (orderDetail.IsHm == "1")
                    {
                        etadIsHM.Checked = true;
                    }
                    else
                    {
                        etadIsHM.Checked = false;
                    }

                    tvReferenceBy.Text = orderDetail.ReferenceBy;

                       

                    // Any image error is swallowed here so the rest of the dialog still fills.
                    try {
                        // Each of the four images follows the same rule: an empty value leaves the
                        // image view as the layout defines it.
                        if(!string.IsNullOrEmpty(orderDetail.OPStampImageUrl))
                        {
                            // A value containing "/" is treated as a full or local URI and set
                            // directly. A bare name is formatted into the stamp image URL and
                            // loaded through the image loader.
                            if(orderDetail.OPStampImageUrl.Contains("/"))
                            {
                                // The string is parsed as a URI and the image view loads it
                                // itself, without the image loader or its caches.
                                Android.Net.Uri uri = Android.Net.Uri.Parse(orderDetail.OPStampImageUrl);
                                ivpStamp.SetImageURI(uri);
                            }
                            else 
                            {
                                // PartyStampImageUrl is a format template that receives the stored
                                // name as argument 0.
                                var imgUrl = String.Format(GlobalVariable.PartyStampImageUrl, orderDetail.OPStampImageUrl);
                                DisplayImageOptions options = new DisplayImageOptions.Builder()
                                                .ShowImageOnLoading(Resource.Drawable.default_pic)
                                                .ShowImageForEmptyUri(Resource.Drawable.default_pic)
                                                .ShowImageOnFail(Resource.Drawable.default_pic)
                                                .CacheInMemory(true)
                                                .CacheOnDisk(true)
                                                .ConsiderExifParams(true)
                                                .Build();
                                // The listener's callbacks are, in order, completion, start,
                                // failure and cancel; the start callback is empty because this
                                // dialog has no progress indicator for the stamps.
                                MainApplication.imageLoader.DisplayImage(imgUrl, ivpStamp, new ImageLoadingListener(
                                                                                          (imageURL, view1, bitmap) =>
                                                                                          {
                                                                                              // The disk copy is removed once the image is shown,
                                                                                              // so each open downloads it again. The URL is also
                                                                                              // taken off the failed-image list.
                                                                                              MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                              MainApplication.dataService.RemoveFailedImages(imageURL);
                                                                                          },
                                                                                          (imageURL, view1) =>
                                                                                          {
                                                                                          },
                                                                                          (imageURL, view1, failReason) =>
                                                                                          {
                                                                                              // Only a missing file is recorded as a failed image.
                                                                                              // Network or decode failures are not recorded.
                                                                                              if (failReason.Cause is Java.IO.FileNotFoundException)
                                                                                              {
                                                                                                  MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                                                                                              }
                                                                                          },
                                                                                          (imageURL, view1) =>
                                                                                          {
                                                                                              // On cancel the partial disk entry is dropped.
                                                                                              MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                          }));
                            }
                        }
                        // This shares the try with the first stamp, so an exception there skips
                        // this stamp and both attachments as well.
                        if(!string.IsNullOrEmpty(orderDetail.DallavelStampImageUrl))
                        {
                            if(orderDetail.DallavelStampImageUrl.Contains("/"))
                            {
                                Android.Net.Uri uri = Android.Net.Uri.Parse(orderDetail.DallavelStampImageUrl);
                                ivcStamp.SetImageURI(uri);
                            }
                            else 
                            {
                                // The second stamp uses the same party stamp URL template as the
                                // first.
                                var imgUrl = String.Format(GlobalVariable.PartyStampImageUrl, orderDetail.DallavelStampImageUrl);
                                DisplayImageOptions options = new DisplayImageOptions.Builder()
                                                .ShowImageOnLoading(Resource.Drawable.default_pic)
                                                .ShowImageForEmptyUri(Resource.Drawable.default_pic)
                                                .ShowImageOnFail(Resource.Drawable.default_pic)
                                                .CacheInMemory(true)
                                                .CacheOnDisk(true)
                                                .ConsiderExifParams(true)
                                                .Build();
                                // The callbacks match the first stamp's: the disk copy is dropped
                                // after display and only a missing file is recorded as failed.
                                MainApplication.imageLoader.DisplayImage(imgUrl, ivcStamp, new ImageLoadingListener(
                                                                                          (imageURL, view1, bitmap) =>
                                                                                          {
                                                                                              MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                              MainApplication.dataService.RemoveFailedImages(imageURL);
                                                                                          },
                                                                                          (imageURL, view1) =>
                                                                                          {
                                                                                          },
                                                                                          (imageURL, view1, failReason) =>
                                                                                          {
                                                                                              if (failReason.Cause is Java.IO.FileNotFoundException)
                                                                                              {
                                                                                                  MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                                                                                              }
                                                                                          },
                                                                                          (imageURL, view1) =>
                                                                                          {
                                                                                              MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                          }));
                            }
                        }
                        // A value containing "/" is loaded as a URI directly; a bare name is
                        // formatted into the profile image URL.
                        if(!string.IsNullOrEmpty(orderDetail.AttachedFile))
                        {
                            if(orderDetail.AttachedFile.Contains("/"))
                            {
                                Android.Net.Uri uri = Android.Net.Uri.Parse(orderDetail.AttachedFile);
                                ivAttachedFile.SetImageURI(uri);
                            }
                            else 
                            {
                                // Attachments use the profile image URL template, not the stamp
                                // template.
                                var imgUrl = String.Format(GlobalVariable.ProfileImageUrl, orderDetail.AttachedFile);
                                DisplayImageOptions options = new DisplayImageOptions.Builder()
                                                .ShowImageOnLoading(Resource.Drawable.default_pic)
                                                .ShowImageForEmptyUri(Resource.Drawable.default_pic)
                                                .ShowImageOnFail(Resource.Drawable.default_pic)
                                                .CacheInMemory(true)
                                                .CacheOnDisk(true)
                                                .ConsiderExifParams(true)
                                                .Build();
                                MainApplication.imageLoader.DisplayImage(imgUrl, ivAttachedFile, new ImageLoadingListener(
                                                                                          (imageURL, view1, bitmap) =>
                                                                                          {
                                                                                              MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                              MainApplication.dataService.RemoveFailedImages(imageURL);
                                                                                          },
                                                                                          (imageURL, view1) =>
                                                                                          {
                                                                                          },
                                                                                          (imageURL, view1, failReason) =>
                                                                                          {
                                                                                              if (failReason.Cause is Java.IO.FileNotFoundException)
                                                                                              {
                                                                                                  MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                                                                                              }
                                                                                          },
                                                                                          (imageURL, view1) =>
                                                                                          {
                                                                                              MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                          }));
                            }
                        }
                        // The second attachment follows the same rules and URL template as the
                        // first.
                        if(!string.IsNullOrEmpty(orderDetail.AttachedFile2))
                        {
                            if(orderDetail.AttachedFile2.Contains("/"))
                            {
                                Android.Net.Uri uri = Android.Net.Uri.Parse(orderDetail.AttachedFile2);
                                ivAttachedFile2.SetImageURI(uri);
                            }
                            else 
                            {
                                var imgUrl = String.Format(GlobalVariable.ProfileImageUrl, orderDetail.AttachedFile2);
                                DisplayImageOptions options = new DisplayImageOptions.Builder()
                                                .ShowImageOnLoading(Resource.Drawable.default_pic)
                                                .ShowImageForEmptyUri(Resource.Drawable.default_pic)
                                                .ShowImageOnFail(Resource.Drawable.default_pic)
                                                .CacheInMemory(true)
                                                .CacheOnDisk(true)
                                                .ConsiderExifParams(true)
                                                .Build();
                                MainApplication.imageLoader.DisplayImage(imgUrl, ivAttachedFile2, new ImageLoadingListener(
                                                                                          (imageURL, view1, bitmap) =>
                                                                                          {
                                                                                              MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                              MainApplication.dataService.RemoveFailedImages(imageURL);
                                                                                          },
                                                                                          (imageURL, view1) =>
                                                                                          {
                                                                                          },
                                                                                          (imageURL, view1, failReason) =>
                                                                                          {
                                                                                              if (failReason.Cause is Java.IO.FileNotFoundException)
                                                                                              {
                                                                                                  MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                                                                                              }
                                                                                          },
                                                                                          (imageURL, view1) =>
                                                                                          {
                                                                                              MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                          }));
                            }
                        }
                    }
                    catch (Exception) {
                        
                    }

                      
                    // Each summary list gets a vertical linear layout, and HasFixedSize tells it
                    // that its size does not change with the adapter's content.
                    summaryRV.HasFixedSize = true;
                    summaryRV.SetLayoutManager(new LinearLayoutManager(context));
                    summaryRV2.HasFixedSize = true;
                    summaryRV2.SetLayoutManager(new LinearLayoutManager(context));
                    summaryRV3.HasFixedSize = true;
                    summaryRV3.SetLayoutManager(new LinearLayoutManager(context));
                    // Three summaries are built: by brand, by ornament category, and by design
                    // code plus size suffix. A SortedDictionary keeps the rows in key order.
                    SortedDictionary<string, Tuple<int, double>> dic = new SortedDictionary<string, Tuple<int, double>>();
                    SortedDictionary<string, Tuple<int, double>> dic2 = new SortedDictionary<string, Tuple<int, double>>();
                    SortedDictionary<string, Tuple<int, double>> dic3 = new SortedDictionary<string, Tuple<int, double>>();
                    // The GUIDs are compared case-insensitively because order items and orders may
                    // differ in case.
                    foreach (var oItem in orderItems.Where(x => x.OrderGuid.ToLower() == order.OrderGuid.ToLower()))
                    {
                        // When the product was not loaded into ProductList, it falls back to a
                        // single lookup from the data service.
                        OProductGPList oProGP = ProductList.Where(x => x.ID == oItem.FSID).FirstOrDefault();
                        if (oProGP == null)
                        {
                            // The fallback fetches one product at a time, on the UI thread, for
                            // each item whose product the background pass has not loaded.
                            oProGP = MainApplication.dataService.GetOProductGP(oItem.FSID);
                        }
                        // An item whose product cannot be found either way is left out of all
                        // three summaries.
                        if (oProGP != null)
                        {
                            // Items whose three quantities sum to zero are left out of all three
                            // summaries.
                            if (oItem.Qty1 + oItem.Qty2 + oItem.Qty3 > 0)
                            {
                                // A null BrandName makes the SortedDictionary throw, which ends
                                // the whole popup in the outer catch before the dialog is shown.
                                if (dic.ContainsKey(oProGP.BrandName))
                                {
                                    // Each value is a (quantity, weight) pair. Weight2 and Weight3
                                    // count as 0 when null. For example, Qty1=2 at Weight 3.5 plus
                                    // Qty2=1 with Weight2 null adds (3, 7.0).
                                    dic[oProGP.BrandName] = new Tuple<int, double>(dic[oProGP.BrandName].Item1 + (oItem.Qty1 + oItem.Qty2 + oItem.Qty3), dic[oProGP.BrandName].Item2 + ((oItem.Weight * oItem.Qty1) + ((oItem.Weight2.HasValue ? oItem.Weight2.Value : 0) * oItem.Qty2) + ((oItem.Weight3.HasValue ? oItem.Weight3.Value : 0) * oItem.Qty3)));
                                }
                                else
                                {
                                    // The first item for a brand starts its pair and later items
                                    // add to it. For example, (3, 7.0) followed by an item adding
                                    // (1, 2.5) gives (4, 9.5).
                                    dic.Add(oProGP.BrandName, new Tuple<int, double>(oItem.Qty1 + oItem.Qty2 + oItem.Qty3, (oItem.Weight * oItem.Qty1) + ((oItem.Weight2.HasValue ? oItem.Weight2.Value : 0) * oItem.Qty2) + ((oItem.Weight3.HasValue ? oItem.Weight3.Value : 0) * oItem.Qty3)));
                                }

                                // A product with no category is left out of both the category
                                // summary and the design-code summary, even though it was counted
                                // under its brand.
                                if (oProGP.OrnamentCategoryName != null)
                                {
                                    // Category rows accumulate quantity and order-item weight in
                                    // the same way as the brand rows.
                                    if (dic2.ContainsKey(oProGP.OrnamentCategoryName))
                                    {
                                        dic2[oProGP.OrnamentCategoryName] = new Tuple<int, double>(dic2[oProGP.OrnamentCategoryName].Item1 + (oItem.Qty1 + oItem.Qty2 + oItem.Qty3), dic2[oProGP.OrnamentCategoryName].Item2 + ((oItem.Weight * oItem.Qty1) + ((oItem.Weight2.HasValue ? oItem.Weight2.Value : 0) * oItem.Qty2) + ((oItem.Weight3.HasValue ? oItem.Weight3.Value : 0) * oItem.Qty3)));
                                    }
                                    else
                                    {
                                        dic2.Add(oProGP.OrnamentCategoryName, new Tuple<int, double>(oItem.Qty1 + oItem.Qty2 + oItem.Qty3, (oItem.Weight * oItem.Qty1) + ((oItem.Weight2.HasValue ? oItem.Weight2.Value : 0) * oItem.Qty2) + ((oItem.Weight3.HasValue ? oItem.Weight3.Value : 0) * oItem.Qty3)));
                                    }

                                    // The design-code summary uses the product's own Weight,
                                    // Weight2 and Weight3, not the weights stored on the order
                                    // item, so its totals can differ from the brand and category
                                    // rows.
                                    if (oItem.Qty1 > 0)
                                    {
                                        // A null DesignCode also makes the dictionary throw and
                                        // ends the popup. For example, product Weight 2.0 with
                                        // Qty1 3 adds (3, 6.0) under the design code.
                                        if (dic3.ContainsKey(oProGP.DesignCode))
                                        {
                                            dic3[oProGP.DesignCode] = new Tuple<int, double>(dic3[oProGP.DesignCode].Item1 + oItem.Qty1, dic3[oProGP.DesignCode].Item2 + (oProGP.Weight * oItem.Qty1));
                                        }
                                        else
                                        {
                                            dic3.Add(oProGP.DesignCode, new Tuple<int, double>(oItem.Qty1, oItem.Qty1 * oProGP.Weight));
                                        }
                                    }
                                    // WDC is a ';'-separated list. Entry 1 labels the second
                                    // quantity and entry 2 labels the third. A quantity is skipped
                                    // when WDC has no entry for it.
                                    if (oItem.Qty2 > 0 && !string.IsNullOrEmpty(oProGP.WDC) && oProGP.WDC.Split(';').Length > 1)
                                    {
                                        // The key is the design code followed by the WDC suffix.
                                        // For example, DesignCode "AB" with WDC "x;y;z" gives
                                        // "ABy" for Qty2 and "ABz" for Qty3.
                                        string two = oProGP.DesignCode + oProGP.WDC.Split(';')[1];
                                        if (dic3.ContainsKey(two))
                                        {
                                            // Weight2 here is the product's; for example, Weight2
                                            // 1.5 with Qty2 4 adds (4, 6.0) under the suffixed
                                            // key.
                                            dic3[two] = new Tuple<int, double>(dic3[two].Item1 + oItem.Qty2, dic3[two].Item2 + (oProGP.Weight2 * oItem.Qty2));
                                        }
                                        else
                                        {
                                            dic3.Add(two, new Tuple<int, double>(oItem.Qty2, oItem.Qty2 * oProGP.Weight2));
                                        }
                                    }
                                    // The third quantity needs at least three WDC entries, so WDC
                                    // "x;y" gives Qty3 no row.
                                    if (oItem.Qty3 > 0 && !string.IsNullOrEmpty(oProGP.WDC) && oProGP.WDC.Split(';').Length > 2)
                                    {
                                        string three = oProGP.DesignCode + oProGP.WDC.Split(';')[2];
                                        if (dic3.ContainsKey(three))
                                        {
                                            dic3[three] = new Tuple<int, double>(dic3[three].Item1 + oItem.Qty3, dic3[three].Item2 + (oProGP.Weight3 * oItem.Qty3));
                                        }
                                        else
                                        {
                                            // Weight3 is the product's third weight; for example,
                                            // Weight3 0.8 with Qty3 5 adds (5, 4.0).
                                            dic3.Add(three, new Tuple<int, double>(oItem.Qty3, oItem.Qty3 * oProGP.Weight3));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A placeholder entry with a zero tuple is added under a key chosen to sort
                    // after real names in the SortedDictionary, so it becomes the last row.
                    // CartSummaryAdapter receives it like any other entry.
                    dic.Add("ZZZZZZFooter", new Tuple<int, double>(0, 0));
                    // Each summary list gets its own CartSummaryAdapter over its dictionary,
                    // footer entry included.
                    summaryRV.SetAdapter(new CartSummaryAdapter(context, dic));
                    dic2.Add("ZZZZZZFooter", new Tuple<int, double>(0, 0));
                    summaryRV2.SetAdapter(new CartSummaryAdapter(context, dic2));
                    dic3.Add("ZZZZZZFooter", new Tuple<int, double>(0, 0));
                    summaryRV3.SetAdapter(new CartSummaryAdapter(context, dic3));


                    // The two tab handlers set opposite styles and visibilities, so exactly one of
                    // the form and the summary panel is visible after either click.
                    detail.Click += delegate
                    {
                        detail.SetBackgroundResource(Resource.Drawable.button_shape_active);
                        summary.SetBackgroundResource(Resource.Drawable.button_shape_inactive);
                        detail.SetTextColor(context.Resources.GetColor(Resource.Color.White));
                        summary.SetTextColor(context.Resources.GetColor(Resource.Color.TheamColor));
                        formScroll.Visibility = ViewStates.Visible;
                        summaryScroll.Visibility = ViewStates.Gone;

                    };
                    summary.Click += delegate
                    {
                        detail.SetBackgroundResource(Resource.Drawable.button_shape_inactive);
                        summary.SetBackgroundResource(Resource.Drawable.button_shape_active);
                        detail.SetTextColor(context.Resources.GetColor(Resource.Color.TheamColor));
                        summary.SetTextColor(context.Resources.GetColor(Resource.Color.White));
                        formScroll.Visibility = ViewStates.Gone;
                        summaryScroll.Visibility = ViewStates.Visible;
                    };
                    // The OK button is tied to alertDialog, which is assigned below before the
                    // dialog is shown, so it is never null when clicked.
                    Button savebtn = (Button)view.FindViewById(Resource.Id.okbtn);
                    // OK only dismisses; nothing typed into the form fields is read back or saved.
                    savebtn.Click += delegate
                    {
                        alertDialog.Dismiss();
                    };
                    // A cancelable dialog also closes on Back.
                    builder.SetCancelable(true);
                    alertDialog = builder.Create();
                    alertDialog.Show();
                    // Only Width and Height are taken from these params, which makes the dialog
                    // fill the screen.
                    WindowManagerLayoutParams orderLayout = new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, WindowManagerTypes.Phone, WindowManagerFlags.Fullscreen, Format.Translucent);
                    orderLayout.Gravity = GravityFlags.Top;
                    alertDialog.Window.SetLayout(orderLayout.Width, orderLayout.Height);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        public Java.Lang.Object[] GetSections()
        {
            return null;
        }

        /// <summary>
        /// Returning true lets the list report clicks on child rows to its child click listener.
        /// </summary>
        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        /// <summary>
        /// Binds one item row from orderItemList by key position and from ProductList by FSID,
        /// showing up to three size rows and two images, and attaches the image tap and long-press
        /// handlers once per recycled view.
        /// </summary>
        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            try
            {
                if (convertView == null)
                {
                    LayoutInflater infalInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                    convertView = infalInflater.Inflate(Resource.Layout.order_list_row, parent, false);
                }

                // The item is found by key position rather than by order GUID, on the same rule as
                // GetChildrenCount: key index N must belong to the order at orderList[N].
                OrderItem orderItem = orderItemList[orderItemList.Keys.ToList()[groupPosition]][childPosition];

                // A null item leaves the view unbound, so a recycled view keeps the content of the
                // row it last showed.
                if (orderItem != null)
                {

                    TextView counTv = (TextView)convertView.FindViewById(Resource.Id.counTv);
                    counTv.Visibility = ViewStates.Gone;
                    TextView designno = (TextView)convertView.FindViewById(Resource.Id.designNo);
                    ImageView orderImg = (ImageView)convertView.FindViewById(Resource.Id.orderImg);
                    ProgressBar progressBar = (ProgressBar)convertView.FindViewById(Resource.Id.progressBar);
                    ImageView orderImgReference = (ImageView)convertView.FindViewById(Resource.Id.orderImgReference);
                    ProgressBar progressBarReference = (ProgressBar)convertView.FindViewById(Resource.Id.progressBarReference);
                    TextView measureTv = (TextView)convertView.FindViewById(Resource.Id.measureTv);
                    TextView qtytv1 = (TextView)convertView.FindViewById(Resource.Id.qtytv1);
                    TextView weighttv1 = (TextView)convertView.FindViewById(Resource.Id.weighttv1);
                    TextView Kttv = (TextView)convertView.FindViewById(Resource.Id.Kttv);
                    TextView tonetv = (TextView)convertView.FindViewById(Resource.Id.tonetv);
                    TextView centerstonetv = (TextView)convertView.FindViewById(Resource.Id.centerstonetv);
                    TextView metalcolortv = (TextView)convertView.FindViewById(Resource.Id.metalcolortv);
                    TextView tvComment = (TextView)convertView.FindViewById(Resource.Id.tvComment);
                    LinearLayout layDetail_2 = (LinearLayout)convertView.FindViewById(Resource.Id.layDetail_2);
                    TextView tv_measureTv2 = (TextView)convertView.FindViewById(Resource.Id.tv_measureTv2);
                    TextView qtytv12 = (TextView)convertView.FindViewById(Resource.Id.qtytv12);
                    TextView weighttv12 = (TextView)convertView.FindViewById(Resource.Id.weighttv12);
                    TextView tv_measureTv = (TextView)convertView.FindViewById(Resource.Id.tv_measureTv);
                    LinearLayout layDetail_3 = (LinearLayout)convertView.FindViewById(Resource.Id.layDetail_3);
                    TextView measureTv3 = (TextView)convertView.FindViewById(Resource.Id.measureTv3);
                    TextView qtytv13 = (TextView)convertView.FindViewById(Resource.Id.qtytv13);
                    TextView weighttv13 = (TextView)convertView.FindViewById(Resource.Id.weighttv13);
                    // Both extra size rows are hidden at the start of every bind so a recycled
                    // view does not keep rows from the item it showed before; the WDC checks below
                    // show them again.
                    layDetail_2.Visibility = ViewStates.Gone;
                    layDetail_3.Visibility = ViewStates.Gone;

                    // The one-based index, for example "1" for the first child; the field is
                    // hidden just above.
                    counTv.Text = (childPosition + 1).ToString();
                    // Only ProductList is consulted here, with no data service fallback, so rows
                    // bound before the background pass finishes skip the whole product block and
                    // keep the recycled view's earlier text.
                    OProductGPList oProGP = ProductList.Where(x => x.ID == orderItem.FSID).FirstOrDefault();
                    if (oProGP != null)
                    {
                        string str;
                        Order order = orderList.Where(x => x.OrderGuid.ToLower() == orderItem.OrderGuid.ToLower()).FirstOrDefault();
                        designno.Text = oProGP.DesignNo;
                        // The unit name is appended unless it is "size", case-insensitive.
                        // InchAaniName must not be null.
                        measureTv.Text = "Size: " + oProGP.Size + ((oProGP.InchAaniName.ToLower().Equals("size")) ? "" : " " + oProGP.InchAaniName);
                        // The KT, tone, stone and metal texts come straight from the product
                        // record, each behind its label prefix.
                        Kttv.Text = "KT: " + oProGP.Kt;
                        tonetv.Text = "Tone: " + oProGP.ToneName;
                        centerstonetv.Text = "Stone: " + oProGP.CenterStoneName;
                        metalcolortv.Text = "Metal: " + oProGP.MetalColorName;
                        str = null;
                        if (!string.IsNullOrEmpty(oProGP.ImageName))
                        {
                            str = oProGP.ImageName;
                        }
                        if (str != null)
                        {
                            // GPImageUrl is a format template that receives the image name as
                            // argument 0.
                            str = String.Format(GlobalVariable.GPImageUrl, str);
                            // A null or empty image name hides the image view instead of showing
                            // the placeholder.
                            MainApplication.imageLoader.DisplayImage(str, orderImg, new ImageLoadingListener(
                                                                                  (imageURL, view1, bitmap) =>
                                                                                  {
                                                                                      // Same as in ShowPopup: the disk copy is dropped
                                                                                      // after display, so scrolling back may download
                                                                                      // again unless the memory cache still holds the
                                                                                      // image.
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
                                                                                      if (failReason.Cause is Java.IO.FileNotFoundException)
                                                                                      {
                                                                                          MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                                                                                      }
                                                                                  },
                                                                                  (imageURL, view1) =>
                                                                                  {
                                                                                      MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                      progressBar.Visibility = ViewStates.Gone;
                                                                                  }));
                            orderImg.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            orderImg.Visibility = ViewStates.Gone;
                        }
                        string str3;
                        // The reference image follows the product image pattern with its own URL
                        // template and progress bar; an empty name hides the view.
                        if (!string.IsNullOrEmpty(oProGP.ReferenceImageName))
                        {
                            str3 = String.Format(GlobalVariable.ProductReferenceImageUrl, oProGP.ReferenceImageName);
                            MainApplication.imageLoader.DisplayImage(str3, orderImgReference, new ImageLoadingListener(
                                                                                  (imageURL, view1, bitmap) =>
                                                                                  {
                                                                                      MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                      progressBarReference.Visibility = ViewStates.Gone;
                                                                                      MainApplication.dataService.RemoveFailedImages(imageURL);
                                                                                  },
                                                                                  (imageURL, view1) =>
                                                                                  {
                                                                                      progressBarReference.Visibility = ViewStates.Visible;
                                                                                  },
                                                                                  (imageURL, view1, failReason) =>
                                                                                  {
                                                                                      progressBarReference.Visibility = ViewStates.Gone;
                                                                                      if (failReason.Cause is Java.IO.FileNotFoundException)
                                                                                      {
                                                                                          MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                                                                                      }
                                                                                  },
                                                                                  (imageURL, view1) =>
                                                                                  {
                                                                                      MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                      progressBarReference.Visibility = ViewStates.Gone;
                                                                                  }));
                            orderImgReference.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            orderImgReference.Visibility = ViewStates.Gone;
                        }


                        // The first size row's label shows the design number, the same text as the
                        // design number field.
                        tv_measureTv.Text = oProGP.DesignNo;
                        // The first size row shows Qty1 with the order item's own Weight, not the
                        // product's.
                        qtytv1.Text = orderItem.Qty1.ToString();
                        // An empty comment still writes the label, which clears a comment left on
                        // a recycled view.
                        if (!string.IsNullOrEmpty(orderItem.Comment))
                        {
                            tvComment.Text = "Comment: " + orderItem.Comment.ToString();
                        }
                        else
                        {
                            tvComment.Text = "Comment: ";
                        }
                        string nwt = context.GetString(Resource.String.f);
                        // This shows the unit weight times Qty1. For example, Weight 2.5 with Qty1
                        // 4 shows "X 2.5 = 10" in the f format.
                        weighttv1.Text = "X " + string.Format(nwt, orderItem.Weight) + " = " + string.Format(nwt, (orderItem.Weight * orderItem.Qty1));
                        if (!string.IsNullOrEmpty(oProGP.WDC))
                        {
                            // Spaces are removed from WDC on the shared ProductList entry itself,
                            // so later readers see the trimmed value.
                            oProGP.WDC = oProGP.WDC.Replace(" ", "");
                            // The second row is used only when WDC has exactly two entries and
                            // Qty2 is set. With three entries the next block fills both rows.
                            if (oProGP.WDC.ToString().Split(';').Length == 2 && orderItem.Qty2 > 0)
                            {
                                // Entry 1 of WDC labels the second size row; entry 0 is not shown
                                // in this row layout.
                                tv_measureTv2.Text = oProGP.WDC.Split(';')[1];
                                qtytv12.Text = orderItem.Qty2.ToString();
                                // When Weight2 is null, both formatted values are empty and the
                                // row reads "X  = ", because the nullable product is null too.
                                weighttv12.Text = "X " + string.Format(nwt, orderItem.Weight2) + " = " + string.Format(nwt, orderItem.Weight2 * orderItem.Qty2);
                                layDetail_2.Visibility = ViewStates.Visible;
                            }

                            // With three WDC entries, both extra rows are shown when either Qty2
                            // or Qty3 is above zero. Rows with a zero quantity are hidden again
                            // below.
                            if (oProGP.WDC.ToString().Split(';').Length == 3 && orderItem.Qty2 + orderItem.Qty3 > 0)
                            {
                                // For example, WDC "a;b;c" with Qty2 0 and Qty3 2 fills both rows,
                                // and the Qty2 row is then hidden by the quantity checks below.
                                tv_measureTv2.Text = oProGP.WDC.Split(';')[1];
                                qtytv12.Text = orderItem.Qty2.ToString();
                                weighttv12.Text = "X " + string.Format(nwt, orderItem.Weight2) + " = " + string.Format(nwt, orderItem.Weight2 * orderItem.Qty2);
                                measureTv3.Text = oProGP.WDC.Split(';')[2];
                                qtytv13.Text = orderItem.Qty3.ToString();
                                weighttv13.Text = "X " + string.Format(nwt, orderItem.Weight3) + " = " + string.Format(nwt, orderItem.Weight3 * orderItem.Qty3);
                                layDetail_2.Visibility = ViewStates.Visible;
                                layDetail_3.Visibility = ViewStates.Visible;
                            }
                        }
                        // Visibility depends on the quantity alone. A row inside a layout left
                        // Gone above stays hidden either way.
                        if (orderItem.Qty2 == 0)
                        {
                            // The chained assignment sets the same visibility on all three views
                            // of the row.
                            tv_measureTv2.Visibility = qtytv12.Visibility = weighttv12.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            tv_measureTv2.Visibility = qtytv12.Visibility = weighttv12.Visibility = ViewStates.Visible;
                        }

                        if (orderItem.Qty3 == 0)
                        {
                            measureTv3.Visibility = qtytv13.Visibility = weighttv13.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            measureTv3.Visibility = qtytv13.Visibility = weighttv13.Visibility = ViewStates.Visible;
                        }

                        // The handlers are attached once per recycled child view. All four share
                        // this one guard, which checks orderImg only.
                        if (!orderImg.HasOnClickListeners)
                        {
                            // A tap forces the product image to be downloaded again; it needs a
                            // connection and otherwise shows a toast.
                            orderImg.Click += (a, b) =>
                            {
                                try
                                {
                                    if (Utilities.IsInternetConnection(context))
                                    {
                                        int position = listView.GetPositionForView(convertView);
                                        if (position < 0)
                                            return;
                                        // The fragment's SelectedGroup replaces groupPosition,
                                        // because the captured groupPosition belongs to whichever
                                        // row first created this recycled view.
                                        int selGroup = groupPosition;
                                        // If the fragment is none of the three types, the
                                        // groupPosition captured at the first bind of this view is
                                        // used.
                                        if (fragment is OnlineOrderFragment)
                                        {
                                            selGroup = ((OnlineOrderFragment)fragment).SelectedGroup;
                                        }
                                        else if (fragment is OfflineOrderFragment)
                                        {
                                            selGroup = ((OfflineOrderFragment)fragment).SelectedGroup;
                                        }
                                        else if (fragment is DraftOrderFragment)
                                        {
                                            selGroup = ((DraftOrderFragment)fragment).SelectedGroup;
                                        }
                                        // The position is flat: it counts every visible header and
                                        // child row. If only the selected group is expanded and
                                        // the groups above it are collapsed, the group's own
                                        // header is at selGroup. For example, selGroup 2 and a
                                        // clicked row at position 5 give child index 5 - 2 - 1 =
                                        // 2. Expanded groups above the selected one would shift
                                        // this count.
                                        OrderItem vOrderItem = orderItemList[orderItemList.Keys.ToList()[selGroup]][position - selGroup - 1];

                                        // The array is built but not read in this handler. Its
                                        // indexer throws when the order has no entry yet.
                                        string[] images = ProductImages[vOrderItem.OrderGuid].ToArray();
                                        // ProductList is tried first, and the data service fills
                                        // in when the background pass has not loaded the product.
                                        OProductGPList tempoProGP = ProductList.Where(x => x.ID == vOrderItem.FSID).FirstOrDefault();

                                        if (tempoProGP == null)
                                        {
                                            tempoProGP = MainApplication.dataService.GetOProductGP(vOrderItem.FSID);
                                        }

                                        // Without a product there is nothing to reload, and the
                                        // tap ends silently.
                                        if (tempoProGP == null)
                                            return;
                                        // Re-fetches the product image on click. The memory entry
                                        // and the disk entry with the "actualImage" suffix are
                                        // removed first so the loader downloads it again instead
                                        // of reusing the cache.
                                        str = string.Format(GlobalVariable.GPImageUrl, tempoProGP.ImageName);
                                        // The disk key is the URL with "actualImage" appended, a
                                        // different key from the plain URL that the loader
                                        // callbacks remove.
                                        MainApplication.imageLoader.DiskCache.Remove(str + "actualImage");
                                        var memCache = MainApplication.imageLoader.MemoryCache;
                                        // The memory entry for the plain URL is removed so
                                        // DisplayImage cannot answer from memory.
                                        MemoryCacheUtils.RemoveFromCache(str, memCache);
                                        // The placeholder and the progress bar are shown straight
                                        // away, before the loader starts, so the reload is visible
                                        // at once.
                                        orderImg.SetImageResource(Resource.Drawable.default_pic);
                                        progressBar.Visibility = ViewStates.Visible;
                                        MainApplication.imageLoader.DisplayImage(str, orderImg, new ImageLoadingListener(
                                                                                          (imageURL, view1, bitmap) =>
                                                                                          {
                                                                                              // This try keeps a failure in the cache or data
                                                                                              // service calls from escaping the loader callback.
                                                                                              try
                                                                                              {
                                                                                                  MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                                  progressBar.Visibility = ViewStates.Gone;
                                                                                                  MainApplication.dataService.RemoveFailedImages(imageURL);
                                                                                              }
                                                                                              catch (Exception)
                                                                                              {

                                                                                              }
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
                                                                                                  MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                                                                                              }
                                                                                          },
                                                                                          (imageURL, view1) =>
                                                                                          {
                                                                                              MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                              progressBar.Visibility = ViewStates.Gone;
                                                                                          }));
                                    }
                                    else
                                    {
                                        // Offline taps leave the cache and the current image
                                        // untouched.
                                        Toast.MakeText(context, "No internet connection", ToastLength.Long).Show();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Crashes.TrackError(ex);
                                }
                            };
                            // The reference image tap works the same way with the reference URL
                            // template, image view and progress bar.
                            orderImgReference.Click += (a, b) =>
                            {
                                try
                                {
                                    if (Utilities.IsInternetConnection(context))
                                    {
                                        int position = listView.GetPositionForView(convertView);
                                        if (position < 0)
                                            return;
                                        int selGroup = groupPosition;
                                        if (fragment is OnlineOrderFragment)
                                        {
                                            selGroup = ((OnlineOrderFragment)fragment).SelectedGroup;
                                        }
                                        else if (fragment is OfflineOrderFragment)
                                        {
                                            selGroup = ((OfflineOrderFragment)fragment).SelectedGroup;
                                        }
                                        else if (fragment is DraftOrderFragment)
                                        {
                                            selGroup = ((DraftOrderFragment)fragment).SelectedGroup;
                                        }
                                        // Uses the same flat-position arithmetic as the product
                                        // image click, position - selGroup - 1, with the same rule
                                        // about collapsed groups above the selected one.
                                        OrderItem vOrderItem = orderItemList[orderItemList.Keys.ToList()[selGroup]][position - selGroup - 1];

                                        string[] images = ProductImages[vOrderItem.OrderGuid].ToArray();
                                        OProductGPList tempoProGP = ProductList.Where(x => x.ID == vOrderItem.FSID).FirstOrDefault();

                                        if (tempoProGP == null)
                                        {
                                            tempoProGP = MainApplication.dataService.GetOProductGP(vOrderItem.FSID);
                                        }

                                        if (tempoProGP == null)
                                            return;
                                        // Forces a reload of the reference image in the same way
                                        // as the product image click.
                                        str = string.Format(GlobalVariable.ProductReferenceImageUrl, tempoProGP.ReferenceImageName);
                                        MainApplication.imageLoader.DiskCache.Remove(str + "actualImage");
                                        var memCache = MainApplication.imageLoader.MemoryCache;
                                        MemoryCacheUtils.RemoveFromCache(str, memCache);
                                        orderImgReference.SetImageResource(Resource.Drawable.default_pic);
                                        progressBarReference.Visibility = ViewStates.Visible;
                                        MainApplication.imageLoader.DisplayImage(str, orderImgReference, new ImageLoadingListener(
                                                                                          (imageURL, view1, bitmap) =>
                                                                                          {
                                                                                              try
                                                                                              {
                                                                                                  MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                                  progressBarReference.Visibility = ViewStates.Gone;
                                                                                                  MainApplication.dataService.RemoveFailedImages(imageURL);
                                                                                              }
                                                                                              catch (Exception)
                                                                                              {

                                                                                              }
                                                                                          },
                                                                                          (imageURL, view1) =>
                                                                                          {
                                                                                              progressBarReference.Visibility = ViewStates.Visible;
                                                                                          },
                                                                                          (imageURL, view1, failReason) =>
                                                                                          {
                                                                                              progressBarReference.Visibility = ViewStates.Gone;
                                                                                              if (failReason.Cause is Java.IO.FileNotFoundException)
                                                                                              {
                                                                                                  MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                                                                                              }
                                                                                          },
                                                                                          (imageURL, view1) =>
                                                                                          {
                                                                                              MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                                                              progressBarReference.Visibility = ViewStates.Gone;
                                                                                          }));
                                    }
                                    else
                                    {
                                        Toast.MakeText(context, "No internet connection", ToastLength.Long).Show();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Crashes.TrackError(ex);
                                }
                            };
                            // Unlike the taps, the long-press has no connection check; it only
                            // hands image names from ProductImages to the hosting fragment's
                            // viewer.
                            orderImg.LongClick += (a, b) =>
                            {
                                try
                                {
                                    // The long-press resolves the item with the same position and
                                    // SelectedGroup steps as the taps.
                                    int position = listView.GetPositionForView(convertView);
                                    if (position < 0)
                                        return;
                                    int selGroup = groupPosition;
                                    if (fragment is OnlineOrderFragment)
                                    {
                                        selGroup = ((OnlineOrderFragment)fragment).SelectedGroup;
                                    }
                                    else if (fragment is OfflineOrderFragment)
                                    {
                                        selGroup = ((OfflineOrderFragment)fragment).SelectedGroup;
                                    }
                                    else if (fragment is DraftOrderFragment)
                                    {
                                        selGroup = ((DraftOrderFragment)fragment).SelectedGroup;
                                    }
                                    // Uses the same flat-position-to-child mapping as the click
                                    // handlers.
                                    OrderItem vOrderItem = orderItemList[orderItemList.Keys.ToList()[selGroup]][position - selGroup - 1];

                                    // The indexer throws when the item's order has no entry yet,
                                    // for example before the background pass reaches it; the outer
                                    // catch reports that.
                                    string[] images = ProductImages[vOrderItem.OrderGuid].ToArray();
                                    OProductGPList tempoProGP = ProductList.Where(x => x.ID == vOrderItem.FSID).FirstOrDefault();

                                    if (tempoProGP == null)
                                    {
                                        tempoProGP = MainApplication.dataService.GetOProductGP(vOrderItem.FSID);
                                    }

                                    if (tempoProGP == null)
                                        return;

                                    // Errors inside the viewer call are swallowed without being
                                    // reported.
                                    try
                                    {
                                        // The index is -1 when the image name is not in the
                                        // order's list, for example when the background fill
                                        // skipped it. ShowLargeImage then receives -1.
                                        int imageIndex = images.ToList().IndexOf(tempoProGP.ImageName);
                                        // The last argument selects the image kind: 1 for product
                                        // images here and 2 for reference images below.
                                        if (fragment is OnlineOrderFragment)
                                            ((OnlineOrderFragment)fragment).ShowLargeImage(images, imageIndex, 1);
                                        else if (fragment is OfflineOrderFragment)
                                            ((OfflineOrderFragment)fragment).ShowLargeImage(images, imageIndex, 1);
                                        else if (fragment is DraftOrderFragment)
                                            ((DraftOrderFragment)fragment).ShowLargeImage(images, imageIndex, 1);

                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                catch (Exception ex)
                                {
                                    Crashes.TrackError(ex);
                                }
                            };
                            // The reference long-press mirrors the product long-press, passing
                            // kind 2 and the reference image list.
                            orderImgReference.LongClick += (a, b) =>
                            {
                                try
                                {
                                    int position = listView.GetPositionForView(convertView);
                                    if (position < 0)
                                        return;

                                    int selGroup = groupPosition;
                                    if (fragment is OnlineOrderFragment)
                                    {
                                        selGroup = ((OnlineOrderFragment)fragment).SelectedGroup;
                                    }
                                    else if (fragment is OfflineOrderFragment)
                                    {
                                        selGroup = ((OfflineOrderFragment)fragment).SelectedGroup;
                                    }
                                    else if (fragment is DraftOrderFragment)
                                    {
                                        selGroup = ((DraftOrderFragment)fragment).SelectedGroup;
                                    }
                                    // Uses the same flat-position-to-child mapping as the other
                                    // image handlers.
                                    OrderItem vOrderItem = orderItemList[orderItemList.Keys.ToList()[selGroup]][position - selGroup - 1];

                                    // This list can hold null for items without a reference image,
                                    // and IndexOf counts those entries; for example, [null, "r2"]
                                    // gives index 1 for "r2".
                                    string[] images = ProductReferenceImages[vOrderItem.OrderGuid].ToArray();
                                    OProductGPList tempoProGP = ProductList.Where(x => x.ID == vOrderItem.FSID).FirstOrDefault();

                                    if (tempoProGP == null)
                                    {
                                        tempoProGP = MainApplication.dataService.GetOProductGP(vOrderItem.FSID);
                                    }

                                    if (tempoProGP == null)
                                        return;

                                    try
                                    {
                                        // A reference name missing from the list gives -1, which
                                        // is passed on as the start index.
                                        int imageIndex = images.ToList().IndexOf(tempoProGP.ReferenceImageName);
                                        if (fragment is OnlineOrderFragment)
                                            ((OnlineOrderFragment)fragment).ShowLargeImage(images, imageIndex, 2);
                                        else if (fragment is OfflineOrderFragment)
                                            ((OfflineOrderFragment)fragment).ShowLargeImage(images, imageIndex, 2);
                                        else if (fragment is DraftOrderFragment)
                                            ((DraftOrderFragment)fragment).ShowLargeImage(images, imageIndex, 2);
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                catch (Exception ex)
                                {
                                    Crashes.TrackError(ex);
                                }
                            };
                        }

                    }
                }


            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);

            }

            // The view is returned even when binding failed part-way, so the list still receives a
            // row.
            return convertView;
        }

        /// <summary>
        /// An empty search restores the unfiltered lists. Otherwise, orders whose order number or
        /// work order number contains the text, case-insensitive, keep all their items. Other
        /// orders are kept only with the items whose design number contains the text.
        /// </summary>
        public void filter(string SearchText)
        {
            // A failure anywhere in the search leaves orderList and orderItemList as they were,
            // because they are only replaced at the end.
            try
            {
                List<Order> list = new List<Order>();
                Dictionary<string, List<OrderItem>> dictOrderList = new Dictionary<string, List<OrderItem>>();
                if (string.IsNullOrEmpty(SearchText))
                {
                    list = ActualOrderList;
                }
                else
                {
                    list = ActualOrderList.Where(x => (x.WorkOrderNo != null && x.WorkOrderNo.ToLower().Contains(SearchText.ToLower()) || x.OrderNo.ToLower().Contains(SearchText.ToLower()))).ToList();
                }
                // This block decides the result alone. The list built just above is overwritten in
                // both branches.
                if (string.IsNullOrEmpty(SearchText))
                {
                    list = ActualOrderList;
                    // An empty search hands back the unfiltered dictionary instance itself, not a
                    // copy.
                    dictOrderList = ActualOrderItemList;
                }
                else
                {
                    // OrderNo must not be null: a null OrderNo throws here, and the catch leaves
                    // the displayed lists as they were. For example, "ab" matches OrderNo "AB-12"
                    // or WorkOrderNo "Xab".
                    list = ActualOrderList.Where(x => (x.WorkOrderNo != null && x.WorkOrderNo.ToLower().Contains(SearchText.ToLower()) || x.OrderNo.ToLower().Contains(SearchText.ToLower()))).ToList();

                    // Keys are visited in the unfiltered dictionary's order, so the new
                    // dictionary's keys keep that relative order.
                    foreach (var item in ActualOrderItemList.Keys)
                    {
                        // An order matched by number takes the else branch below; every other
                        // order is searched item by item.
                        if (list.Where(x => x.OrderGuid.ToLower() == item.ToLower()).Count() == 0)
                        {
                            // Items whose FSID is not yet in IDCode, which the background fill
                            // provides, do not match.
                            List<OrderItem> listOrderItem;
                            lock (IDCode)
                            {
                                // For example, with IDCode mapping FSID 5 to "AB012", the search
                                // "b01" matches because "ab012" contains "b01".
                                listOrderItem = ActualOrderItemList[item].Where(x => (IDCode.ContainsKey(x.FSID) && IDCode[x.FSID].ToLower().Contains(SearchText.ToLower()))).ToList();
                            }
                            // Orders with no matching item are left out of both the list and the
                            // dictionary.
                            if (listOrderItem != null && listOrderItem.Count > 0)
                            {
                                if (!dictOrderList.ContainsKey(item))
                                {
                                    dictOrderList.Add(item, new List<OrderItem>());
                                }
                                dictOrderList[item].AddRange(listOrderItem);
                                // Each matching order is added once, after the orders matched by
                                // number. The list is put in key order after the loop.
                                if (list.Where(x => x.OrderGuid.ToLower() == item.ToLower()).Count() == 0)
                                {
                                    // The order record is taken from the unfiltered list by a
                                    // case-insensitive GUID match.
                                    list.Add(ActualOrderList.Where(x => x.OrderGuid.ToLower() == item.ToLower()).FirstOrDefault());
                                }
                            }
                        }
                        else
                        {
                            // Orders that matched by number keep their full item list.
                            if (!dictOrderList.ContainsKey(item))
                            {
                                dictOrderList.Add(item, new List<OrderItem>());
                            }
                            // An order matched by number whose item list is empty still gets an
                            // empty entry, so it keeps a key position.
                            var temprecord = ActualOrderItemList[item];
                            if (temprecord != null && temprecord.Count > 0)
                            {
                                dictOrderList[item].AddRange(temprecord);
                            }

                        }
                    }
                    var keyOrder = dictOrderList.Keys.Select(k => k.ToLower()).ToList();
                    // For example, keys in the order g1, g2, g3 and a list of g3 then g1 give g1
                    // then g3. An order whose GUID is not a key, such as one matched by number but
                    // absent from the item dictionary, gets int.MaxValue and moves to the end;
                    // OrderBy keeps ties in their existing order.
                    list = list.OrderBy(x => { int i = keyOrder.IndexOf(x.OrderGuid.ToLower()); return i < 0 ? int.MaxValue : i; }).ToList();
                }

                // These guards apply when the constructor failed before setting the unfiltered
                // collections and the search is empty; an empty list is then shown.
                if (list == null)
                {
                    list = new List<Order>();
                }
                if (dictOrderList == null)
                {
                    dictOrderList = new Dictionary<string, List<OrderItem>>();
                }
                // Both collections are swapped before the notify call, so the group and child
                // counts stay consistent with each other.
                orderList = list;
                orderItemList = dictOrderList;
                // The list then asks again for counts and views, so the rows are rebound against
                // the new collections.
                NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
    }
}
