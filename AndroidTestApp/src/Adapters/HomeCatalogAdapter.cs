/*
 * Builds the home screen list, where each non-null catalogue collection entry becomes a titled row
 * with its own horizontal RecyclerView and each null entry becomes a contact section. When a row
 * is bound, its entry decides which inner adapter is built and filled from
 * MainApplication.dataService. The row with ID -99 gets volumes, an empty ProductField gives
 * products or brand collections, and a numeric ProductField gives products for that field. The
 * row's More button calls ShowAll, which reads the same entry, writes static selection values in
 * Utilities, and starts BaseFragmentActivity with the fragment name in an intent extra. The
 * adapter also handles taps on the contact section's email text by opening a mail chooser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidTestApp.Fragments;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Adapters
{
    /// <summary>
    /// Serves as the outer RecyclerView adapter and also as the click listener that
    /// HomeContactUsHolder attaches to its email text.
    /// </summary>
    public class HomeCatalogAdapter : RecyclerView.Adapter , View.IOnClickListener
    {

		/// <summary>
		/// Row source in on-screen order; a null entry is shown as a contact section rather than a
		/// catalogue row.
		/// </summary>
		public List<OCatalogueCollectionTypeList> arrayListSection;
        public Context context;
        public Activity activity;
        public HomeFragment fragment;
        /// <summary>
        /// The outer RecyclerView this adapter fills; the More handler asks it for the row's
        /// current position.
        /// </summary>
        public RecyclerView recyclerControl;

        public HomeCatalogAdapter(HomeFragment _fragment, Context _context,List<OCatalogueCollectionTypeList> arrayList, RecyclerView _recyclerView)
        {
            context = _context;
			arrayListSection = arrayList;
            // The cast throws if the context is not an Activity; activity is later used to read
            // display metrics while binding.
            activity = (Activity)context;
            fragment = _fragment;
            recyclerControl = _recyclerView;
        }

		public override int ItemCount
        {
            get
            {
				// Null entries are counted too, since each one is shown as a contact section.
				return arrayListSection.Count;
            }
        }

        public override int GetItemViewType(int position)
        {
            // 0 selects the catalogue row layout and 1 the contact section, the only two types
            // OnCreateViewHolder creates.
            if (arrayListSection[position] != null)
                return 0;
            else
                return 1;
        }


        /// <summary>
        /// Shows either the inner list or the empty text, never both, so a reused row doesn't keep
        /// the previous binding's visibility.
        /// </summary>
        private static void ShowHideControl(ItemRowHomeCatTypeHolder itemRowHomeCatTypeHolder, bool value)
        {
            if (value)
            {
                itemRowHomeCatTypeHolder.recyclerView.Visibility = (ViewStates.Visible);
                itemRowHomeCatTypeHolder.txtEmpty.Visibility = (ViewStates.Gone);
            }
            else
            {
                itemRowHomeCatTypeHolder.recyclerView.Visibility = (ViewStates.Gone);
                itemRowHomeCatTypeHolder.txtEmpty.Visibility = (ViewStates.Visible);
            }

        }


        /// <summary>
        /// position must be a valid index into arrayListSection; an out-of-range value throws and
        /// ends in the catch below.
        /// </summary>
        public void ShowAll(int position)
        {
            try
            {
                Intent intent = new Intent(context, typeof(BaseFragmentActivity));
                Bundle bundle = new Bundle();
				// ProductField is checked first here, so a numeric ProductField opens
				// CatalogDetailFragment even for the row with ID -99, which OnBindViewHolder fills
				// with volumes.
				if (String.IsNullOrEmpty(arrayListSection[position].ProductField))
                {
					if (arrayListSection[position].ID == -99)
                    {
                        List<OWebCatalogueList> arrayList = MainApplication.dataService.GetOWebCatalogueList(-1).ToList();
                        if (arrayList != null && arrayList.Count > 0)
                        {
                            intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "VolumnCollectionFragment");
                        }
                        else
                            Toast.MakeText(context, "Data not available", ToastLength.Long).Show();
                    }
                    else
                    {
						List<OBrandCollectionTypeList> arrayList1 = MainApplication.dataService.GetOBrandCollectionTypeList(-1);
						// Stored before the data check, so it changes even when the toast is shown
						// and no screen opens.
						Utilities.SelectedCatalogID = arrayListSection[position].ID;
                        if (arrayList1 != null && arrayList1.Count > 0)
                        {
                            intent.PutExtra("bundle", bundle);
                            Utilities.SelectedBrandCollectionID = -1;
                            Utilities.SelectedCategoryTypeID = -1;
                            intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "BrandCollectionFragment");
                        }
                        else
                            Toast.MakeText(context, "Data not available", ToastLength.Long).Show();
                    }

                }
                else
                {
                    int value = -1;
					// For example, ProductField "12" gives value 12 and a bundle holding -1, -1
					// and 12, while "abc" fails to parse and sets no fragment extra.
					if (Int32.TryParse(arrayListSection[position].ProductField, out value))
                    {
                        Utilities.SelectedBrandCollectionID = -1;
                        Utilities.SelectedCategoryTypeID = -1;
                        bundle.PutInt("OCategoryTypeID", Utilities.SelectedCategoryTypeID);
                        bundle.PutInt("BrandCollectionTypeID", Utilities.SelectedBrandCollectionID);
                        bundle.PutInt("ProductField", value);
                        intent.PutExtra("bundle", bundle);
                        intent.PutExtra("EXTRA_FRAGMENT_SIGNUP", "CatalogDetailFragment");
                    }
                }
                // No fragment extra is set when there is no data or ProductField is not numeric,
                // and then no screen opens.
                if (intent.GetStringExtra("EXTRA_FRAGMENT_SIGNUP") != null)
                    context.StartActivity(intent);
            }
            catch (Exception ex)
            {
                // Any failure, such as a bad position or a data service error, is reported and
                // swallowed, so the tap has no visible effect.
                Crashes.TrackError(ex,null);
            }
        }


		public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            try
            {
                // Contact section holders fail this test and are left as inflated, with nothing
                // bound to them here.
                if (viewHolder is ItemRowHomeCatTypeHolder)
                {
                    RecyclerView.Adapter adapter = null;
                    ItemRowHomeCatTypeHolder objItemRow = (ItemRowHomeCatTypeHolder)viewHolder;
					OCatalogueCollectionTypeList objOTitle = arrayListSection[position];
					objItemRow.txtTitle.Text = objOTitle.Name;
                    objItemRow.recyclerView.HasFixedSize = (true);
                    objItemRow.recyclerView.SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false));

                    DividerItemDecoration dividerItemDecor = new DividerItemDecoration(context, DividerItemDecoration.Vertical);
                    objItemRow.recyclerView.AddItemDecoration(dividerItemDecor);
                    objItemRow.btnMore.Visibility = ViewStates.Visible;
					// ID -99 is tested before ProductField, so that row always shows volumes
					// whatever its ProductField holds.
					if (objOTitle.ID == -99)
                    {
                        List<OWebCatalogueList> arrayList = MainApplication.dataService.GetOWebCatalogueList(-1).ToList();
						
						// Distinct keeps one title per volume name in first-seen order. For
						// example, names A, A, B give titles A and B, while the full list still
						// goes to the inner adapter.
						List<String> arrayTitle = arrayList.Select(x => x.VolumeName).Distinct().ToList();
                        if (arrayTitle != null && arrayTitle.Count > 0)
                        {
                            adapter = new VolumnCatalogAdapter(context, arrayTitle, arrayList, recyclerControl);
                        }
                    }
					else if (String.IsNullOrEmpty(objOTitle.ProductField))
                    {
						if (objOTitle.ShowProduct)
                        {
							var arrayListData = new List<OProductGPList>();
							// Reads Utilities.SelectedSorting at bind time, so rows bound after a
							// sorting change use the new order.
							arrayListData = MainApplication.dataService.GetOProductGPListCatalogueCollectionID(objOTitle.ID, Utilities.SelectedSorting, 30);
                            adapter = new HomeProductAdapter(fragment, context, arrayListData, objItemRow.recyclerView, objOTitle.ID);
                            ((HomeProductAdapter)adapter).SetHeight(Utilities.NoOfColumns, Utilities.ViewHeight);


						}
						else
						{
							// Grouping by ID and taking the first of each group drops duplicates.
							// For example, IDs 3, 3, 5 leave two entries, with IDs 3 and 5.
							var brandCollectionList = MainApplication.dataService.GetOBrandCollectionTypeList(-1).GroupBy(x=>x.ID).Select(x=>x.FirstOrDefault()).ToList();
							if (brandCollectionList != null && brandCollectionList.Count > 0)
							{
								adapter = new BrandCollectionTypeAdapter(context, brandCollectionList, objItemRow.recyclerView, objOTitle.ID);
								DisplayMetrics displaymetrics = new DisplayMetrics();
								activity.WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
								int width = displaymetrics.WidthPixels;
								int sliderPadding = width / 3;
								((BrandCollectionTypeAdapter)adapter).SetHeight(Utilities.NoOfColumns, Utilities.ViewHeight);
                              }
                          }
                    }
                    else
                    {
                        int value = -1;
						// A non-numeric ProductField leaves adapter null, so the row falls to the
						// empty branch below.
						if (Int32.TryParse(objOTitle.ProductField, out value))
                        {
                            var arrayListData = new List<OProductGPList>();
                            arrayListData = MainApplication.dataService.GetProductFieldWiseGPList(value, Utilities.SelectedSorting, 30);
                            adapter = new HomeProductAdapter(fragment, context, arrayListData, objItemRow.recyclerView, objOTitle.ID);

                            ((HomeProductAdapter)adapter).SetHeight(Utilities.NoOfColumns, Utilities.ViewHeight);

                        }
                    }
                    // If no adapter was built (for example, no volumes), the row is cleared and
                    // shows txtEmpty. txtEmpty is also shown when an adapter exists but has zero
                    // items.
                    if (adapter != null)
                    {
                        
                        objItemRow.recyclerView.SetAdapter(adapter);
                        if (adapter.ItemCount == 0)
                        {
                            objItemRow.txtEmpty.SetText(Resource.String.not_available);
                            ShowHideControl(objItemRow, false);
                        }
                        else
                            ShowHideControl(objItemRow, true);
                        // Holders are reused across positions, so the handler is attached only
                        // once and looks up the position when clicked instead of capturing it.
                        if (!objItemRow.btnMore.HasOnClickListeners)
                        {
                            objItemRow.btnMore.Click += delegate {
                                // GetChildPosition gives the row view's adapter position at click
                                // time, which may differ from the position of the bind that
                                // attached the handler.
                                int ptest = recyclerControl.GetChildPosition(objItemRow.mainView);
                                ShowAll(ptest);
                            };
                        }

                    }
                    else
                    {
                        objItemRow.recyclerView.SetAdapter(null);
                        objItemRow.txtEmpty.SetText(Resource.String.not_available);
                        ShowHideControl(objItemRow, false);
                    }
				}

            }
            catch (Exception ex)
            {
                // Errors here are reported and swallowed, so a failed bind can leave the row
                // showing what its previous binding set.
                Crashes.TrackError(ex, null);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;
            // Any other viewType returns null; GetItemViewType only produces 0 and 1.
            if (viewType == 0)
            {
                View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.item_template_title, parent, false);

                viewHolder = new ItemRowHomeCatTypeHolder(this, itemView);
            }
            else if (viewType == 1)
            {
                View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.item_template_infosection, parent, false);

                viewHolder = new HomeContactUsHolder(this, itemView);
            }

            return viewHolder;
        }

        /// <summary>
        /// Reached through the txtEmail listener set in HomeContactUsHolder; taps on other views
        /// are ignored.
        /// </summary>
        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.txtEmail)
            {
                // ActionSendto with a mailto URI offers only apps that handle mailto; the subject
                // is a fixed placeholder string.
                Intent email = new Intent(Intent.ActionSendto, Android.Net.Uri.FromParts("mailto", "support@shop.example", null));
                email.PutExtra(Intent.ExtraSubject, "Subject");
                context.StartActivity(Intent.CreateChooser(email, "Send email"));
            }
        }

    }

    /// <summary>
    /// Does the same mail action as HomeCatalogAdapter.OnClick, but as a standalone Java listener
    /// object that reaches the context through the adapter it holds.
    /// </summary>
    public class SendEmail: Java.Lang.Object, View.IOnClickListener
    {
        HomeCatalogAdapter objAdapter;
        public SendEmail(HomeCatalogAdapter _objAdapter)
        {
            objAdapter = _objAdapter;
        }
        public void OnClick(View v)
        {
            Intent email = new Intent(Intent.ActionSendto, Android.Net.Uri.FromParts("mailto", "support@shop.example", null));
            email.PutExtra(Intent.ExtraSubject, "Subject");
            objAdapter.context.StartActivity(Intent.CreateChooser(email, "Send email"));
        }
    }


    /// <summary>
    /// Holds the views of one catalogue row; mainView is the row root that the More handler passes
    /// to GetChildPosition.
    /// </summary>
    public class ItemRowHomeCatTypeHolder : RecyclerView.ViewHolder
    {
        public HomeCatalogAdapter parentAdapter;
        public RecyclerView recyclerView;
        public TextView txtTitle, txtEmpty;
        public Button btnMore;
        public View mainView;
        public ItemRowHomeCatTypeHolder(HomeCatalogAdapter adapter, View view) : base(view)
        {
            mainView = view;
            parentAdapter = adapter;

            txtEmpty = (TextView)view.FindViewById(Resource.Id.txtEmpty);
            // Inner horizontal list whose layout manager and adapter are replaced on every bind.
            recyclerView = (RecyclerView)view.FindViewById(Resource.Id.my_recycler_view);
            btnMore = (Button)view.FindViewById(Resource.Id.btnMore);
            txtTitle = (TextView)view.FindViewById(Resource.Id.txtTitleTitle);
        }
    }


	/// <summary>
	/// Holder for the contact section; only the email text gets a listener, and OnBindViewHolder
	/// binds nothing to these views.
	/// </summary>
	public class HomeContactUsHolder : RecyclerView.ViewHolder
    {
        public HomeCatalogAdapter parentAdapter;
        public TextView txtAddress, txtEmail, txtContact1, txtContact2, txtContact3, txtSite;
        public WebView webview;
        public View mainView;

        public HomeContactUsHolder(HomeCatalogAdapter adapter, View view) : base(view)
        {
            mainView = view;

            parentAdapter = adapter;
            txtContact3 = (TextView)view.FindViewById(Resource.Id.txtContact3);
            txtContact2 = (TextView)view.FindViewById(Resource.Id.txtContact2);
            txtContact1 = (TextView)view.FindViewById(Resource.Id.txtContact1);
            txtEmail = (TextView)view.FindViewById(Resource.Id.txtEmail);
            // Sends email taps to HomeCatalogAdapter.OnClick, which checks the view ID before
            // acting.
            txtEmail.SetOnClickListener(adapter);
            txtAddress = (TextView)view.FindViewById(Resource.Id.txtAddress);
            txtSite = (TextView)view.FindViewById(Resource.Id.txtSite);
            webview = (WebView)view.FindViewById(Resource.Id.webview1);
        }
    }

}
