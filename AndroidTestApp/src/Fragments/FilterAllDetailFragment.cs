/*
 * Drives a two-pane filter screen. The left list names each filter type, and the right pane shows
 * either a weight range slider or a list of selectable items for the chosen type. All filter state
 * lives in the shared GlobalVariable.GlobalFilter: its lists decide which type labels get a "• "
 * marker, its weight bounds are written live by the slider, and the clear button resets it.
 * OnCreate reads the weight bounds and fixed type ids from Arguments. OnViewCreated must find the
 * views before SetFilterData runs, because SetFilterData uses them to build the type list. Tapping
 * a type loads its items from MainApplication.dataService into a SubListViewAdapter, and Done
 * returns Result.Ok to the hosting activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Fragments;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Views;
using Microsoft.AppCenter.Crashes;
using Com.Rey.Material.Widget;
using Java.Lang;
using Xamarin.RangeSlider;
using Exception = System.Exception;

namespace AndroidTestApp.Fragments 
{
    /// <summary>
    /// The fragment is itself the click listener for the clear and done buttons, and OnClick tells
    /// them apart by view Id.
    /// </summary>
    public class FilterAllDetailFragment : SettingFragment , View.IOnClickListener
    {
        int DEFAULT_FILTER_SELECTED = -1;
        LinearLayout containerWeight;
        ListView filter_list_by_selection;
        ListView filter_type_list;
        float maxWeight = 100;
        float minWeight ;
        RangeSliderControl weightRangeBar;
        TextView weightRangeLeftValue;
        TextView weightRangeRightValue;
        TextView filter_list_by_selection_empty;
        /// <summary>
        /// Rebuilt on every SetFilterData call. Filter_type_list_ItemClick strips the "• " prefix
        /// and matches the rest against its case labels, so the labels added here must match those
        /// cases exactly.
        /// </summary>
        List<string> filterTypeList = new List<string>();
        ArrayAdapter adapter;
        /// <summary>
        /// Backing list for adapterSubList, reused across selections: it is cleared and refilled
        /// with "ID,Name" strings whenever a non-weight type with data is chosen.
        /// </summary>
        List<string> dataList = new List<string>();
        /// <summary>
        /// Stays null until a non-weight type with at least one item has been selected, which is
        /// why InputSearch_TextChanged checks it first.
        /// </summary>
        SubListViewAdapter adapterSubList;
        /// <summary>
        /// Set to -1 by OnCreate when the argument key is missing, which makes SetFilterData offer
        /// the matching type. If Arguments itself is null, this and CategoryTypeID keep the int
        /// default 0, so neither entry is offered.
        /// </summary>
        int BrandCollectionTypeID;
        int CategoryTypeID;

        /// <summary>
        /// Full weight range of the data. It defaults to 0–100 when the keys are missing, or stays
        /// 0–0 when Arguments is null, and both the slider bounds and the "unfiltered" weight test
        /// use it.
        /// </summary>
        float totalMinWeight;
        float totalMaxWeight;
        int SelectedType;
        EditText inputSearch;

        /// <summary>
        /// Any exception is reported through Crashes.TrackError and swallowed, so a failed click
        /// leaves the screen as it was.
        /// </summary>
        public void OnClick(View v)
        {
            try
            {
                switch (v.Id)
                {
                    case Resource.Id.filter_clear:
                        // Clear empties every selection list in the shared filter, so the next
                        // SetFilterData call shows every type without its marker.
                        GlobalVariable.GlobalFilter.listBrand.Clear();
                        GlobalVariable.GlobalFilter.listCategory.Clear();
                        GlobalVariable.GlobalFilter.listCollection.Clear();
                        GlobalVariable.GlobalFilter.listKT.Clear();
                        GlobalVariable.GlobalFilter.listMetalColor.Clear();
                        GlobalVariable.GlobalFilter.listSubCat.Clear();
                        GlobalVariable.GlobalFilter.listSubColl.Clear();
                        GlobalVariable.GlobalFilter.listTone.Clear();
                        GlobalVariable.GlobalFilter.listSettingType.Clear();
                        GlobalVariable.GlobalFilter.listShape.Clear();
                        // Setting the weights exactly to the full-range bounds makes the equality
                        // test in SetFilterData pass, so "Weight" also loses its marker.
                        GlobalVariable.GlobalFilter.MinWeight = totalMinWeight;
                        GlobalVariable.GlobalFilter.MaxWeight = totalMaxWeight;
                        SetFilterData();
                        break;
                    case Resource.Id.filter_done:
                        var intent = new Intent();
                        // Only the result code is returned; the selections themselves travel back
                        // through GlobalVariable.GlobalFilter.
                        Activity.SetResult(Result.Ok);
                        Activity.Finish();
                        break;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.setToolbarTitle("Filter By");
            var arg = Arguments;
            if (arg != null)
            {
                BrandCollectionTypeID = arg.GetInt("BrandCollectionTypeID", -1);
                // The key read here is "OCategoryTypeID", while the field is CategoryTypeID, so
                // callers must use this exact key.
                CategoryTypeID = arg.GetInt("OCategoryTypeID", -1);
                totalMinWeight = arg.GetFloat("TotalMinWeight", 0);
                totalMaxWeight = arg.GetFloat("TotalMaxWeight", 100);
            }
        }

        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            var view = layoutInflater.Inflate(Resource.Layout.filter_all_category_detail, viewGroup, false);
            return view;
        }
        public override void OnResume()
        {
            base.OnResume();
            AndroidTestApp.Views.BaseFragmentActivity.fragmentName = "FilterAllDetailFragment";
            // Invalidating the options menu makes the activity rebuild its menu after the fragment
            // name above is recorded in the static field.
            Activity.InvalidateOptionsMenu();
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            try
            {
                filter_type_list = view.FindViewById<ListView>(Resource.Id.filter_type_list);
                filter_list_by_selection = view.FindViewById<ListView>(Resource.Id.filter_list_by_selection);
                filter_list_by_selection_empty = view.FindViewById<TextView>(Resource.Id.filter_list_by_selection_empty);
                containerWeight = view.FindViewById<LinearLayout>(Resource.Id.container_weight_detail);
                weightRangeLeftValue = view.FindViewById<TextView>(Resource.Id.rangeBarCartLeftValue);
                weightRangeRightValue = view.FindViewById<TextView>(Resource.Id.RangeBarCartRightValue);
                weightRangeBar = view.FindViewById<RangeSliderControl>(Resource.Id.rangeBarCart);
                inputSearch = view.FindViewById<EditText>(Resource.Id.InputFilterSearch);
                // The theme_app string resource is parsed as a color. If it is not in a format
                // Color.ParseColor accepts, the exception skips all remaining setup, including the
                // listeners and SetFilterData.
                string myOrgan = Context.GetString(Resource.String.theme_app);
                Color myColor = Color.ParseColor(myOrgan);
                weightRangeBar.ShowLabels = false;
                weightRangeBar.StepValueContinuously = true;
                weightRangeBar.SetBarHeight(10);
                weightRangeBar.ShowTextAboveThumbs = true;
                weightRangeBar.TextAboveThumbsColor = myColor;
                // Shows the thumb values with three decimals, e.g. 12.5 appears as "12.500".
                weightRangeBar.TextFormat = "0.000";
                weightRangeBar.ActivateOnDefaultValues = true;
                weightRangeBar.ActiveColor = Color.ParseColor(Context.GetString(Resource.String.theme_app));
                weightRangeBar.DefaultColor = Color.ParseColor(Context.GetString(Resource.String.extraLightBlue));
                weightRangeBar.NotifyWhileDragging = true;
                // Each thumb bitmap is wrapped in a drawable and tinted with SrcIn, which keeps
                // the thumb's alpha shape but paints it the theme color. It is then rasterized
                // back into a bitmap of the same size, because the slider takes bitmaps, not
                // drawables.
                Drawable target = new BitmapDrawable(weightRangeBar.ThumbImage);
                target.SetColorFilter(new PorterDuffColorFilter(myColor, PorterDuff.Mode.SrcIn ));
                weightRangeBar.ThumbImage =ConvertToBitmap(target,weightRangeBar.ThumbImage.Width,weightRangeBar.ThumbImage.Height);
                Drawable targetPress = new BitmapDrawable(weightRangeBar.ThumbPressedImage);
                targetPress.SetColorFilter(new PorterDuffColorFilter(myColor, PorterDuff.Mode.SrcIn ));
                weightRangeBar.ThumbPressedImage = ConvertToBitmap(targetPress,weightRangeBar.ThumbPressedImage.Width,weightRangeBar.ThumbPressedImage.Height);

                // With NotifyWhileDragging on, these handlers write into the shared filter on
                // every drag step. The "• Weight" marker is not updated here; it is recomputed
                // only the next time SetFilterData runs.
                weightRangeBar.LowerValueChanged += (sender, e) =>
                {
                    GlobalVariable.GlobalFilter.MinWeight = weightRangeBar.GetSelectedMinValue();
                };
                weightRangeBar.UpperValueChanged += (sender, e) =>
                {
                    GlobalVariable.GlobalFilter.MaxWeight = weightRangeBar.GetSelectedMaxValue();
                };

                // Listeners are attached before SetFilterData so the first build is already
                // interactive.
                inputSearch.TextChanged += InputSearch_TextChanged;
                view.FindViewById(Resource.Id.filter_clear).SetOnClickListener(this);
                view.FindViewById(Resource.Id.filter_done).SetOnClickListener(this);

                SetFilterData();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// The filter call is passed the event's new text. Clearing inputSearch in
        /// Filter_type_list_ItemClick also raises this event, which filters the previous adapter
        /// with an empty string before it is replaced.
        /// </summary>
        private void InputSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(adapterSubList!=null){
                var searchstring = inputSearch.Text.ToString().ToLower();
                adapterSubList.filter(e.Text.ToString());
            }
        }

        internal void SetFilterData()
        {
            try
            {
                // A shared weight of 0 or less counts as unset and falls back to the full bound.
                // Example: totals 2.5–40 with MinWeight 0 and MaxWeight 12 put the thumbs at 2.5
                // and 12.
                weightRangeBar.SetRangeValues(totalMinWeight, totalMaxWeight);
                weightRangeBar.SetSelectedMinValue(GlobalVariable.GlobalFilter.MinWeight > 0 ? GlobalVariable.GlobalFilter.MinWeight : totalMinWeight, false);
                weightRangeBar.SetSelectedMaxValue(GlobalVariable.GlobalFilter.MaxWeight > 0 ? GlobalVariable.GlobalFilter.MaxWeight : totalMaxWeight, false);
                // The side labels show the absolute bounds, not the selected values.
                weightRangeLeftValue.Text = weightRangeBar.AbsoluteMinValue.ToString();
                weightRangeRightValue.Text = weightRangeBar.AbsoluteMaxValue.ToString();

                filterTypeList.Clear();

                // The marker is left off only when both weights equal the totals exactly. With
                // totals 2.5–40 and an unset MinWeight of 0, this test fails and "• Weight" is
                // shown even though the lower thumb sits at 2.5.
                if (GlobalVariable.GlobalFilter.MinWeight == totalMinWeight && GlobalVariable.GlobalFilter.MaxWeight == totalMaxWeight)
                    filterTypeList.Add("Weight");
                else
                    filterTypeList.Add("• Weight");
                if (GlobalVariable.GlobalFilter.listKT.Count == 0)
                    filterTypeList.Add("KT");
                else
                    filterTypeList.Add("• KT");
                if (GlobalVariable.GlobalFilter.listTone.Count == 0)
                    filterTypeList.Add("Tone");
                else
                    filterTypeList.Add("• Tone");
                if (GlobalVariable.GlobalFilter.listMetalColor.Count == 0)
                    filterTypeList.Add("Metal Color");
                else
                    filterTypeList.Add("• Metal Color");
                if (GlobalVariable.GlobalFilter.listSettingType.Count == 0)
                    filterTypeList.Add("Setting Type");
                else
                    filterTypeList.Add("• Setting Type");
                if (GlobalVariable.GlobalFilter.listShape.Count == 0)
                    filterTypeList.Add("Shape");
                else
                    filterTypeList.Add("• Shape");

                // A non-negative BrandCollectionTypeID means the caller fixed the brand
                // collection, so that type is not offered. CategoryTypeID below works the same
                // way.
                if (BrandCollectionTypeID < 0)
                {
                    if (GlobalVariable.GlobalFilter.listBrand.Count == 0)
                        filterTypeList.Add("Brand Collection");
                    else
                        filterTypeList.Add("• Brand Collection");
                }
                if (CategoryTypeID < 0)
                {
                    if (GlobalVariable.GlobalFilter.listCategory.Count == 0)
                        filterTypeList.Add("Ornament Category");
                    else
                        filterTypeList.Add("• Ornament Category");
                }
                if (GlobalVariable.GlobalFilter.listSubCat.Count == 0)
                    filterTypeList.Add("Ornament Sub Category");
                else
                    filterTypeList.Add("• Ornament Sub Category");

                if (GlobalVariable.GlobalFilter.listCollection.Count == 0)
                    filterTypeList.Add("Ornament Collection");
                else
                    filterTypeList.Add("• Ornament Collection");

                if (GlobalVariable.GlobalFilter.listSubColl.Count == 0)
                    filterTypeList.Add("Ornament Sub Collection");
                else
                    filterTypeList.Add("• Ornament Sub Collection");


                // A fresh adapter is built over the rebuilt list each time, so the markers reflect
                // the current shared filter.
                adapter = new ArrayAdapter<string>(Context, Resource.Layout.cutom_textview_filter, Resource.Id.text_list, filterTypeList);
                filter_type_list.Adapter = adapter;

                // Removing before adding keeps exactly one subscription, because SetFilterData
                // also runs after Clear; without it each tap would run the handler once per
                // rebuild.
                filter_type_list.ItemClick -= Filter_type_list_ItemClick;
                filter_type_list.ItemClick += Filter_type_list_ItemClick;
                // The view resets to the first entry, which is always Weight, and to the weight
                // pane, matching the slider values just set.
                filter_type_list.SetItemChecked(0, true);
                containerWeight.Visibility = ViewStates.Visible;
                filter_list_by_selection.Visibility = ViewStates.Gone;
                filter_list_by_selection_empty.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
        /// <summary>
        /// Creates a new ARGB_8888 bitmap of the given size and draws the drawable stretched over
        /// its full bounds, so any color filter on the drawable is baked into the pixels.
        /// </summary>
        private static Bitmap ConvertToBitmap(Drawable drawable,int widthPixels, int heightPixels)
        {
            var mutableBitmap = Android.Graphics.Bitmap.CreateBitmap(widthPixels, heightPixels, Android.Graphics.Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(mutableBitmap);
            drawable.SetBounds(0, 0, widthPixels, heightPixels);
            drawable.Draw(canvas);
            return mutableBitmap;
        }

        private void Filter_type_list_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Starts empty so that an unmatched title, or Weight, leaves nothing to list.
                var datalist = new List<string>();
                // The search box is cleared before switching lists so the new list starts
                // unfiltered.
                inputSearch.Text = string.Empty;
                // The marker is stripped so marked and unmarked labels hit the same case.
                var title = adapter.GetItem(e.Position).ToString().Replace("• ","");
                switch (title)
                {
                    case "Weight":
                        // Reapplies the same "0 or less means full range" rule as SetFilterData,
                        // so the thumbs reflect any later change to the shared weights.
                        weightRangeBar.SetSelectedMinValue(GlobalVariable.GlobalFilter.MinWeight > 0 ? GlobalVariable.GlobalFilter.MinWeight : totalMinWeight, false);
                        weightRangeBar.SetSelectedMaxValue(GlobalVariable.GlobalFilter.MaxWeight > 0 ? GlobalVariable.GlobalFilter.MaxWeight : totalMaxWeight, false);
                        weightRangeLeftValue.Text = weightRangeBar.AbsoluteMinValue.ToString();
                        weightRangeRightValue.Text = weightRangeBar.AbsoluteMaxValue.ToString();
                        break;
                    case "Metal Color":
                        // Items are formatted as "ID,Name". Distinct is applied for this type and
                        // the brand and ornament types, but not for Tone, Setting Type or Shape.
                        datalist = MainApplication.dataService.GetMasterDataList("MetalColor").Select(x => x.ID + "," + x.Name).Distinct().ToList();
                        break;
                    case "KT":
                        datalist = MainApplication.dataService.GetKTList();
                        break;
                    case "Tone":
                        datalist = MainApplication.dataService.GetMasterDataList("Tone").Select(x => x.ID + "," + x.Name).ToList();
                        break;
                    case "Brand Collection":
                        datalist = MainApplication.dataService.GetOBrandCollectionTypeList(-1).Select(x => x.ID + "," + x.Name).Distinct().ToList();
                        break;
                    case "Ornament Category":
                        // The id taken here is OrnamentCategoryTypeID rather than ID.
                        datalist = MainApplication.dataService.GetOOrnamentCategoryTypeList(0, 0, -1).Select(x => x.OrnamentCategoryTypeID + "," + x.Name).Distinct().ToList();
                        break;
                    case "Ornament Sub Category":
                        datalist = MainApplication.dataService.GetOOrnamentCategorySubTypeList(-1).Select(x => x.ID + "," + x.Name).Distinct().ToList();
                        break;
                    case "Ornament Collection":
                        datalist = MainApplication.dataService.GetOOrnamentCollectionTypeList(-1).Select(x => x.ID + "," + x.Name).Distinct().ToList();
                        break;
                    case "Ornament Sub Collection":
                        datalist = MainApplication.dataService.GetOOrnamentCollectionSubTypeList(-1).Select(x => x.ID + "," + x.Name).Distinct().ToList();
                        break;
                    case "Setting Type":
                        datalist = MainApplication.dataService.GetMasterDataList("Product Setting Type").Select(x => x.ID + "," + x.Name).ToList();
                        break;
                    case "Shape":
                        datalist = MainApplication.dataService.GetMasterDataList("Product Shape").Select(x => x.ID + "," + x.Name).ToList();
                        break;
                }
                if (!title.Equals("Weight"))
                {
                    containerWeight.Visibility = ViewStates.Gone;
                    // An empty result shows the empty-text view instead of the list.
                    if (datalist.Count > 0)
                    {
                        filter_list_by_selection.Visibility = ViewStates.Visible;
                        filter_list_by_selection_empty.Visibility = ViewStates.Gone;
                        dataList.Clear();
                        // Every type except KT gets a leading "-1,Select All" entry, so its real
                        // items start at position 1.
                        if (!title.Equals("KT"))
                            dataList.Add("-1,Select All");
                        foreach (var item in datalist)
                            dataList.Add(item);
                        // A new adapter is built per selection with this fragment and the type
                        // title, and it replaces the previous one, so the search box then filters
                        // the list now on screen.
                        adapterSubList = new SubListViewAdapter(this, title, dataList, Context);
                        filter_list_by_selection.Adapter = adapterSubList;
                    }
                    else
                    {
                        filter_list_by_selection.Visibility = ViewStates.Gone;
                        filter_list_by_selection_empty.Visibility = ViewStates.Visible;
                    }
                }
                else{
                    containerWeight.Visibility = ViewStates.Visible;
                    filter_list_by_selection.Visibility = ViewStates.Gone;
                    filter_list_by_selection_empty.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
    }
}
