/*
 * Shows the catalogue entries of one volume, named by the "VolumnName" argument, as a vertical
 * list with a fast scroller and a full-screen zoomable image overlay. OnCreate reads the name.
 * OnViewCreated finds the views and sets the linear layout manager, then loads the data into a new
 * adapter and attaches the FastScroller to the list. LoadData wraps a synchronous data-service
 * query between showing and hiding a progress dialog. LoadLargeImage and HideFullScreen show and
 * hide the overlay and keep the shared Utilities.IsImageZoom flag in step with it.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using AndroidTestApp.Adapters;
using AndroidTestApp.FastScroll;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;
using Android.App;
using Android.Support.V4.Widget;

using System.Collections.Generic;
using System.Linq;

using Com.Davemorrissey.Labs.Subscaleview;
using Android.Graphics;
using Microsoft.AppCenter.Crashes;

namespace AndroidTestApp.Fragments
{
    public class VolumnDetailFragment : SettingFragment, SwipeRefreshLayout.IOnRefreshListener, View.IOnClickListener
    {
        /// <summary>
        /// Stays null when the fragment has no arguments; it is used both as the query key and as
        /// the counter text.
        /// </summary>
        private string volumnName;

        private RelativeLayout emptyView;
        private RelativeLayout errorView;

        private LinearLayoutManager linearLayoutManager;
        private TextView volume_counter;

        /// <summary>
        /// Created lazily by ShowLoader and then reused for later shows.
        /// </summary>
        private ProgressDialog progress;

        private List<OWebCatalogueList> VolumeCatalogueList = new List<OWebCatalogueList>();
        private RecyclerView listVolume;
        private int viewHeight;
        private VolumnImageListAdapter volumeCatalogueAdapter;

        private RelativeLayout rlFullview;
        private SubsamplingScaleImageView imageViewLarge;
        private ImageView btnclosepopup;
        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var arguments = Arguments;
            if (arguments != null)
            {
                volumnName = arguments.GetString("VolumnName");
            }

            setToolbarTitle("Volume Catalogue Detail");


        }

        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            return layoutInflater.Inflate(Resource.Layout.VolumnDetailFragment, viewGroup, false);
        }

        public override void OnDestroy()
        {
            // Any dialog still showing is dismissed before the fragment is destroyed.
            HideLoader();
            base.OnDestroy();
        }

        /// <summary>
        ///     Show Progress Dialog
        /// </summary>
        private void ShowLoader()
        {
            // The first call builds an indeterminate, non-cancelable spinner; later calls only
            // re-show it when hidden, so repeated calls never stack dialogs.
            if (progress == null)
            {
                progress = new ProgressDialog(Activity);
                progress.SetMessage(GetString(Resource.String.please_wait___));
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.Indeterminate = true;
                progress.SetCancelable(false);
                progress.Show();
            }
            else if (!progress.IsShowing)
            {
                progress.Show();
            }
        }

        /// <summary>
        ///     Hide Progress Dialog
        /// </summary>
        private void HideLoader()
        {
            // Dismiss failures are ignored, and the dialog object is kept so ShowLoader can show
            // it again.
            try
            {
                if (progress != null)
                {
                    progress.Dismiss();
                }
            }
            catch (Exception)
            {
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            BaseFragmentActivity.fragmentName = "VolumnDetailFragment";
            Activity.InvalidateOptionsMenu();
        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);
            try
            {
                viewHeight = Utilities.ViewHeight;

                errorView = (RelativeLayout)view.FindViewById(Resource.Id.rlErrorLayout);
                emptyView = (RelativeLayout)view.FindViewById(Resource.Id.rlempty);
                listVolume = (RecyclerView)view.FindViewById(Resource.Id.listVolume);
                volume_counter = (TextView)view.FindViewById(Resource.Id.volume_counter);

                rlFullview = (RelativeLayout)view.FindViewById(Resource.Id.rlFullview);
                imageViewLarge = (SubsamplingScaleImageView)view.FindViewById(Resource.Id.imageViewLarge);
                btnclosepopup = (ImageView)view.FindViewById(Resource.Id.btnclosepopup);
                // The close button starts hidden.
                btnclosepopup.Visibility = ViewStates.Gone;
                volume_counter.Text = volumnName;
                listVolume.HasFixedSize = true;

                // Both views route to OnClick, which only reacts to the close button's id.
                errorView.SetOnClickListener(this);
                btnclosepopup.SetOnClickListener(this);
                // The layout manager is set before LoadData attaches the adapter.
                SetReclyclerParameters();
                LoadData();
                var fastScroller = view.FindViewById<FastScroller>(Resource.Id.fastscroll);
                // The scroller is attached only after the adapter is in place.
                fastScroller.SetRecyclerView(listVolume);
            }
            catch (Exception e)
            {
                // Any failure in setup is tracked and ends the block; for example, if LoadData
                // throws, the fast scroller is never attached.
                Crashes.TrackError(e);
            }
        }

        /// <summary>
        ///     Set Recycler View Parameters
        /// </summary>
        public void SetReclyclerParameters()
        {
            linearLayoutManager = new LinearLayoutManager(Context);
            listVolume.SetLayoutManager(linearLayoutManager);
        }

        /// <summary>
        ///     Load Ditaor Data
        /// </summary>

        public void LoadData()
        {
            // The query runs on the calling thread while the dialog is shown, and each call builds
            // a fresh adapter that replaces the old one.
            ShowLoader();
            List<OWebCatalogueList> list = MainApplication.dataService.GetOWebCatalogueListOnName(volumnName).ToList();
            volumeCatalogueAdapter = new VolumnImageListAdapter(this, Activity, list, listVolume);
            listVolume.SetAdapter(volumeCatalogueAdapter);
            HideLoader();
        }

        /// <summary>
        ///     Load Images On Large
        /// </summary>
        public void LoadLargeImage(string str)
        {
            try
            {
                // The overlay and zoom flag are set before the image loads, so they are already
                // set if the load fails.
                rlFullview.Visibility = ViewStates.Visible;
                Utilities.IsImageZoom = true;
                // The bitmap is loaded synchronously, and the using block disposes the managed
                // Bitmap wrapper once SetImage returns.
                using (Bitmap myBitmap = MainApplication.imageLoader.LoadImageSync(str))
                {
                    imageViewLarge.SetImage(ImageSource.CachedBitmap(myBitmap));

                }

            }
            catch (Exception e2)
            {

                // On failure a default image is set as the background, while the overlay stays
                // visible and IsImageZoom stays true.
                imageViewLarge.SetBackgroundResource(Resource.Mipmap.ic_current_product_default_image);
            }
        }

        public void OnLoadMore(int i, bool value)
        {
        }

        public void OnPositiveClick(int i)
        {
        }

        public void OnRefresh()
        {
            LoadData();
        }

        public void OnClick(View v)
        {
            int i = v.Id;
            // Unlike HideFullScreen, this path hides the overlay but leaves Utilities.IsImageZoom
            // unchanged.
            if (i == Resource.Id.btnclosepopup)
            {
                rlFullview.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        ///     Hide Full Screen Image
        /// </summary>
        public void HideFullScreen()
        {
            // Clears the overlay and the zoom flag together.
            rlFullview.Visibility = ViewStates.Gone;
            Utilities.IsImageZoom = false;
        }


    }
}
