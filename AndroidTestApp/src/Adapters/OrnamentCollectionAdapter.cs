using Android.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using System;
using System.Collections.Generic;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Utils;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Adapters
{
    /// <summary>
    /// Grid of the ornament sub-categories (collection types) of one brand collection and
    /// category. A tap records the sub-category in Utilities.SelectedSubCategoryTypeID, which the
    /// catalogue reads before restoring a pinned position, and opens the product list of that
    /// brand and category.
    /// </summary>
    public class OrnamentCollectionAdapter : RecyclerView.Adapter
    {
        Activity context;
        List<OOrnamentCollectionTypeList> collectionTypes;
        RecyclerView recyclerView;
        int brandCollectionTypeID;
        int categoryTypeID;
        private int layoutHeight;
        private int layoutWidth;

        public OrnamentCollectionAdapter(Activity _context, List<OOrnamentCollectionTypeList> _list, RecyclerView _recyclerView, int _brandCollectionTypeID, int _categoryTypeID)
        {
            context = _context;
            collectionTypes = _list;
            recyclerView = _recyclerView;
            brandCollectionTypeID = _brandCollectionTypeID;
            categoryTypeID = _categoryTypeID;
        }

        /// <summary>
        /// Sizes are given in dp and converted to pixels, as in the other grid adapters. A noOfCol
        /// of -1 keeps the previous width.
        /// </summary>
        public void SetHeight(int noOfCol, int viewHeight)
        {
            if (noOfCol != -1)
            {
                layoutWidth = GetLayoutHeightWidth(noOfCol);
            }

            layoutHeight = GetLayoutHeightWidth(viewHeight);
        }

        int GetLayoutHeightWidth(int i)
        {
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, i, context.Resources.DisplayMetrics);
        }

        public override int ItemCount
        {
            get { return collectionTypes.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                var vi = holder as CollectionView;
                // Cells are square, the same as the brand collection grid.
                RecyclerView.LayoutParams lp = new RecyclerView.LayoutParams(layoutHeight, layoutHeight);
                vi.ItemView.LayoutParameters = lp;
                var collectionType = collectionTypes[position];
                vi.tvTitle.Text = collectionType.Name;
                vi.tvSubTitle.Visibility = ViewStates.Gone;
                // A collection type has no cover image of its own, so only the title is shown.
                vi.pbLoader.Visibility = ViewStates.Gone;

                // The handler is attached once per holder; the position is read when tapped
                // because the holder is rebound to other rows.
                if (!vi.ItemView.HasOnClickListeners)
                {
                    vi.ItemView.Click += (a, b) =>
                    {
                        try
                        {
                            int index = recyclerView.GetChildPosition(vi.mainView);
                            if (index < 0)
                                return;
                            var selected = collectionTypes[index];
                            Utilities.SelectedSubCategoryTypeID = selected.ID;

                            Intent intent = new Intent(context, typeof(Views.BaseFragmentActivity));
                            Android.OS.Bundle bundle = new Android.OS.Bundle();
                            bundle.PutInt("OCategoryTypeID", categoryTypeID);
                            bundle.PutInt("BrandCollectionTypeID", brandCollectionTypeID);
                            intent.PutExtra("bundle", bundle);
                            intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "CatalogDetailFragment");
                            context.StartActivity(intent);
                        }
                        catch (Exception e)
                        {
                            Crashes.TrackError(e);
                        }
                    };
                }
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.card_orna_collection_img, parent, false);
            return new CollectionView(itemView);
        }
    }
}
