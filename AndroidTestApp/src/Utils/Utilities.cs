/*
 * Holds static helpers and process-wide state shared by the app's screens. The public static
 * fields keep current selections, a cart, flags and references to activity and fragment instances,
 * and they hold their values for the life of the process because nothing here resets them. The
 * methods download an image once into app-private storage and record it in the data service, check
 * connectivity, append timestamped lines to daily text files on external storage, Conceal-encrypt
 * the saved password, and hide the soft keyboard.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using AndroidTestApp.Fragments;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Request;
using AndroidTestApp.SharedData.Service;
using AndroidTestApp.Views;
using Com.Facebook.Android.Crypto.Keychain;
using Com.Facebook.Crypto;
using Java.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace AndroidTestApp.Utils
{
    public static class Utilities
    {
        public static int ViewHeight = 200;
       
        public static int NoOfColumns = 3;
        public static int SelectedSorting = 5;
        public static int SelectedCategoryTypeID = -1;
        public static int SelectedSubCategoryTypeID = -1;
        public static int SelectedBrandCollectionID = -1;
         public static int SelectedCatalogID = -1;
        public static int positionNo = 0;
        public static int CustomerID = -1;
        public static int CategoryLastPosition = 0;
        public static MainActivity mainActivity = null;
        public static BaseFragmentActivity baseFragmentActivity = null;
        public static CatalogDetailFragment catalogFragment = null;
        public static HomeFragment homeFragment = null;

        public static bool CanSS = false;
        public static bool IsAndroidSessionTimeout = false;

        public const String AppName = "Northwind Showcase";
        /// <summary>
        /// Shared cart keyed by an int. It is a plain Dictionary, so Add with an existing key
        /// throws, while indexer assignment overwrites the entry.
        /// </summary>
        public static Dictionary<int, CartItem> gCartItem = new Dictionary<int, CartItem>();
        public static SyncAppDataAdminComplete syncAppDataAdminComplete = new SyncAppDataAdminComplete();

        public static bool OrderPlaced = false;

        public static bool IsImageZoom = false;

        public static List<int> ProductIDList;

        public static int SelectedProductIndex;

        public const String MasterData_City = "City";
        public const String MasterData_State = "State";
        public const String MasterData_Country = "Country";
        public const String MasterData_Usertype = "Usertype";
        public const String MasterData_CenterStone = "CenterStone";
        public const String MasterData_InchAani = "InchAani";
        public const String MasterData_Tone = "Tone";
        public const String MasterData_SettingType = "Product Setting Type";
        public const String MasterData_Shape = "Product Shape";
        public const String MasterData_MetalColor = "MetalColor";
        
        /// <summary>
        /// Renders the view into a new ARGB_8888 bitmap of paramInt1 by paramInt2 pixels, at 4
        /// bytes per pixel, so 200 by 300 takes 240,000 bytes. The view is laid out using its
        /// LayoutParameters width and height as pixel bounds, so those need explicit sizes.
        /// </summary>
        public static Bitmap LoadBitmapFromView(View paramView, int paramInt1, int paramInt2)
        {
            Bitmap localBitmap;
            localBitmap = Bitmap.CreateBitmap(paramInt1, paramInt2, Bitmap.Config.Argb8888);
            Canvas localCanvas = new Canvas(localBitmap);
            paramView.Layout(0, 0, paramView.LayoutParameters.Width, paramView.LayoutParameters.Height);
            paramView.Draw(localCanvas);
            return localBitmap;
        }

        /// <summary>
        /// Downloads an image once and stores it under the app's Personal folder. Any exception is
        /// swallowed, so callers can't tell a failure from a skip.
        /// </summary>
        public async static Task SaveImageBitmapInCache(string fileName, bool IsGP = false)
        {
            if (string.IsNullOrEmpty(fileName))
                return;
            try
            {
                // The name used for the lookup and for the local file has every "/", "=" and "\"
                // removed, so "a/b=c" becomes "abc"; if the data service already knows that name,
                // nothing is downloaded.
                var imageFile = MainApplication.dataService.ExistsImage(fileName.Replace("/", "").Replace("=", "").Replace(@"\", ""));
                if (imageFile)
                {
                    return;
                }
                var url = string.Format(SharedData.GlobalVariable.GPEncryptedImageUrl, fileName, SharedData.GlobalVariable.commanRequest.SessionID);
                if (IsGP)
                {
                    url = string.Format(SharedData.GlobalVariable.GPEncryptedImageUrl, fileName, SharedData.GlobalVariable.commanRequest.SessionID);
                }
                    var uri = new System.Uri(url);
                    using (var webClient = new WebClient())
                    {
                        var data = await webClient.DownloadDataTaskAsync(uri);
                        // An empty or null download leaves no file and no record.
                        if (data == null || data.Length == 0)
                            return;

                        // create a file name for the picture
                        string picName = fileName.Replace("/", "").Replace("=", "").Replace(@"\", "");

                        var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                        string pathToExternalPictures = System.IO.Path.Combine(path, picName);
                        System.IO.FileStream fs = new System.IO.FileStream(pathToExternalPictures, FileMode.OpenOrCreate);
                        fs.Write(data, 0, data.Length);

                        fs.Close();
                        ImageFile imageFileRealm = new ImageFile()
                        {
                            ImageName = fileName,
                            ImageURL = url,
                            LocalPath = "file://" + pathToExternalPictures
                        };

                        MainApplication.dataService.SaveImageFiles(imageFileRealm);
                        
                    }                

                
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns false when there is no active network, because ActiveNetworkInfo is then null,
        /// and also when a network exists but is not connected.
        /// </summary>
        public static bool IsInternetConnection(Context context)
        {
            ConnectivityManager cm = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);

            NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
            return activeNetwork != null && activeNetwork.IsConnected;
        }

        /// <summary>
        /// Appends to a file on external storage named after the UTC day, month and two-digit year.
        /// Each line, however, carries a local-time stamp, so entries near midnight can land in the
        /// neighbouring day's file. FileWriter is opened in append mode, and every error is
        /// swallowed.
        /// </summary>
        internal static void LogFile(string strTag, string strLog)
        {
            try
            {
                Java.IO.File logFile = new Java.IO.File(Android.OS.Environment.ExternalStorageDirectory
                        , "NorthwindShowcase_" + DateTime.UtcNow.ToString("ddMMyy") + ".txt");

                if (!logFile.Exists())
                {
                    logFile.CreateNewFile();
                }

                BufferedWriter buf = new BufferedWriter(new FileWriter(logFile, true));
                buf.Write("\n" + DateTime.Now.ToShortTimeString() + ", " + strTag + ", " + strLog);
                buf.Close();
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Same daily PD_ file, for callers that have no context at hand.
        /// </summary>
        public static void WriteToFile(string data)
        {
            WriteToFile(data, MainApplication.context);
        }

        /// <summary>
        /// Creates the .AndroidPData directory on first use and appends to a daily PD_ file there.
        /// Each entry is preceded by a dashed separator line and carries a local time and a tab.
        /// </summary>
        public static void WriteToFile(string data, Context context)
        {
            try
            {
                if (!Directory.Exists(Android.OS.Environment.ExternalStorageDirectory + "/.AndroidPData"))
                {
                    Directory.CreateDirectory(Android.OS.Environment.ExternalStorageDirectory + "/.AndroidPData");
                }

                Java.IO.File logFile = new Java.IO.File(Android.OS.Environment.ExternalStorageDirectory + "/.AndroidPData/", "PD_" + DateTime.UtcNow.ToString("ddMMyy") + ".txt");

                if (!logFile.Exists())
                {
                    logFile.CreateNewFile();
                }

                BufferedWriter buf = new BufferedWriter(new FileWriter(logFile, true));
                buf.Write("\n------------------\n" + DateTime.Now.ToShortTimeString() + "\t" + data);
                buf.Close();
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// The password saved for the next start is kept Conceal-encrypted, as Base64 text, under
        /// the image cache's key chain and entity.
        /// </summary>
        static Crypto PasswordCrypto(Context context)
        {
            // Builds the same key chain type and key size as the image cache, but unlike
            // CreateCrypto it does not check IsAvailable before returning.
            return AndroidConceal.Get().CreateDefaultCrypto(new SharedPrefsBackedKeyChain(context, CryptoConfig.Key256));
        }

        /// <summary>
        /// UTF-8 bytes are encrypted with the shared entity and returned as Base64, which
        /// DecryptPassword reverses. Exceptions are not caught here, and a null password throws
        /// from GetBytes.
        /// </summary>
        public static string EncryptPassword(Context context, string password)
        {
            return Convert.ToBase64String(PasswordCrypto(context).Encrypt(System.Text.Encoding.UTF8.GetBytes(password), Entity.Create(MainApplication.Password)));
        }

        /// <summary>
        /// A saved value that does not decrypt was saved before passwords were encrypted, and is
        /// returned as it is.
        /// </summary>
        public static string DecryptPassword(Context context, string saved)
        {
            try
            {
                // Any failure, whether bad Base64 or a failed decryption, falls through to the
                // catch; for example, "abc" is not valid Base64, so it comes back unchanged.
                return System.Text.Encoding.UTF8.GetString(PasswordCrypto(context).Decrypt(Convert.FromBase64String(saved), Entity.Create(MainApplication.Password)));
            }
            catch (Exception)
            {
                return saved;
            }
        }

        /// <summary>
        /// With no view given, a new View that is attached to no window is used, so its WindowToken
        /// is null.
        /// </summary>
        public static void HideKeyboard(Activity activity, View view = null)
        {
            InputMethodManager imm = (InputMethodManager)activity.GetSystemService(Activity.InputMethodService);
            if (view == null)
            {
                view = new View(activity);
            }
            imm.HideSoftInputFromWindow(view.WindowToken, 0);
        }

        /// <summary>
        /// Same format and directory as WriteToFile, but the PD_Sync_ prefix keeps sync entries in
        /// their own daily file.
        /// </summary>
        public static void SyncAppWriteToFile(string data, Context context)
        {
            try
            {
                if (!Directory.Exists(Android.OS.Environment.ExternalStorageDirectory + "/.AndroidPData"))
                {
                    Directory.CreateDirectory(Android.OS.Environment.ExternalStorageDirectory + "/.AndroidPData");
                }

                Java.IO.File logFile = new Java.IO.File(Android.OS.Environment.ExternalStorageDirectory + "/.AndroidPData/", "PD_Sync_" + DateTime.UtcNow.ToString("ddMMyy") + ".txt");

                if (!logFile.Exists())
                {
                    logFile.CreateNewFile();
                }

                BufferedWriter buf = new BufferedWriter(new FileWriter(logFile, true));
                buf.Write("\n------------------\n" + DateTime.Now.ToShortTimeString() + "\t" + data);
                buf.Close();
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Contains no await and no statement that can throw, so the task always completes
        /// synchronously with true.
        /// </summary>
        public async static Task<bool> DoDatabaseTransactions()
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {                
                return false;
            }
        }

        public static bool IsMobileDevice = false;
        public static string VersionName = "";
        public static int VersionCode = -1;

        public static bool IsAppOpened = false;
        public static bool IsRedirectNotification = false;
        public static bool IsNotificationViewed = false;
        public static bool IsSpecialRemark = false;

        public static bool IsMainActivity = true;
    }
}
