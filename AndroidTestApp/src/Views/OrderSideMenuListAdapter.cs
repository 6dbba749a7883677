/*
 * Supplies an Android ExpandableListView with a two-level side menu built from ItemList objects:
 * each top-level ItemList is a group, and the entries in its own list are that group's children.
 * Group rows and child rows are inflated from separate layouts, reusing convertView when the list
 * recycles one. Each row shows only the Name of its item, in a text view with id txt. The adapter
 * keeps a reference to the caller's list rather than a copy.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidTestApp.SharedData.Models.Response;
using System.Collections.Generic;

namespace AndroidTestApp.Views
{
    /// <summary>
    /// A menu node: the adapter reads Name for display and, at group level, list for the children,
    /// so entries nested deeper than one level are never rendered.
    /// </summary>
    public class ItemList
    {
        public PageType ID;
        public string Name = string.Empty;
        public List<ItemList> list = new List<ItemList>();
    }

    public class OrderSideMenuListAdapter : BaseExpandableListAdapter
    {
        private Context context;
        private List<ItemList> itemList;

        public OrderSideMenuListAdapter(Context _context, List<ItemList> _list)
        {
            this.context = _context;
            this.itemList = _list;
        }

        public override int GroupCount
        {
            get
            {
                return itemList.Count;
            }
        }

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
            // Child ids restart at 0 in each group (the first child of every group has id 0), so
            // they identify a child only together with its group position.
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return itemList[groupPosition].list.Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            var title = itemList[groupPosition].list[childPosition];
            // Inflating only when convertView is null lets recycled rows be reused; passing false
            // keeps the new view unattached so the list can add it itself.
            if (convertView == null)
            {
                convertView = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.side_menu_child, parent, false);
            }

            TextView catTitle = (TextView)convertView.FindViewById(Resource.Id.txt);
            catTitle.Text = title.Name;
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
                convertView = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.side_menu_header, parent, false);
            }

            var headerTitle = itemList[groupPosition];
            TextView lblListHeader = (TextView)convertView.FindViewById(Resource.Id.txt);
            lblListHeader.Text = headerTitle.Name;

            return convertView;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    }
}
