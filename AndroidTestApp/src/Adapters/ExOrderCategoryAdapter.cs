/*
 * Presents an editable list of order lines, each with a design code, a design number, three
 * quantities and a comment, and writes what the user types back into the items. Two lists are
 * kept: the full list and the displayed list. They start as the same object and split when filter
 * builds a narrowed copy, and adding or removing a line touches both when they differ. Each
 * recycled row gets its handlers once; when a handler fires, it finds the row's current position
 * from the RecyclerView. Enter or Search in a quantity or design number field appends a line that
 * copies the last line's design code.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidTestApp.SharedData.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidTestApp.FastScroll;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Adapters
{
    public class ExOrderCategoryAdapter : BaseRecyclerAdapter, View.IOnKeyListener
	{
		readonly Context context;
		/// <summary>
		/// OExhItemList is what the rows show, and ActualOExhItemList is the unfiltered list.
		/// ReferenceEquals between them tells whether a filter is in effect.
		/// </summary>
		List<OExhItem> OExhItemList;
		List<OExhItem> ActualOExhItemList;
		readonly RecyclerView recyclerView;
		readonly AndroidTestApp.Fragments.ExOdFragment fragment;
		/// <summary>
		/// Suggestion source, handed to a fresh AutoAdapter each time a row is bound.
		/// </summary>
		List<string> DesignCodes;		

		public class ExhProductItemHolder : RecyclerView.ViewHolder
		{
			public View mainView;
			public Fragments.InstantAutoComplete actvDesignCode;
			public EditText etQty1, etQty2, etQty3; public EditText etComment;
			public EditText etDesignNo;
			public ImageView ivRemove;
			public LinearLayout history_row;

			/// <summary>
			/// Caches the row's fields, and asks for the keyboard on the design number field when
			/// the holder is created.
			/// </summary>
			public ExhProductItemHolder(View view, Fragments.ExOdFragment fragment) : base(view)
			{
				mainView = view;
				actvDesignCode = view.FindViewById<Fragments.InstantAutoComplete>(Resource.Id.actvDesignCode);
				etDesignNo = view.FindViewById<EditText>(Resource.Id.etDesignNo);
				etQty1 = view.FindViewById<EditText>(Resource.Id.etQty1);
				etQty2 = view.FindViewById<EditText>(Resource.Id.etQty2);
				etQty3 = view.FindViewById<EditText>(Resource.Id.etQty3);
				etComment = view.FindViewById<EditText>(Resource.Id.etComment);
				ivRemove = view.FindViewById<ImageView>(Resource.Id.ivRemove);
				history_row = view.FindViewById<LinearLayout>(Resource.Id.history_row);

				actvDesignCode.setShowAlways(true);

				InputMethodManager imm = (InputMethodManager)fragment.Context.GetSystemService(Context.InputMethodService);
				imm.ShowSoftInput(etDesignNo, ShowFlags.Implicit);
			}
		}

		public ExOrderCategoryAdapter(AndroidTestApp.Fragments.ExOdFragment _fragment, Context _context, List<OExhItem> _arrayList, RecyclerView _recyclerView, List<string> DesignCodes)
        {
			fragment = _fragment;
			context = _context;
			OExhItemList = _arrayList;
			recyclerView = _recyclerView;
			ActualOExhItemList = _arrayList;
			this.DesignCodes = DesignCodes;
        }
		
		public override int ItemCount => OExhItemList.Count;

		internal void filter(string FilterText)
		{
			try
			{
				if (string.IsNullOrEmpty(FilterText))
				{
					// An empty filter restores the full list object itself, so the two fields are
					// again the same reference.
					OExhItemList = ActualOExhItemList;
				}
				else
				{
					// FilterText is compared against lowercased fields as given, so callers must
					// pass it lowercased. A filtered result is a new list, so adding or removing
					// rows must then also change the full list.
					OExhItemList = ActualOExhItemList.Where(x =>
					(!string.IsNullOrEmpty(x.DesignNo) && x.DesignNo.ToLower().Contains(FilterText))
					|| (!string.IsNullOrEmpty(x.OC) && x.OC.ToLower().Contains(FilterText))
					|| (!string.IsNullOrEmpty(x.StyleNo) && x.StyleNo.ToLower().Contains(FilterText))).ToList();
				}
				NotifyDataSetChanged();
			}
			catch (Exception exc)
			{
				Crashes.TrackError(exc);
			}
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			try
			{
				ExhProductItemHolder itemHolder = (ExhProductItemHolder)holder;
				OExhItem item = OExhItemList[holder.Position];

				// A new suggestion adapter is made on every bind. Threshold 1 starts suggestions
				// after one typed character.
				AutoAdapter adapterDesignCode = new AutoAdapter(context, Android.Resource.Layout.SimpleDropDownItem1Line, DesignCodes);
				itemHolder.actvDesignCode.Threshold = 1;
				itemHolder.actvDesignCode.Adapter = adapterDesignCode;

				itemHolder.actvDesignCode.Text = item.OC;
				itemHolder.etDesignNo.Text = item.StyleNo;
				itemHolder.etQty1.Text = item.Qty.ToString();
				itemHolder.etQty2.Text = item.Qty2.ToString();
				itemHolder.etQty3.Text = item.Qty3.ToString();
				itemHolder.etComment.Text = item.Comment;

				// Holders are recycled, so handlers are attached only on a holder's first bind,
				// with the remove button's listener serving as the marker. Attaching them again
				// would stack duplicate handlers on the same views.
				if (!itemHolder.ivRemove.HasOnClickListeners)
				{
					itemHolder.etQty1.SetOnKeyListener(this);
					itemHolder.etQty2.SetOnKeyListener(this);
					itemHolder.etQty3.SetOnKeyListener(this);
					itemHolder.etDesignNo.SetOnKeyListener(this);

					itemHolder.etQty1.AfterTextChanged += delegate
					{
						try
						{
							if (string.IsNullOrEmpty(itemHolder.etQty1.Text))
								return;

							// The position is looked up when the text changes, not captured at
							// bind time, because the holder may since hold another item. A
							// negative result means the view is not an attached child, and the
							// change is ignored.
							int itemPosition = recyclerView.GetChildPosition(itemHolder.mainView);
							if (itemPosition < 0)
								return;

							// Text that is not a whole number makes int.Parse throw. The catch
							// then leaves the item's previous quantity in place.
							OExhItemList[itemPosition].Qty = string.IsNullOrEmpty(itemHolder.etQty1.Text) ? 1 : int.Parse(itemHolder.etQty1.Text);
						}
						catch (Exception exc) { }
					};

					itemHolder.etQty2.AfterTextChanged += delegate
					{
						try
						{
							if (string.IsNullOrEmpty(itemHolder.etQty2.Text))
								return;

							int itemPosition = recyclerView.GetChildPosition(itemHolder.mainView);
							if (itemPosition < 0)
								return;

							OExhItemList[itemPosition].Qty2 = string.IsNullOrEmpty(itemHolder.etQty2.Text) ? 0 : int.Parse(itemHolder.etQty2.Text);
						}
						catch (Exception exc) { }
					};

					itemHolder.etQty3.AfterTextChanged += delegate
					{
						try
						{
							if (string.IsNullOrEmpty(itemHolder.etQty3.Text))
								return;

							int itemPosition = recyclerView.GetChildPosition(itemHolder.mainView);
							if (itemPosition < 0)
								return;

							OExhItemList[itemPosition].Qty3 = string.IsNullOrEmpty(itemHolder.etQty3.Text) ? 0 : int.Parse(itemHolder.etQty3.Text);
						}
						catch (Exception exc) { }
					};
					
					// Unlike the other fields, a comment that has been emptied is still written
					// back.
					itemHolder.etComment.AfterTextChanged += delegate
					{
						try
						{
							int itemPosition = recyclerView.GetChildPosition(itemHolder.mainView);
							if (itemPosition < 0)
								return;

							OExhItemList[itemPosition].Comment = itemHolder.etComment.Text;
						}
						catch (Exception exc) { }
					};

					itemHolder.actvDesignCode.AfterTextChanged += delegate
					{
						try
						{
							if (string.IsNullOrEmpty(itemHolder.actvDesignCode.Text))
								return;

							int itemPosition = recyclerView.GetChildPosition(itemHolder.mainView);
							if (itemPosition < 0)
								return;

							OExhItemList[itemPosition].OC = itemHolder.actvDesignCode.Text;
						}
						catch (Exception exc) { }
					};

					itemHolder.etDesignNo.AfterTextChanged += delegate
					{
						try
						{
							if (string.IsNullOrEmpty(itemHolder.etDesignNo.Text))
								return;

							int itemPosition = recyclerView.GetChildPosition(itemHolder.mainView);
							if (itemPosition < 0)
								return;

							// The design number field feeds both StyleNo and DesignNo, so filter
							// can match on either.
							OExhItemList[itemPosition].StyleNo = itemHolder.etDesignNo.Text;
							OExhItemList[itemPosition].DesignNo = itemHolder.etDesignNo.Text;
						}
						catch (Exception exc) { }
					};
					
					itemHolder.ivRemove.Click += delegate
					{
						try
						{
							int pos = recyclerView.GetChildPosition(itemHolder.mainView);

							if (pos < 0)
								return;

							if (OExhItemList.Count > pos)
							{
								OExhItem currOExhItem = OExhItemList[pos];
								// When both fields point to the same list, one RemoveAt covers
								// both. When a filter is active, the item is also removed from the
								// full list, by reference.
								if (ReferenceEquals(ActualOExhItemList, OExhItemList))
								{
									OExhItemList.RemoveAt(pos);
								}
								else
								{
									ActualOExhItemList.Remove(currOExhItem);
									OExhItemList.RemoveAt(pos);
								}
								NotifyItemRemoved(pos);
								NotifyItemRangeChanged(position, OExhItemList.Count);
							}
						}
						catch (Exception exc) { }
					};

					// Picking a design code suggestion moves focus to the design number field.
					itemHolder.actvDesignCode.OnItemClickListener = new DesignCodeSelection(itemHolder);					
				}

				// Focus goes to the first empty field: the design code if it is blank, otherwise
				// the design number.
				if (string.IsNullOrEmpty(item.OC))
				{
					itemHolder.actvDesignCode.RequestFocus();
				}					
				else if (string.IsNullOrEmpty(item.StyleNo))
				{
					itemHolder.etDesignNo.RequestFocus();
				}
			}
			catch (Exception exc)
			{
				Crashes.TrackError(exc);
			}
		}

		class DesignCodeSelection : Java.Lang.Object, AdapterView.IOnItemClickListener
		{
			private ExhProductItemHolder viewHolder;
			public DesignCodeSelection(ExhProductItemHolder viewHolder)
			{
				this.viewHolder = viewHolder;
			}

			public void OnItemClick(AdapterView parent, View view, int position, long id)
			{
				viewHolder.etDesignNo.RequestFocus();
			}
		}

		/// <summary>
		/// Item-click listener that moves focus to the first quantity field.
		/// </summary>
		class DesignNoSelection : Java.Lang.Object, AdapterView.IOnItemClickListener
		{
			private ExhProductItemHolder viewHolder;
			public DesignNoSelection(ExhProductItemHolder viewHolder)
			{
				this.viewHolder = viewHolder;
			}

			public void OnItemClick(AdapterView parent, View view, int position, long id)
			{
				viewHolder.etQty1.RequestFocus();
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.orders_row, parent, false);
			return new ExhProductItemHolder(view, fragment);
		}

		/// <summary>
		/// Text for the fast-scroll bubble: the design code at pos, or an empty string when there
		/// are no items.
		/// </summary>
		public override string GetTextToShowInBubble(int pos)
		{
			if (OExhItemList != null && OExhItemList.Count > 0)
				return OExhItemList[pos].OC;
			else
				return "";
		}

		public override void ShowHideBubble(TextView bubble)
		{
			bubble.Visibility = ViewStates.Gone;
		}

		public bool OnKey(View v, [Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			// Handles Search, or Enter on key-down only, so one Enter press does not act on both
			// its down and up events.
			if (keyCode == Keycode.Search || (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter))
			{
				string newOC = string.Empty;
				try
				{
					if(OExhItemList.Count > 0)
					{
						newOC = OExhItemList[OExhItemList.Count - 1].OC;
						// If the last line has no design number yet, no line is added. The list
						// only scrolls to that line so it can be completed.
						if (string.IsNullOrEmpty(OExhItemList[OExhItemList.Count - 1].StyleNo))
						{
							fragment.NewDesignCode = newOC;
							recyclerView.ScrollToPosition(OExhItemList.Count - 1);
						}							
						else
						{
							// The new line carries over the last design code with quantity 1. It
							// also goes into the full list while a filter is active, and the
							// fragment's NewDesignCode is set to the same code.
							OExhItem newItem = new OExhItem { OC = newOC, Qty = 1 };
							OExhItemList.Add(newItem);
							if (!ReferenceEquals(ActualOExhItemList, OExhItemList))
								ActualOExhItemList.Add(newItem);
							fragment.NewDesignCode = newOC;

							NotifyItemInserted(OExhItemList.Count - 1);
							recyclerView.ScrollToPosition(OExhItemList.Count - 1);
						}
					}
					else
					{
						// On an empty list the new line gets an empty design code.
						OExhItem newItem = new OExhItem { OC = newOC, Qty = 1 };
						OExhItemList.Add(newItem);
						if (!ReferenceEquals(ActualOExhItemList, OExhItemList))
							ActualOExhItemList.Add(newItem);
						fragment.NewDesignCode = newOC;

						NotifyItemInserted(OExhItemList.Count - 1);
						recyclerView.ScrollToPosition(OExhItemList.Count - 1);
					}					
				}
				catch (Exception exc) { }
				// Returning true consumes the key. Any other key returns false and is handled as
				// usual.
				return true;
			}

			return false;
		}
	}
}
