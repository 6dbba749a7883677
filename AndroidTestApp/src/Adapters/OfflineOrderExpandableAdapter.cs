/*
 * Shows offline orders as an expandable list. Each group row shows an order's date, total quantity
 * and total weight, and each child row shows an order item's serial number. Groups are taken from
 * orderList by position. Children are taken from the dictionary entry whose key sits at the same
 * position in its Keys sequence, so that key order must line up with orderList. Group totals are
 * recomputed from the data service on every GetGroupView call.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidTestApp.SharedData.Models;
using System.Collections.Generic;
using System.Linq;

namespace AndroidTestApp.Adapters
{
    public class OfflineOrderExpandableAdapter : BaseExpandableListAdapter
    {
        private Context context;

        private List<Order> orderList;

        /// <summary>
        /// Keys are reached by their position in Keys (the group index), not by value.
        /// </summary>
        private Dictionary<int, List<OrderItem>> orderItemList;
        public OfflineOrderExpandableAdapter(Context _context, List<Order> _orderlist, Dictionary<int, List<OrderItem>> _orderItemList)
        {
            context = _context;
            orderList = _orderlist;
            orderItemList = _orderItemList;
        }
        public override int GroupCount
        {
            get
            {
                return orderList.Count;
            }
        }

        /// <summary>
        /// Ids are plain positions, so they are not reported as stable.
        /// </summary>
        public override bool HasStableIds
        {
            get
            {
                return false;
            }
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            // For example, with Keys in order {7, 3}, group 1 reads the list under key 3 and
            // returns its count.
            var orderItemArrayList = orderItemList[orderItemList.Keys.ToList()[groupPosition]];
            return orderItemArrayList.Count();
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            // Uses the same position-to-key mapping as GetChildrenCount, so counts and child views
            // agree.
            var item = orderItemList[orderItemList.Keys.ToList()[groupPosition]][childPosition];
            if (convertView == null)
            {
                convertView = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.cell_offline_order_child, parent, false);
            }

            TextView tvIndex = convertView.FindViewById<TextView>(Resource.Id.tv_index);
            tvIndex.Text = item.SrNo.ToString();
            return convertView;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {

            if (convertView == null)
            {
                convertView = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.cell_offline_order, parent, false);
            }

            // The tv_username view of the shared cell_offline_order layout shows the order date
            // here.
            TextView tvDate = convertView.FindViewById<TextView>(Resource.Id.tv_username);
            TextView tvQty = convertView.FindViewById<TextView>(Resource.Id.tv_qty);
            TextView tvTotalWT = convertView.FindViewById<TextView>(Resource.Id.tv_total_weight);

            Order order = orderList[groupPosition];
            // OrderDate must have a value. It is formatted as day/month/year with a 12-hour time
            // and AM/PM.
            tvDate.Text = order.OrderDate.Value.ToString("dd/MM/yyyy hh:mm tt");
            int TotalQty = 0;
            double TotalWeight = 0.0;
            MainApplication.dataService.GetOrderItemListOrderWise(order.OrderGuid).ForEach(x => TotalQty = TotalQty + x.Qty1 + x.Qty2 + x.Qty3);
            // The item list is fetched again here, and the product list is queried once per
            // quantity slot. A slot whose product is not found adds zero weight.
            MainApplication.dataService.GetOrderItemListOrderWise(order.OrderGuid).ForEach(x =>
            TotalWeight = TotalWeight +
            (
                    x.Qty1 * (MainApplication.dataService.GetOProductGPList(x.FSID).FirstOrDefault()?.Weight ?? 0)
                    +
                    x.Qty2 * (MainApplication.dataService.GetOProductGPList(x.FSID).FirstOrDefault()?.Weight2 ?? 0)
                    +
                    x.Qty3 * (MainApplication.dataService.GetOProductGPList(x.FSID).FirstOrDefault()?.Weight3 ?? 0)
            ));

            tvQty.Text = TotalQty.ToString();
            string weight = context.GetString(Resource.String.string_weight);
            // string_weight is the same format string the flat order list uses, receiving the
            // weight at {0}.
            tvTotalWT.Text = string.Format(weight, TotalWeight);

            return convertView;
        }

        /// <summary>
        /// Every child row is reported as selectable.
        /// </summary>
        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    }
}
