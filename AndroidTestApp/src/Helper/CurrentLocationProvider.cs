/*
 * Gets a position fix from Google Play services' fused location provider and stores it as text in
 * a shared request object. The constructor builds a client wired to this object's callbacks, and
 * ConnectGPS starts the connection. OnConnected then registers for updates, and the first
 * OnLocationChanged stores the fix and disconnects. Distroy disconnects only while still
 * connected.
 */
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.OS;
using Android.Locations;
using System.Globalization;

namespace AndroidTestApp.Helper
{
    class CurrentLocationProvider : Java.Lang.Object, Android.Gms.Location.ILocationListener, GoogleApiClient.IConnectionCallbacks, GoogleApiClient.IOnConnectionFailedListener
    {
        protected GoogleApiClient mGoogleApiClient;
        protected LocationRequest mLocationRequest;
        private Context context;

        public CurrentLocationProvider(Context context)
        {
            this.context = context;
            mGoogleApiClient = new GoogleApiClient.Builder(context)
                .AddConnectionCallbacks(this)
                .AddOnConnectionFailedListener(this)
                .AddApi(LocationServices.API)
                .Build();
        }

        public void ConnectGPS()
        {
             mGoogleApiClient.Connect();
       }

        public void Distroy()
        {
            if (mGoogleApiClient.IsConnected)
            {
                mGoogleApiClient.Disconnect();

            }

        }

        public void OnLocationChanged(Location location)
        {
            // The position is stored as "latitude,longitude" in the invariant culture's number
            // format.
            AndroidTestApp.SharedData.GlobalVariable.commanRequest.LastLocation = location.Latitude.ToString(CultureInfo.InvariantCulture) + "," + location.Longitude.ToString(CultureInfo.InvariantCulture);
            // Disconnecting here means a new position is stored only after ConnectGPS is called
            // again.
            mGoogleApiClient.Disconnect();
        }

        public void OnConnected(Bundle connectionHint)
        {
            CreateLocationRequest();
            // Registration waits for this callback because the fused API needs a connected client.
            LocationServices.FusedLocationApi.RequestLocationUpdates(mGoogleApiClient, mLocationRequest, this);
        }

        private void CreateLocationRequest()
        {

            mLocationRequest = new LocationRequest();
            // Intervals are in milliseconds: updates are wanted every 5 seconds but accepted as
            // often as every 2 seconds.
            mLocationRequest.SetInterval(5000);
            mLocationRequest.SetFastestInterval(2000);
            mLocationRequest.SetPriority(100);
        }

        public void OnConnectionSuspended(int cause)
        {
            // Reconnecting runs OnConnected again, which registers the location request again.
            mGoogleApiClient.Connect();
        }



        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult result)
        {
            
        }
    }
}
