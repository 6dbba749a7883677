/*
 * Supplies suggestion rows for an auto-complete field from a fixed list of strings, narrowed by
 * case-insensitive substring matching. The adapter keeps the full list and a current match list.
 * The nested filter reads the full list and returns a result array, and its publish step swaps in
 * the new match list and refreshes the view. Count, GetItem and GetView all read the match list,
 * so they reflect the most recently published filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Microsoft.AppCenter.Crashes;
using Java.Lang;

namespace AndroidTestApp.Adapters
{
    public class AutoAdapter : ArrayAdapter
    {
        readonly Context context;
        /// <summary>
        /// AllItems never changes after construction. MatchItems starts as the same list object and
        /// is replaced by a new list after each filter with a non-null constraint.
        /// </summary>
        readonly List<string> AllItems;
        List<string> MatchItems;
        readonly Filter filter;        

        public AutoAdapter(Context context, int txtViewResourceId, List<string> items) : base(context, txtViewResourceId, items)
        {
            this.context = context;
            AllItems = items;
            MatchItems = items;
            filter = new SuggestionsFilter(this);
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return MatchItems[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            // A recycled convertView is reused. A row is inflated, with no parent view, only when
            // none is passed in.
            if (view == null)
            {
                LayoutInflater vi = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                view = vi.Inflate(Resource.Layout.autocomplete_textview, null);
            }

            try
            {
                TextView customerNameLabel = (TextView)view.FindViewById(Resource.Id.customerDetails);
                customerNameLabel.Text = MatchItems[position];
            }
            catch (System.Exception exc)
            {
                // A failure while filling the label is reported to App Center, and the view is
                // still returned, possibly with stale text.
                Crashes.TrackError(exc);
            }
            return view;
        }

        public override Filter Filter => filter;

        public override int Count => MatchItems.Count;

        private class SuggestionsFilter : Filter
        {
            private readonly AutoAdapter _adapter;

            public SuggestionsFilter(AutoAdapter adapter)
            {
                _adapter = adapter;
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                FilterResults returnObj = new FilterResults();
                try
                {
                    // A null constraint leaves Values unset, so publishing keeps the current
                    // matches and only refreshes the view.
                    if (constraint != null)
                    {
                        var searchFor = constraint.ToString();
                        var tempItems = new List<string>();

                        // Both sides are lowercased, so typing "ab" matches "Cab" and "ABC".
                        // Matches keep the order they have in AllItems.
                        var matchList = _adapter.AllItems.Where(i => i.ToLower().IndexOf(searchFor.ToLower()) >= 0);
                        foreach (var obj in matchList)
                        {
                            tempItems.Add(obj);
                        }

                        // MatchItems is replaced in PublishResults on the UI thread, not here.
                        Java.Lang.Object[] values = new Java.Lang.Object[tempItems.Count];
                        for (int j = 0; j < tempItems.Count; j++)
                        {
                            values[j] = new Java.Lang.String(tempItems[j]);
                        }
                        returnObj.Values = values;
                        returnObj.Count = tempItems.Count;
                    }
                }
                catch (System.Exception exc)
                {
                    // On any error the result object goes back with Values unset, so the match
                    // list is left as it was.
                    return returnObj;
                }
                return returnObj;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                // The adapter's contents are updated here on the UI thread, then refreshed.
                if (results?.Values != null)
                {
                    // Each Java string is turned back into a .NET string, so GetItem and GetView
                    // can index the list directly.
                    _adapter.MatchItems = results.Values.ToArray<Java.Lang.Object>().Select(o => o.ToString()).ToList();
                }
                _adapter.NotifyDataSetChanged();
            }
        }
    }
}
