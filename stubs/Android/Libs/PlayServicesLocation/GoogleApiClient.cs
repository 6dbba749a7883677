// Stand-in for Google Play services' API client and fused location provider (Android.Gms.Common,
// .Common.Apis, .Location). The client connects at once; a location request hands the listener
// the device's location (the last known one of the stand-in's LocationManager) at once, and the
// device's later locations while the client stays connected.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Locations;
using Android.OS;

namespace Android.Gms.Common
{
    /// <summary>
    /// Why a connection failed.
    /// </summary>
    public class ConnectionResult : Java.Lang.Object
    {
        public ConnectionResult(int errorCode)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }
}

namespace Android.Gms.Common.Apis
{
    /// <summary>
    /// A Play services API a client can be built with.
    /// </summary>
    public sealed class Api : Java.Lang.Object
    {
        internal Api(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }
    }

    /// <summary>
    /// A connection to Play services. Connect succeeds at once and tells the connection callbacks
    /// on the calling thread.
    /// </summary>
    public class GoogleApiClient : Java.Lang.Object
    {
        readonly List<IConnectionCallbacks> connectionCallbacks;
        readonly List<IOnConnectionFailedListener> connectionFailedListeners;
        readonly List<Api> apis;

        GoogleApiClient(Context context, List<Api> apis, List<IConnectionCallbacks> connectionCallbacks, List<IOnConnectionFailedListener> connectionFailedListeners)
        {
            Context = context;
            this.apis = apis;
            this.connectionCallbacks = connectionCallbacks;
            this.connectionFailedListeners = connectionFailedListeners;
        }

        internal Context Context { get; private set; }

        public bool IsConnected { get; private set; }

        public void Connect()
        {
            if (IsConnected)
                return;
            IsConnected = true;
            foreach (IConnectionCallbacks callbacks in connectionCallbacks.ToArray())
                callbacks.OnConnected(null);
        }

        public void Disconnect()
        {
            IsConnected = false;
        }

        public interface IConnectionCallbacks
        {
            void OnConnected(Bundle connectionHint);

            void OnConnectionSuspended(int cause);
        }

        public interface IOnConnectionFailedListener
        {
            void OnConnectionFailed(ConnectionResult result);
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly List<Api> apis = new List<Api>();
            readonly List<IConnectionCallbacks> connectionCallbacks = new List<IConnectionCallbacks>();
            readonly List<IOnConnectionFailedListener> connectionFailedListeners = new List<IOnConnectionFailedListener>();

            public Builder(Context context)
            {
                this.context = context;
            }

            public Builder AddApi(Api api)
            {
                apis.Add(api);
                return this;
            }

            public Builder AddConnectionCallbacks(IConnectionCallbacks listener)
            {
                connectionCallbacks.Add(listener);
                return this;
            }

            public Builder AddOnConnectionFailedListener(IOnConnectionFailedListener listener)
            {
                connectionFailedListeners.Add(listener);
                return this;
            }

            public GoogleApiClient Build()
            {
                return new GoogleApiClient(context, apis, connectionCallbacks, connectionFailedListeners);
            }
        }
    }
}

namespace Android.Gms.Location
{
    /// <summary>
    /// Told the device's location.
    /// </summary>
    public interface ILocationListener
    {
        void OnLocationChanged(Android.Locations.Location location);
    }

    /// <summary>
    /// How often and how precisely locations are wanted; the stand-in hands over one location at
    /// once, so it is only recorded.
    /// </summary>
    public class LocationRequest : Java.Lang.Object
    {
        public const int PriorityHighAccuracy = 100;

        long interval = 3600000;
        long fastestInterval = 600000;
        int priority = 102;

        public LocationRequest SetInterval(long millis)
        {
            interval = millis;
            return this;
        }

        public LocationRequest SetFastestInterval(long millis)
        {
            fastestInterval = millis;
            return this;
        }

        public LocationRequest SetPriority(int priority)
        {
            this.priority = priority;
            return this;
        }
    }

    public interface IFusedLocationProviderApi
    {
        void RequestLocationUpdates(Android.Gms.Common.Apis.GoogleApiClient client, LocationRequest request, ILocationListener listener);
    }

    public static class LocationServices
    {
        static readonly Android.Gms.Common.Apis.Api api = new Android.Gms.Common.Apis.Api("LocationServices.API");
        static readonly IFusedLocationProviderApi fusedLocationApi = new FusedLocationProvider();

        public static Android.Gms.Common.Apis.Api API
        {
            get { return api; }
        }

        public static IFusedLocationProviderApi FusedLocationApi
        {
            get { return fusedLocationApi; }
        }
    }

    /// <summary>
    /// Hands the listener the device's last known location at once, if the device has one.
    /// </summary>
    internal sealed class FusedLocationProvider : IFusedLocationProviderApi
    {
        public void RequestLocationUpdates(Android.Gms.Common.Apis.GoogleApiClient client, LocationRequest request, ILocationListener listener)
        {
            if (!client.IsConnected)
                throw new InvalidOperationException("GoogleApiClient is not connected yet.");
            LocationManager manager = (LocationManager)client.Context.GetSystemService(Context.LocationService);
            Android.Locations.Location location = manager.GetLastKnownLocation(LocationManager.GpsProvider);
            if (location != null)
                listener.OnLocationChanged(location);
        }
    }
}
