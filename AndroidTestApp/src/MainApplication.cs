/*
 * Sets up process-wide state when the app starts and exposes it through static fields, so those
 * fields are only meaningful after OnCreate has run. OnCreate applies a custom font and opens
 * shared preferences. It creates the database through DataService, stores a device identifier on
 * first launch and reads the package version. It then builds the shared request object from
 * preferences and configures the Universal Image Loader singleton. Registering for activity
 * lifecycle callbacks lets CrossCurrentActivity follow the activity that was most recently
 * created, started or resumed.
 */
using System;
using System.IO; 
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using AndroidTestApp.SharedData;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Utils;
using Com.Nostra13.Universalimageloader.Cache.Disc;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Utils;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Plugin.CurrentActivity;

namespace AndroidTestApp
{
    [Application]
    public class MainApplication : Application, Application.IActivityLifecycleCallbacks
    {
      
        /// <summary>
        /// Xamarin.Android needs this constructor so the runtime can wrap the existing Java
        /// Application instance.
        /// </summary>
        public MainApplication(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        public static string Password = "YOUR_PASSWORD";
        public static ISharedPreferences sharedPreferences;
        /// <summary>
        /// Stays null until OnCreate assigns it, and GetApplicationContext returns it as is.
        /// </summary>
        public static Context context;
        public static DataService dataService;
        public static int UpdatedGPCount = 0;
        public static int GETNoOfProductCount = 2500;
        public static ImageLoader imageLoader;
        public static DisplayImageOptions options;


        public override void OnCreate()
        {
            base.OnCreate();
            // Assigned first so that anything calling GetApplicationContext during the rest of
            // startup gets a value.
            context = this.ApplicationContext;

            AppCenter.Start("YOUR_APPCENTER_SECRET",
                   typeof(Analytics), typeof(Crashes));

            // Replaces the static SERIF Typeface field by reflection, so only views whose theme
            // font is serif change; overrideFont ignores any exception it hits.
            TypefaceUtil.overrideFont(this.ApplicationContext, "SERIF", "fonts/Roboto-Regular.ttf");
            sharedPreferences = this.ApplicationContext.GetSharedPreferences(GlobalVariable.pref, FileCreationMode.Private);
            // On Xamarin.Android, SpecialFolder.Personal resolves to the app's private files
            // directory, so the database file lives inside app storage.
            string DBPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "samplecatalog.db3");
            dataService = new DataService();
            dataService.CreateDatabase(DBPath);
            ISharedPreferencesEditor editor = sharedPreferences.Edit();

            // The Android ID is stored only when no value exists yet, so later launches keep the
            // first one saved.
            if (!sharedPreferences.Contains(GlobalVariable.prefDeviceID))
            {
                string deviceID = Android.Provider.Settings.Secure.GetString(this.ApplicationContext.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                editor.PutString(GlobalVariable.prefDeviceID, deviceID);
                // Commit writes synchronously, so the GetString for the device ID in the request
                // object below already sees the new value.
                editor.Commit();
            }

            try
            {
                // Must run before the request object is built, because its Version field copies
                // Utilities.VersionName.
                Android.Content.PM.PackageInfo info = this.PackageManager.GetPackageInfo(this.PackageName, 0);
                Utilities.VersionName = info.VersionName;
                Utilities.VersionCode = info.VersionCode;
            }
            catch (Android.Content.PM.PackageManager.NameNotFoundException e)
            {

            }

            // Each field falls back to a default when its preference is missing: UserID becomes
            // -1, and SessionID gets a new GUID on each launch until one is stored under
            // prefSessionID.
            GlobalVariable.commanRequest = new CommanRequest()
            {
                AppToken = sharedPreferences.GetString(GlobalVariable.prefAppToken, "YOUR_APP_TOKEN"),
                AppUsername = sharedPreferences.GetString(GlobalVariable.prefAppUsername, ""),
                ClientDeviceUniqueID = sharedPreferences.GetString(GlobalVariable.prefDeviceID, "651071E5 -0B2C-4941-853F-BA1B73C4F4E4"),
                DeviceInfo = new AndroidTestApp.SharedData.Models.Request.DeviceInfo()
                {
                    IMEI1 = sharedPreferences.GetString(GlobalVariable.prefIMEI1, "123123123444"),
                    IMEI2 = "123123123444"
                },
                FCMKey = sharedPreferences.GetString(GlobalVariable.prefFCMKey, "651071E5-0B2C-4941-853F-BA1B73C4F4E4"),
                LastLocation = sharedPreferences.GetString(GlobalVariable.prefLocation, "0.0,0.0"),
                PlatformType = "1",
                Version = Utilities.VersionName,
                SessionID = sharedPreferences.GetString(GlobalVariable.prefSessionID, Guid.NewGuid().ToString()),
                UserID = sharedPreferences.GetInt(GlobalVariable.prefUserID, -1)
            };
            // This directory backs the CustomDiskCache given to the loader configuration below.
            Java.IO.File cacheDir = StorageUtils.GetCacheDirectory(ApplicationContext);
            // Rgb565 stores 2 bytes per pixel instead of 4 for ARGB_8888, so a 1000x1000 bitmap
            // takes about 2 MB rather than 4 MB in memory.
            options = new DisplayImageOptions.Builder()
                .ShowImageOnLoading(Resource.Drawable.PlaceHolderMain) // resource or drawable
                .ShowImageForEmptyUri(Resource.Drawable.PlaceHolderMain) // resource or drawable
                .ShowImageOnFail(Resource.Drawable.PlaceHolderMain) // resource or drawable
                .CacheInMemory(true)
                .CacheOnDisk(true)
                .BitmapConfig(Bitmap.Config.Rgb565)
                .ImageScaleType(ImageScaleType.Exactly)
                .ConsiderExifParams(true)
              
                .Build();

            // Three loader threads, and the memory cache keeps only one decoded size per image
            // URI.
            ImageLoaderConfiguration config = new ImageLoaderConfiguration.Builder(ApplicationContext)
                .DefaultDisplayImageOptions(options)
                .ThreadPoolSize(3)
                .DenyCacheImageMultipleSizesInMemory()
                .DiskCache(new CustomDiskCache(ApplicationContext, cacheDir, DefaultConfigurationFactory.CreateFileNameGenerator()))
                .Build();
            // The ImageLoader singleton can outlive this object, so Init is called only when it
            // has not been initialised yet.
            if (!ImageLoader.Instance.IsInited)
            {
                ImageLoader.Instance.Init(config);
            }
            imageLoader = ImageLoader.Instance;
             
            // Registered last, once all shared state exists.
            RegisterActivityLifecycleCallbacks(this);

        }
       
        public override void OnTerminate()
        {

            base.OnTerminate();
            // Android does not call OnTerminate on real devices, so this unregistration normally
            // never runs there.
            UnregisterActivityLifecycleCallbacks(this);
        }
       
        public static Context GetApplicationContext()
        {
            return context;
        }
        /// <summary>
        /// The created, started and resumed callbacks all set the current activity. The paused,
        /// stopped and destroyed callbacks leave it unchanged.
        /// </summary>
        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityDestroyed(Activity activity)
        {

        }

        public void OnActivityPaused(Activity activity)
        {

        }

        public void OnActivityResumed(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {

        }

        public void OnActivityStarted(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStopped(Activity activity)
        {



        }

    }
}
