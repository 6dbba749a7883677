/*
 * Backs a checkbox list for one filter category, named by SelectedFilter, and keeps the boxes in
 * step with that category's id list on GlobalVariable.GlobalFilter. Each item is a string whose
 * text before the first comma is an integer id, and the id -1 marks a select-all row. GetView
 * reads the shared list to decide each box's state, CheckBox_CheckedChange writes user changes
 * back into it, and filter narrows the visible rows by text. Visible rows come from filterArray,
 * while listArray stays the full set used by select-all and its count test.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using AndroidTestApp.SharedData;
using System;
using System.Collections.Generic;
using System.Linq;
using static Android.Widget.CompoundButton;

namespace AndroidTestApp.Fragments
{
    public class SubListViewAdapter : ArrayAdapter
    {
        #region Variable
        Context mContext;

        /// <summary>
        /// Category name, possibly prefixed by "• "; every use strips that prefix before comparing
        /// it with the case labels, so "• Shape" and "Shape" behave alike.
        /// </summary>
        private string SelectedFilter;
        /// <summary>
        /// The list passed in, also handed to the base ArrayAdapter; select-all fills the shared
        /// list from it and GetView compares against its Count.
        /// </summary>
        private List<string> listArray = new List<string>();
        /// <summary>
        /// Unfiltered copy that filter rebuilds filterArray from.
        /// </summary>
        private List<string> FulllistArray = new List<string>();
        /// <summary>
        /// The rows actually shown: Count and GetView index into it, so a position refers to the
        /// filtered list, not to listArray.
        /// </summary>
        private List<string> filterArray = new List<string>();
        private FilterAllDetailFragment fragment;
        #endregion

        #region Constructors
        /// <summary>
        /// Both copies are new lists filled item by item, so filtering never changes listArray or
        /// the caller's list.
        /// </summary>
        public SubListViewAdapter(FilterAllDetailFragment fragment, string _selectedFilter, List<string> _listArray, Context _mContext) : base(_mContext, Resource.Layout.ListItemCheckBox, _listArray)
        {
            try
            {
                this.fragment = fragment;
                listArray = _listArray;
                FulllistArray = new List<string>();
                filterArray = new List<string>();
                foreach (var _item in listArray)
                {
                    filterArray.Add(_item);
                    FulllistArray.Add(_item);
                }
                mContext = _mContext;
                SelectedFilter = _selectedFilter;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
        #endregion

        #region Override Method
        public override int Count
        {
            // Replaces the base count so the ListView sizes itself by the filtered rows, not by
            // the list given to the base constructor.
            get { return filterArray.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns null for every position; GetView reads rows from filterArray directly
            // instead of through GetItem.
            return null;
        }
        /// <summary>
        /// Inflates a fresh row on every call instead of reusing convertView, so each row gets a
        /// new checkbox with a single handler subscription.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            View view = null;
            try
            {
                holder = new ViewHolder();
                convertView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ListItemCheckBox, parent, false);
                holder.txtName = (TextView)convertView.FindViewById(Resource.Id.txtName);
                holder.checkBox = (CheckBox)convertView.FindViewById(Resource.Id.checkBox);
                // Assigned before any parsing, so if a later step throws, the catch still returns
                // this partly filled row; a failure while inflating returns null instead.
                view = convertView;
                var item = filterArray[position];
                // Outside KT the shown text is the part after the first comma, so "3,Gold"
                // displays "Gold"; an item with no comma throws here and the catch reports it. For
                // KT the whole item is shown.
                if (SelectedFilter.Replace("• ", "") != "KT")
                {
                    holder.txtName.Text = item.Split(',')[1];
                }
                else
                {
                    holder.txtName.Text = item;
                }

                var isChecked = false;
                // Each case reads one GlobalFilter list. A -1 row is checked only when that list
                // holds as many ids as listArray has items: with listArray
                // ["-1,All","3,Gold","5,Silver"] and the list [-1,3,5], 3 equals 3 and All shows
                // checked; after 5 is removed it does not. Other rows are checked when their id is
                // in the list. A category name with no case leaves every box unchecked.
                switch (SelectedFilter.Replace("• ", ""))
                {
                    case "Metal Color":
                        if (int.Parse(item.Split(',')[0]) == -1)
                        {
                            isChecked = GlobalVariable.GlobalFilter.listMetalColor.Count == listArray.Count;
                        }
                        else
                        {
                            isChecked = GlobalVariable.GlobalFilter.listMetalColor.Contains(int.Parse(item.Split(',')[0]));
                        }
                        break;
                    case "KT":
                        // For KT items the id is still read from before the first comma; with no
                        // comma the whole item, such as "18", is parsed.
                        if (int.Parse(item.Split(',')[0]) == -1)
                        {
                            isChecked = GlobalVariable.GlobalFilter.listKT.Count == listArray.Count;
                        }
                        else
                        {
                            isChecked = GlobalVariable.GlobalFilter.listKT.Contains(int.Parse(item.Split(',')[0]));
                        }
                        break;
                    case "Tone":
                        if (int.Parse(item.Split(',')[0]) == -1)
                        {
                            isChecked = GlobalVariable.GlobalFilter.listTone.Count == listArray.Count;
                        }
                        else
                        {
                            isChecked = GlobalVariable.GlobalFilter.listTone.Contains(int.Parse(item.Split(',')[0]));
                        }
                        break;
                    case "Brand Collection":
                        if (int.Parse(item.Split(',')[0]) == -1)
                        {
                            isChecked = GlobalVariable.GlobalFilter.listBrand.Count == listArray.Count;
                        }
                        else
                        {
                            isChecked = GlobalVariable.GlobalFilter.listBrand.Contains(int.Parse(item.Split(',')[0]));
                        }
                        break;
                    case "Ornament Category":
                        if (int.Parse(item.Split(',')[0]) == -1)
                        {
                            isChecked = GlobalVariable.GlobalFilter.listCategory.Count == listArray.Count;
                        }
                        else
                        {
                            isChecked = GlobalVariable.GlobalFilter.listCategory.Contains(int.Parse(item.Split(',')[0]));
                        }
                        break;
                    case "Ornament Sub Category":
                        if (int.Parse(item.Split(',')[0]) == -1)
                        {
                            isChecked = GlobalVariable.GlobalFilter.listSubCat.Count == listArray.Count;
                        }
                        else
                        {
                            isChecked = GlobalVariable.GlobalFilter.listSubCat.Contains(int.Parse(item.Split(',')[0]));
                        }
                        break;
                    case "Ornament Collection":
                        if (int.Parse(item.Split(',')[0]) == -1)
                        {
                            isChecked = GlobalVariable.GlobalFilter.listCollection.Count == listArray.Count;
                        }
                        else
                        {
                            isChecked = GlobalVariable.GlobalFilter.listCollection.Contains(int.Parse(item.Split(',')[0]));
                        }
                        break;
                    case "Ornament Sub Collection":
                        if (int.Parse(item.Split(',')[0]) == -1)
                        {
                            isChecked = GlobalVariable.GlobalFilter.listSubColl.Count == listArray.Count;
                        }
                        else
                        {
                            isChecked = GlobalVariable.GlobalFilter.listSubColl.Contains(int.Parse(item.Split(',')[0]));
                        }
                        break;
                    case "Setting Type":
                        if (int.Parse(item.Split(',')[0]) == -1)
                        {
                            isChecked = GlobalVariable.GlobalFilter.listSettingType.Count == listArray.Count;
                        }
                        else
                        {
                            isChecked = GlobalVariable.GlobalFilter.listSettingType.Contains(int.Parse(item.Split(',')[0]));
                        }
                        break;
                    case "Shape":
                        if (int.Parse(item.Split(',')[0]) == -1)
                        {
                            isChecked = GlobalVariable.GlobalFilter.listShape.Count == listArray.Count;
                        }
                        else
                        {
                            isChecked = GlobalVariable.GlobalFilter.listShape.Contains(int.Parse(item.Split(',')[0]));
                        }
                        break;

                }
                // Checked is set before the handler is subscribed, so this assignment does not
                // raise CheckBox_CheckedChange or write to the shared list.
                holder.checkBox.Checked = isChecked;
                // The raw item string travels in Tag so the handler can recover the id without
                // knowing the row position.
                holder.checkBox.Tag = item;
                holder.checkBox.CheckedChange += CheckBox_CheckedChange;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            return view;
        }
        /// <summary>
        /// Rebuilds filterArray from FulllistArray. An empty string restores every row; otherwise
        /// an item is kept when its lowercased text contains charText as passed, so "gold" keeps
        /// "3,Gold". The id text is part of the match, so "3" also keeps "3,Gold". A null charText
        /// throws.
        /// </summary>
        public void filter(string charText)
        {
            filterArray.Clear();
            if (charText.Length == 0)
            {
                // A new copy rather than FulllistArray itself, so a later Clear on filterArray
                // never empties the master copy.
                filterArray = new List<string>(FulllistArray);
            }
            else
            {
                foreach (var item in FulllistArray)
                {
                    if (item.ToLower().Contains(charText))
                    {
                        filterArray.Add(item);
                    }
                }
            }
            // Redraws so Count and GetView pick up the new filterArray.
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Applies one box change to the GlobalFilter list for SelectedFilter, using the same
        /// category names as GetView; a name handled in one switch but not the other would show
        /// states that clicks do not change.
        /// </summary>
        private void CheckBox_CheckedChange(object sender, CheckedChangeEventArgs e)
        {
            try
            {
                // Tag holds the item string set in GetView.
                string item = (((CheckBox)sender).Tag).ToString();

                if (e.IsChecked)
                {
                    // A SelectedFilter with no matching case makes both checking and unchecking do
                    // nothing.
                    switch (SelectedFilter.Replace("• ", ""))
                    {
                        case "Metal Color":
                            // Checking the -1 row replaces the list with every id from listArray,
                            // -1 included, which is what makes GetView's count test pass; the
                            // redraw then shows every row checked.
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listMetalColor.Clear();
                                // Ids come from listArray, not filterArray, so select-all also
                                // covers rows hidden by the current text filter. The parse runs
                                // after Clear, so a non-numeric id in listArray leaves the list
                                // empty when the catch is reached.
                                GlobalVariable.GlobalFilter.listMetalColor.AddRange(listArray.Select(x => int.Parse(x.Split(',')[0])).ToList());
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                // List.Add keeps an id that is already present. Single adds do not
                                // redraw, so the -1 row keeps its drawn state until the next
                                // NotifyDataSetChanged even if the list now matches listArray's
                                // count.
                                GlobalVariable.GlobalFilter.listMetalColor.Add(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "KT":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listKT.Clear();
                                GlobalVariable.GlobalFilter.listKT.AddRange(listArray.Select(x => int.Parse(x.Split(',')[0])).ToList());
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listKT.Add(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Tone":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listTone.Clear();
                                GlobalVariable.GlobalFilter.listTone.AddRange(listArray.Select(x => int.Parse(x.Split(',')[0])).ToList());
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listTone.Add(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Brand Collection":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listBrand.Clear();
                                GlobalVariable.GlobalFilter.listBrand.AddRange(listArray.Select(x => int.Parse(x.Split(',')[0])).ToList());
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listBrand.Add(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Ornament Category":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listCategory.Clear();
                                GlobalVariable.GlobalFilter.listCategory.AddRange(listArray.Select(x => int.Parse(x.Split(',')[0])).ToList());
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listCategory.Add(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Ornament Sub Category":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listSubCat.Clear();
                                GlobalVariable.GlobalFilter.listSubCat.AddRange(listArray.Select(x => int.Parse(x.Split(',')[0])).ToList());
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listSubCat.Add(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Ornament Collection":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listCollection.Clear();
                                GlobalVariable.GlobalFilter.listCollection.AddRange(listArray.Select(x => int.Parse(x.Split(',')[0])).ToList());
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listCollection.Add(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Ornament Sub Collection":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listSubColl.Clear();
                                GlobalVariable.GlobalFilter.listSubColl.AddRange(listArray.Select(x => int.Parse(x.Split(',')[0])).ToList());
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listSubColl.Add(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Setting Type":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listSettingType.Clear();
                                GlobalVariable.GlobalFilter.listSettingType.AddRange(listArray.Select(x => int.Parse(x.Split(',')[0])).ToList());
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listSettingType.Add(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Shape":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listShape.Clear();
                                GlobalVariable.GlobalFilter.listShape.AddRange(listArray.Select(x => int.Parse(x.Split(',')[0])).ToList());
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listShape.Add(int.Parse(item.Split(',')[0]));
                            }
                            break;
                    }
                }
                else
                {
                    // Unchecking the -1 row empties the list and redraws, so every row then shows
                    // unchecked.
                    switch (SelectedFilter.Replace("• ", ""))
                    {
                        case "Metal Color":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listMetalColor.Clear();
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                // Remove takes out only the first matching id and does nothing if
                                // the id is absent. With no redraw, a ticked -1 row stays ticked
                                // on screen until the list is next redrawn, even though its count
                                // test now fails.
                                GlobalVariable.GlobalFilter.listMetalColor.Remove(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "KT":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listKT.Clear();
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listKT.Remove(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Tone":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listTone.Clear();
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listTone.Remove(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Brand Collection":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listBrand.Clear();
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listBrand.Remove(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Ornament Category":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listCategory.Clear();
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listCategory.Remove(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Ornament Sub Category":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listSubCat.Clear();
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listSubCat.Remove(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Ornament Collection":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listCollection.Clear();
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listCollection.Remove(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Ornament Sub Collection":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listSubColl.Clear();
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listSubColl.Remove(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Setting Type":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listSettingType.Clear();
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listSettingType.Remove(int.Parse(item.Split(',')[0]));
                            }
                            break;
                        case "Shape":
                            if (int.Parse(item.Split(',')[0]) == -1)
                            {
                                GlobalVariable.GlobalFilter.listShape.Clear();
                                NotifyDataSetChanged();
                            }
                            else
                            {
                                GlobalVariable.GlobalFilter.listShape.Remove(int.Parse(item.Split(',')[0]));
                            }
                            break;

                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse or cast failure is only reported; the shared list keeps whatever
                // changes were made before the throw.
                Crashes.TrackError(ex);
            }
        }
        #endregion

        #region ViewHolder 
        /// <summary>
        /// Holds the row's views for one GetView call only; it is not stored on the row, so it is
        /// rebuilt each time.
        /// </summary>
        private class ViewHolder
        {
            public TextView txtName;
            public CheckBox checkBox;
        }
        #endregion

    }
}
