/*
 * Shows a cart summary as one row per unit name, followed by a totals footer. The constructor sums
 * every quantity and weight in the dictionary and builds a list of keys in row order. That list
 * drives view types, binding and each row's lookup into the dictionary. The footer key selects
 * view type 1, which OnCreateViewHolder inflates as the footer layout. Every other key uses type
 * 0, the plain row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Content;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Adapters
{
    public class CartSummaryAdapter : RecyclerView.Adapter
	{
		readonly Context context;
		/// <summary>
		/// SortedDictionary orders keys with the default string comparer. The rows follow that order,
		/// except that the footer key is always placed on the last row.
		/// </summary>
		SortedDictionary<string, Tuple<int, double>> CartSummary;
		List<string> unitNames;
		int totalQty;
		double totalWeight;		

		public CartSummaryAdapter(Context _context, SortedDictionary<string, Tuple<int, double>> _CartSummary)
        {
			try
			{
				context = _context;
				CartSummary = _CartSummary;

				foreach (var item in CartSummary.Values)
				{
					// Every entry adds to the totals, including the footer key's own entry. For
					// example, entries (2, 1.5) and (3, 2.0) give a quantity of 5 and a weight of
					// 3.5.
					totalQty += item.Item1;
					totalWeight += item.Item2;
				}

				// Keys come out in dictionary order without the footer key. The footer key is then
				// appended only if it is present, so it always ends up on the last row.
				unitNames = CartSummary.Keys.Where(k => k != "ZZZZZZFooter").ToList();
				if (CartSummary.ContainsKey("ZZZZZZFooter"))
				{
					unitNames.Add("ZZZZZZFooter");
				}
			}
			catch (Exception exc)
			{
				Crashes.TrackError(exc);
			}
		}

		public override int ItemCount => CartSummary.Count;

		public override int GetItemViewType(int i)
		{
			string unitName = unitNames[i];
			if(unitName == "ZZZZZZFooter")
			{
				return 1;
			}
			return 0;
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int i)
		{
			try
			{
				string txtSrNo = context.GetString(Resource.String.txtSrNo);
				string txtWeight = context.GetString(Resource.String.txtWeight);

				if (viewHolder is RowItem)
				{
					RowItem holder = (RowItem)viewHolder;

					// Serial numbers are 1-based and formatted through the txtSrNo string
					// resource, so the row at index 0 shows 1.
					holder.srNo.Text = string.Format(txtSrNo, i + 1);
					holder.unitName.Text = unitNames[i];
					holder.qty.Text = CartSummary[unitNames[i]].Item1.ToString();
					holder.totalWeight.Text = string.Format(txtWeight, CartSummary[unitNames[i]].Item2);
				}
				else if (viewHolder is FooterItem)
				{
					FooterItem holder = (FooterItem)viewHolder;

					holder.ttlQty.Text = totalQty.ToString();
					holder.ttlWeight.Text = string.Format(txtWeight, totalWeight);
				}
			}
			catch (Exception exc)
			{
				Crashes.TrackError(exc);
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			switch (viewType)
			{
				case 1:
					View footer = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.unit_qty_foot, parent, false);
					return new FooterItem(footer);

				case 0:
					View root = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.unit_qty_row, parent, false);
					return new RowItem(root);

				default:
					return null;
			}
		}

		class RowItem : RecyclerView.ViewHolder
		{
			public TextView srNo, unitName, qty, totalWeight;

			public RowItem(View view) : base(view)
			{
				totalWeight = view.FindViewById<TextView>(Resource.Id.totalWeight);
				qty = view.FindViewById<TextView>(Resource.Id.qty);
				unitName = view.FindViewById<TextView>(Resource.Id.unitName);
				srNo = view.FindViewById<TextView>(Resource.Id.srNo);
			}
		}

		class FooterItem : RecyclerView.ViewHolder
		{
			public TextView ttlQty, ttlWeight;

			public FooterItem(View view):base(view)
			{
				ttlQty = view.FindViewById<TextView>(Resource.Id.ttlQty);
				ttlWeight = view.FindViewById<TextView>(Resource.Id.ttlWeight);
			}
		}
	}
}
