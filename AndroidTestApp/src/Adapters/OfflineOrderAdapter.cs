/*
 * Shows offline orders in a list, one row per order. Each row has a 1-based index, the ordering
 * user's name, the total quantity and the total weight. Every GetView call recomputes the totals
 * by reading the order's items from the data service and summing three quantity slots against the
 * product's three matching weights.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidTestApp.SharedData.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AndroidTestApp.Adapters
{
    public class OfflineOrderAdapter : ArrayAdapter<Order>
    {
        private Context context;

        private List<Order> orderList;
        public OfflineOrderAdapter(Context _context, List<Order> _orderlist) : base(_context, Resource.Layout.cell_offline_order, _orderlist)
        {
            context = _context;
            orderList = _orderlist;
        }

        public new Order GetItem(int i)
        {
            return base.GetItem(i);
        }

        public new long GetItemId(int i)
        {
            return base.GetItemId(i);
        }

        /// <summary>
        /// Reuses the recycled view when one is supplied; otherwise it inflates cell_offline_order.
        /// </summary>
        public override View GetView(int i, View view, ViewGroup viewGroup)
        {

            if (view == null)
            {
                view = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.cell_offline_order, viewGroup, false);
            }
            TextView tvUserName = view.FindViewById<TextView>(Resource.Id.tv_username);
            TextView tvQty = view.FindViewById<TextView>(Resource.Id.tv_qty);
            TextView tvTotalWT = view.FindViewById<TextView>(Resource.Id.tv_total_weight);
            TextView tvIndex = view.FindViewById<TextView>(Resource.Id.tv_index);


            // Reads from the constructor's list, the same list handed to the base adapter.
            Order order = orderList[i];

            tvIndex.Text = (i + 1).ToString();

            // An order whose UserID matches no user shows an empty name.
            tvUserName.Text = MainApplication.dataService.GetAppUser(order.UserID).FirstOrDefault()?.AppUsername ?? string.Empty;

            var totalQty = 0;
            Double totalWT = 0;
            var orderItemList = MainApplication.dataService.GetOrderItemListOrderWise(order.OrderGuid);
            // Products for all item FSIDs are fetched in one batch. An item whose product is
            // missing from the batch falls back to a single lookup below.
            var oProductGPExList = MainApplication.dataService.GetOProductGPExList(orderItemList.Select(x => x.FSID).ToList(), false);
            foreach (var item in orderItemList)
            {
                totalQty = totalQty + item.Qty1 + item.Qty2 + item.Qty3;

                var oProductGP = oProductGPExList.Where(x => x.ID == item.FSID).FirstOrDefault();
                if (oProductGP == null)
                {
                    oProductGP = MainApplication.dataService.GetOProductGP(item.FSID);
                }

                // For example, Qty1 = 2 at Weight 1.5 plus Qty2 = 1 at Weight2 0.5 plus Qty3 = 0
                // adds 3.5 to the total.
                totalWT += (item.Qty1 * oProductGP.Weight) + (item.Qty2 * oProductGP.Weight2) + (item.Qty3 * oProductGP.Weight3);
            }

            tvQty.Text = totalQty.ToString();
            string weight = context.GetString(Resource.String.string_weight);
            // string_weight is a format string that receives the total weight at {0}.
            tvTotalWT.Text = string.Format(weight, totalWT);

            return view;
        }
    }
}
