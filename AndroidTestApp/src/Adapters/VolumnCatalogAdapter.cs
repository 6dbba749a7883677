/*
 * Binds a list of volume titles to RecyclerView rows, each showing the title and a cover image
 * fetched through the app-wide image loader. A row's cover URL comes from the first
 * OWebCatalogueList entry whose VolumeName matches the title ignoring case, formatted into
 * GlobalVariable.VolCoverImageUrl. Tapping a row starts BaseFragmentActivity with the title in a
 * bundle. Long-pressing evicts the cached cover and downloads it again, but only when a connection
 * is available. Load outcomes update the data service's failed-image records, and exceptions are
 * reported to App Center Crashes rather than thrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Support.V4.App;
using AndroidTestApp.Utils;
using AndroidTestApp.Views;

using Microsoft.AppCenter.Crashes;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models;
using Java.IO;
using Com.Nostra13.Universalimageloader.Core.Assist;

namespace AndroidTestApp.Adapters
{
    /// <summary>
    /// Row count and row text come from arrayList. ActualData is only searched for cover file
    /// names, so a title with no matching entry still shows, just without a cover URL.
    /// </summary>
    public class VolumnCatalogAdapter : RecyclerView.Adapter
    {
        public int valueD = 1;
        public bool flagB;
        public bool flagC;
        public Context context;
        public int valueJ;
        public int valueK = 1;
        public int valueL;
        public int valueM;
        public int valueN = 1;
        public int valueO = -1;
        private List<string> arrayList;
        private RecyclerView recyclerView;
        private List<OWebCatalogueList> ActualData;
        public VolumnCatalogAdapter(Context _context, List<string> _arrayList, List<OWebCatalogueList> ActualData, RecyclerView _recyclerView)
        {
            this.context = _context;
            this.arrayList = _arrayList;
            this.ActualData = ActualData;
            this.recyclerView = _recyclerView;
        }

        public override int ItemCount
        {
            get
            {
                return this.arrayList.Count;
            }
        }

        /// <summary>
        /// Returns 0 for a non-null title and 1 for a null one. OnCreateViewHolder ignores the type
        /// and inflates the same item_volumn layout for both.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (arrayList[position] != null)
            {
                return 0;
            }
            return 1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                if (holder is VolumnHolder)
                {
                    VolumnHolder volumnType = (VolumnHolder)holder;
                    volumnType.tvTitle.Text = arrayList[position];
                    // If no entry matches, FirstOrDefault yields null and reading
                    // CatalogueCoverImage throws. The exception is swallowed, so coverImg stays
                    // empty and that empty string is what DisplayImage receives.
                    string coverImg = string.Empty;
                    try
                    {
                         // Both sides are lowercased, so a title "Volume 1" matches a VolumeName
                         // of "VOLUME 1". When several entries match, the first in list order
                         // supplies CatalogueCoverImage.
                         coverImg = string.Format(GlobalVariable.VolCoverImageUrl, ActualData.Where(x => x.VolumeName.ToLower() == arrayList[position].ToLower()).FirstOrDefault().CatalogueCoverImage);
                    }
                    catch (System.Exception)
                    {
                       
                    }

                    // The callback given a bitmap hides the spinner, drops the disk-cached copy
                    // under that URL and clears any failed-image record for it. The callback given
                    // a fail reason hides the spinner and records the URL as failed only when the
                    // cause is FileNotFoundException. Of the other two, one shows the spinner and
                    // the other hides it and drops the disk copy.
                    MainApplication.imageLoader.DisplayImage(coverImg, volumnType.ivCover, new AndroidTestApp.Utils.ImageLoadingListener((imageURL, view1, bitmap) =>
                   {
                       MainApplication.imageLoader.DiskCache.Remove(imageURL);
                       volumnType.pbLoader.Visibility = ViewStates.Gone;
                       MainApplication.dataService.RemoveFailedImages(imageURL);
                   },
                   (imageURL, view1) =>
                   {
                       volumnType.pbLoader.Visibility = ViewStates.Visible;
                   }, (imageURL, view1, failReason) =>
                   {
                       volumnType.pbLoader.Visibility = ViewStates.Gone;
                       if (failReason.Cause is FileNotFoundException)
                       {
                           MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                       }
                   }, (imageURL, view1) =>
                   {
                       MainApplication.imageLoader.DiskCache.Remove(imageURL);
                       volumnType.pbLoader.Visibility = ViewStates.Gone;
                   }));

                    // Holders are reused for other positions, so handlers are attached only on the
                    // first bind. Once the Click handler below is added, the view reports click
                    // listeners and later binds skip this block; that is why the handlers look up
                    // the current position at event time instead of capturing position.
                    if (!volumnType.ItemView.HasOnClickListeners)
                    {
                        volumnType.ItemView.LongClick += (a, b) =>
                         {
                             try
                             {
                                 // Without a connection the cached cover is left untouched and
                                 // only a toast is shown.
                                 if (Utilities.IsInternetConnection(this.context))
                                 {
                                     try
                                     {
                                         // The position is read from the RecyclerView at press
                                         // time because the holder may now show a different title
                                         // than when the handler was attached. Any failure in this
                                         // reload, including a title with no catalogue match, is
                                         // swallowed here.
                                         int ItemPosition = recyclerView.GetChildPosition(volumnType.mainView);
                                         coverImg = string.Format(GlobalVariable.VolCoverImageUrl, ActualData.Where(x => x.VolumeName.ToLower() == arrayList[ItemPosition].ToLower()).FirstOrDefault().CatalogueCoverImage);
                                         // Removes the disk entry keyed by the URL plus
                                         // "actualImage" and the memory-cache entries for the URL.
                                         // It then shows the PortImage placeholder and the
                                         // spinner, so the DisplayImage below fetches the cover
                                         // afresh with the same callbacks as the initial bind.
                                         MainApplication.imageLoader.DiskCache.Remove(coverImg + "actualImage");
                                         Com.Nostra13.Universalimageloader.Utils.MemoryCacheUtils.RemoveFromCache(coverImg, MainApplication.imageLoader.MemoryCache);

                                         volumnType.ivCover.SetImageResource(Resource.Drawable.PortImage);
                                         volumnType.pbLoader.Visibility = ViewStates.Visible;

                                         MainApplication.imageLoader.DisplayImage(coverImg, volumnType.ivCover,
                                                new AndroidTestApp.Utils.ImageLoadingListener((imageURL, view1, bitmap) =>
                                                {
                                                    MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                    volumnType.pbLoader.Visibility = ViewStates.Gone;
                                                    MainApplication.dataService.RemoveFailedImages(imageURL);
                                                },
                                                 (imageURL, view1) =>
                                                 {
                                                     volumnType.pbLoader.Visibility = ViewStates.Visible;
                                                 }
                                                , (imageURL, view1, failReason) =>
                                                {
                                                    volumnType.pbLoader.Visibility = ViewStates.Gone;
                                                    if (failReason.Cause is FileNotFoundException)
                                                    {
                                                        MainApplication.dataService.SaveFailedImages(new FailedImages { ImageName = imageURL });
                                                    }
                                                }
                                                , (imageURL, view1) =>
                                                      {
                                                          MainApplication.imageLoader.DiskCache.Remove(imageURL);
                                                          volumnType.pbLoader.Visibility = ViewStates.Gone;
                                                      }
                                                ));
                                     }
                                     catch (System.Exception )
                                     {
                                         
                                        
                                     }
                                 }
                                 else
                                 {
                                     Toast.MakeText(this.context, "No internet connection", ToastLength.Long).Show();
                                 }
                             }
                             catch (System.Exception ex)
                             {
                                 Crashes.TrackError(ex);
                             }
                         };
                        volumnType.ItemView.Click += (a, b) =>
                        {
                            try
                            {
                                // The activity receives the title under "VolumnName" inside the
                                // "bundle" extra, plus "VolumnDetailFragment" under
                                // "EXTRA_FRAGMENT_SIGNUP".
                                int i = recyclerView.GetChildPosition(volumnType.mainView);
                                var v = new Intent(this.context, typeof(BaseFragmentActivity));
                                var bundle = new Bundle();
                                bundle.PutString("VolumnName", arrayList[i]);
                                v.PutExtra("bundle", bundle);
                                v.PutExtra("EXTRA_FRAGMENT_SIGNUP", "VolumnDetailFragment");
                                this.context.StartActivity(v);
                            }
                            catch (System.Exception ex)
                            {
                                Crashes.TrackError(ex);
                            }
                        };
                    }
                }
            }
            catch (System.Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            VolumnHolder holder = new VolumnHolder(this, LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_volumn, parent, false));
            return holder;
        }
        /// <summary>
        /// Looks up a row's child views once per inflation and hides the subtitle, so rows in this
        /// adapter show only the title and cover.
        /// </summary>
        private class VolumnHolder : RecyclerView.ViewHolder
        {
            public ImageView ivCover;
            public TextView tvTitle;
            public TextView tvSubTitle;
            public ProgressBar pbLoader;
            public View mainView;
            public VolumnHolder(VolumnCatalogAdapter adapter, View view) : base(view)
            {
                this.mainView = view;
                this.tvTitle = (TextView)view.FindViewById(Resource.Id.tvTitle);
                this.tvSubTitle = (TextView)view.FindViewById(Resource.Id.tvSubTitle);
                this.ivCover = (ImageView)view.FindViewById(Resource.Id.ivVolumn);
                this.pbLoader = (ProgressBar)view.FindViewById(Resource.Id.pbLoader);
                this.tvSubTitle.Visibility = ViewStates.Gone;
            }
        }
    }

}
