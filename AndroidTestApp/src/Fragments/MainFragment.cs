/*
 * Inflates a swipe layout, sets the host activity's title to the app name, and sends clicks on the
 * reload button to ReloadData. OnCreate reads the activity that OnAttach stores, so it relies on
 * Android calling OnAttach first.
 */
using Android.App;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Support.Design.Widget;

using AndroidTestApp.Adapters;
using Android.Support.V4.Widget;

using Android.Support.V4.App;
using Android.Support.V4.Content;
using System;
using Dialog = Android.App.Dialog;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using Android.Content;
namespace AndroidTestApp.Fragments
{
    public class MainFragment:Android.App.Fragment, SwipeRefreshLayout.IOnRefreshListener, View.IOnClickListener
    {
        
        private  Activity  context;
        private  Activity currentContext;
        RecyclerView listView;
        bool i = false;

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate (bundle);
           
            // context is null here unless OnAttach has already run.
            context.Title = GetString(Resource.String.app_name);
        }

        public override void OnAttach(Context _context) { 
            base.OnAttach(_context);
            // Both fields hold the same activity; the cast throws InvalidCastException if the
            // attaching context is not an Activity.
            currentContext = (Activity)_context;
			context = (Activity)_context;
        }

        public override View OnCreateView(LayoutInflater layoutInflater, ViewGroup viewGroup, Bundle bundle)
        {
            // Passing false means viewGroup only supplies layout parameters; the framework adds
            // the returned view itself.
            View view = layoutInflater.Inflate(Resource.Layout.swipefragment, viewGroup, false);

            return view;
        }


      

        public void OnClick(View v)
        {
            int id = v.Id;
            // Clicks on any other view id do nothing.
            if(id == Resource.Id.btnReload){
               ReloadData();
            }

        }

        public override void OnViewCreated(View view, Bundle bundle)
        {
            base.OnViewCreated(view, bundle);

        }


        public void ReloadData(){

        }


        

        public void OnRefresh()
        {
        }
    }

  
}
