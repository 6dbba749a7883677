/*
 * Holds process-wide state and name strings, and wraps calls made through ServiceManager. The
 * object-based wrappers put the serialized request object into a BaseRequest envelope, serialize
 * that, and post it. All but the untyped WebServiceCalls then strip backslashes and the enclosing
 * quotes from the reply before DataSerializer parses it into the wanted type. The typed wrappers
 * catch every exception and return DataSerializer's result for an empty string; the untyped one
 * returns an empty string. AppMethods and TableNames hold readonly names, while GlobalVariable's
 * fields are mutable statics shared by all callers, including one FilterClass instance.
 */
namespace AndroidTestApp.SharedData
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Json;
    using System.Threading.Tasks;
    using AndroidTestApp.SharedData.Models;
    using AndroidTestApp.SharedData.Models.Request;
    using AndroidTestApp.SharedData.Models.Response;
    using AndroidTestApp.SharedData.Service;
    /// <summary>
    /// Global variable.
    /// </summary>
    public static class GlobalVariable
    {
        /// <summary>
        /// The service URL.
        /// </summary>
        public static string ServiceUrl = "http://catalog.example/Services/AppService.svc/";
        /// <summary>
        /// The image upload handler.
        /// </summary>
        public static string ImageUploadHandler = "http://catalog.example/Services/";
        /// <summary>
        /// The web service URL.
        /// </summary>
        public static string WebServiceUrl = "http://catalog.example/Services/Service1.svc/";
        /// <summary>
        /// The GP image URL.
        /// </summary>
        public static string GPImageUrl = "http://catalog.example/Services/AndrdDocumentDownload.ashx?websiteid=1&id={0}";
        /// <summary>
        /// The image URL.
        /// </summary>
        public static string ImageURL = "http://catalog.example/Services/AndrdDocumentDownload.ashx?websiteid=1&id=";
        /// <summary>
        /// The GP encrypted image URL.
        /// </summary>
        public static string GPEncryptedImageUrl = "http://catalog.example/Services/AndrdDocumentDownload.ashx?websiteid=1&E=1&id={0}";
        /// <summary>
        /// The FS image URL.
        /// </summary>
        public static string FSImageUrl = "http://catalog.example/Services/AndrdDocumentDownload.ashx?websiteid=1&id={0}";
        /// <summary>
        /// The volume image URL.
        /// </summary>
        public static string VolumeImageUrl = "http://catalog.example/Services/AndrdGetFile.ashx?f=1&id={0}";
        /// <summary>
        /// The cat cover image URL.
        /// </summary>
        public static string CatCoverImageUrl = "http://catalog.example/Services/AndrdGetFile.ashx?f=2&id={0}";
        /// <summary>
        /// The vol cover image URL.
        /// </summary>
        public static string VolCoverImageUrl = "http://catalog.example/Services/AndrdGetFile.ashx?f=4&id={0}";
        /// <summary>
        /// The brand cover image URL.
        /// </summary>
        public static string BrandCoverImageUrl = "http://catalog.example/Services/AndrdGetFile.ashx?f=3&id={0}";
        /// <summary>
        /// The reference image URL.
        /// </summary>
        public static string ReferenceImageUrl = "http://catalog.example/Services/AndrdGetFile.ashx?f=5&id={0}";
        /// <summary>
        /// The product reference image URL.
        /// </summary>
        public static string ProductReferenceImageUrl = "http://catalog.example/Services/AndrdGetFile.ashx?f=7&id={0}";
        /// <summary>
        /// The party stamp image URL.
        /// </summary>
        public static string PartyStampImageUrl = "http://catalog.example/Services/AndrdGetFile.ashx?f=11&id={0}";
        /// <summary>
        /// The profile image URL.
        /// </summary>
        public static string ProfileImageUrl = "http://catalog.example/Services/AndrdGetFile.ashx?f=9&id={0}";
        /// <summary>
        /// {0} is a composite-format placeholder for the id, so these templates are filled with
        /// string.Format. ImageURL above is different: it ends at id= and takes the id by
        /// concatenation.
        /// </summary>
        public static string BulkImageUrl = "http://catalog.example/Services/AndrdGetFile.ashx?f=10&id={0}";
        /// <summary>
        /// The access token.
        /// </summary>
        public static string AccessToken = string.Empty;
        /// <summary>
        /// Starts null, and nothing in this file assigns it or DesignNo, so readers must expect
        /// null until other code sets them.
        /// </summary>
        public static CommanRequest commanRequest;
        public static string DesignNo;
        /// <summary>
        /// These pref fields hold key names, not values: each is the string used to look a setting
        /// up. They are public, static and not readonly, so a reassignment anywhere changes the key
        /// every caller uses from then on.
        /// </summary>
        public static string pref = "PreferenceData";
        public static string prefFCMKey = "FCMKey";
        public static string prefAppToken = "AppToken";
        public static string prefIsFavouriteUpdated = "IsFavouriteUpdated";
        public static string prefAppUsername = "AppUsername";
        public static string prefDeviceID = "DeviceID";
        public static string prefIMEI1 = "IMEI1";
        public static string prefSessionID = "SessionID";
        public static string prefLocation = "Location";
        public static string prefIsRegistered = "IsRegistered";
        public static string prefIsVerified = "IsVerified";
        public static string prefSyncDate = "LastSyncDate";
        public static string prefOrderSyncDate = "OrderSyncDate";
        public static string prefSyncDateAppUser = "LastSyncDateAppUser";
        public static string prefProductSyncPageCounter = "ProductSyncPageCounter";
        public static string prefIsValidateSessionComplete = "IsValidateSessionComplete";
        public static string prefUserID = "UserID";
        public static string prefCanSS = "CanSS";
        public static string prefPassword = "Password";
        public static string preAutodownload = "Autodownload";
        public static string prefTemporarySession = "TemporarySession";
        public static string prefIsTemporarySession = "IsTemporarySession";
        public static string prefTemporarySessionCounter = "TemporarySessionCounter";
        public static string prefIsSpecialRemark = "IsSpecialRemark";
        public static string prefParchuranIDs = "ParchuranIDs";
        public static string prefViewedParchuranIDs = "ViewedParchuranIDs";
        public static string prefOrderDetail = "OrderDetail";
        /// <summary>
        /// Starts as "A"; because the field is shared process-wide, whichever caller assigns it
        /// last decides what every other caller reads.
        /// </summary>
        public static string SelectedCategory = "A";
        /// <summary>
        /// The web service calls.
        /// </summary>
        /// <returns>
        /// The service calls.
        /// </returns>
        /// <param name='MethodName'>
        /// Service method name.
        /// </param>
        /// <param name='requestObject'>
        /// Request object.
        /// </param>
        /// <typeparam name='T'>
        /// The 1st type parameter.
        /// </typeparam>
        public static async Task<T> ServiceCalls<T>(String MethodName, Object requestObject)
        {
            // Any exception from serializing, the service call, string slicing or parsing lands in
            // the catch below, so callers never see a thrown error, only the fallback result.
            try
            {
                // The request object is serialized first and stored as a string in InputData, then
                // the envelope is serialized again, so the posted body carries the payload as an
                // escaped JSON string. If DataSerializer.Serialize throws internally it returns
                // null, and InputData is left null.
                BaseRequest request = new BaseRequest();
                request.InputData = DataSerializer.Serialize(requestObject);
                var stringData = DataSerializer.Serialize(request);
                string myResult = await ServiceManager.ServicePostRequest(MethodName, stringData, false, "");
                // Each two-backslash-n sequence becomes a newline, every other backslash is
                // dropped, and Substring cuts the first and last characters, which are the
                // enclosing quotes of a quoted reply. The length comes from a separate copy with
                // only backslashes removed; it still matches because a three-character \\n shrinks
                // to one character either way. Example: "{\"A\":1}" strips to "{"A":1}" (9 chars),
                // and Substring(1, 7) yields {"A":1}. A reply shorter than two characters after
                // stripping throws and falls to the catch.
                string str = myResult.Replace(@"\\n", "\n").Replace(@"\", "").Substring(1, myResult.Replace(@"\", "").Length - 2);
                // DeSerialize returns object, or null when parsing throws; the cast through
                // dynamic converts it to T at run time.
                return (dynamic)DataSerializer.DeSerialize(str, typeof(T));
            }
            catch (Exception ex)
            {
                // An empty string is handed to DataSerializer.DeSerialize, which returns null
                // itself if parsing throws, so callers get that result instead of an exception.
                return (dynamic)DataSerializer.DeSerialize("", typeof(T));
            }
        }
        /// <summary>
        /// Handles replies carrying either one order or a list. The reply is first parsed as a
        /// single OrderResponse; if that gives null, the same text is reparsed as an
        /// OrderResponseList. A single result is copied field by field into a new list wrapper, so
        /// callers deal with one shape.
        /// </summary>
        public static async Task<OrderResponseList> ServiceCallOrder(String MethodName, Object requestObject)
        {
            try
            {
                BaseRequest request = new BaseRequest();
                request.InputData = DataSerializer.Serialize(requestObject);
                var stringData = DataSerializer.Serialize(request);
                string myResult = await ServiceManager.ServicePostRequest(MethodName, stringData, false, "");
                // Same unescape and unquote step as in ServiceCalls<T>, with the same length
                // arithmetic.
                string str = myResult.Replace(@"\\n", "\n").Replace(@"\", "").Substring(1, myResult.Replace(@"\", "").Length - 2);
                OrderResponse tempOrderResponse = DataSerializer.DeSerialize(str, typeof(OrderResponse)) as OrderResponse;
                OrderResponseList OrderResponseLists = new OrderResponseList();
                // Null means the single-order parse failed, since DataSerializer.DeSerialize
                // returns null on any exception; if the list parse fails too, null is what gets
                // returned.
                if (tempOrderResponse == null)
                {
                    OrderResponseLists = (OrderResponseList)DataSerializer.DeSerialize(str, typeof(OrderResponseList));
                }
                else
                {
                    OrderResponseLists.IsSuccess = tempOrderResponse.IsSuccess;
                    OrderResponseLists.Message = tempOrderResponse.Message;
                    OrderResponseLists.ResponseCode = tempOrderResponse.ResponseCode;
                    OrderResponseLists.Status = tempOrderResponse.Status;
                    OrderResponseLists.Task = tempOrderResponse.Task;
                    // Result becomes a new one-element list holding the single order, so a reply
                    // with one OrderRequest gives Result.Count == 1.
                    OrderResponseLists.Result = new List<OrderRequest>();
                    OrderResponseLists.Result.Add(tempOrderResponse.Result);
                }
                return OrderResponseLists;
            }
            catch
            {
                // The as cast yields null instead of throwing if the fallback produces something
                // other than an OrderResponseList.
                return DataSerializer.DeSerialize("", typeof(OrderResponseList)) as OrderResponseList;
            }
        }
        /// <summary>
        /// The service calls.
        /// </summary>
        /// <returns>
        /// The service calls.
        /// </returns>
        /// <param name='MethodName'>
        /// Service method name.
        /// </param>
        /// <param name='stream'>
        /// Request stream.
        /// </param>
        /// <typeparam name='T'>
        /// The 1st type parameter.
        /// </typeparam>
        public static async Task<T> ServiceCalls<T>(String MethodName, Stream stream)
        {
            try
            {
                // The stream is posted as-is and the reply is parsed directly, with no BaseRequest
                // envelope and no backslash or quote removal, so this path expects the reply to be
                // plain JSON already.
                string myResult = await ServiceManager.PostRequestWithStream(MethodName, stream, false, "");
                return (dynamic)DataSerializer.DeSerialize(myResult, typeof(T));
            }
            catch (Exception ex)
            {
                return (dynamic)DataSerializer.DeSerialize("", typeof(T));
            }
        }
        /// <summary>
        /// The service get call.
        /// </summary>
        /// <returns>
        /// The service get call.
        /// </returns>
        /// <param name='MethodName'>
        /// Service method name.
        /// </param>
        /// <param name='parameters'>
        /// Query parameters.
        /// </param>
        /// <param name='Substring'>
        /// If set to <c>true</c> the enclosing quotes are removed.
        /// </param>
        /// <typeparam name='T'>
        /// The 1st type parameter.
        /// </typeparam>
        public static async Task<T> ServiceGetCall<T>(String MethodName, String parameters, bool Substring = false)
        {
            try
            {
                string myResult = await ServiceManager.ServiceGetRequest(MethodName, parameters, false);
                string str = "";
                // The flag chooses between two reply shapes. True is for a quoted string reply,
                // whose first and last characters are cut as in ServiceCalls<T>; false keeps the
                // whole body. Backslashes are removed either way, so with false the reply
                // {\"A\":1} becomes {"A":1}.
                if (Substring)
                {
                    str = myResult.Replace(@"\\n", "\n").Replace(@"\", "").Substring(1, myResult.Replace(@"\", "").Length - 2);
                }
                else
                {
                    str = myResult.Replace(@"\\n", "\n").Replace(@"\", "");
                }
                return (dynamic)DataSerializer.DeSerialize(str, typeof(T));
            }
            catch (Exception ex)
            {
                return (dynamic)DataSerializer.DeSerialize("", typeof(T));
            }
        }
        /// <summary>
        /// The web service calls.
        /// </summary>
        /// <returns>
        /// The web service calls.
        /// </returns>
        /// <param name='MethodName'>
        /// Service method name.
        /// </param>
        /// <param name='requestObject'>
        /// Request object.
        /// </param>
        /// <typeparam name='T'>
        /// The 1st type parameter.
        /// </typeparam>
        public static async Task<T> WebServiceCalls<T>(String MethodName, Object requestObject)
        {
            try
            {
                BaseRequest request = new BaseRequest();
                request.InputData = DataSerializer.Serialize(requestObject);
                var stringData = DataSerializer.Serialize(request);
                // Same envelope, unquoting and fallback as ServiceCalls<T>, but posted through
                // ServiceManager.WebServicePostRequest instead of ServicePostRequest.
                string myResult = await ServiceManager.WebServicePostRequest(MethodName, stringData, false, "");
                string str = myResult.Replace(@"\\n", "\n").Replace(@"\", "").Substring(1, myResult.Replace(@"\", "").Length - 2);
                return (dynamic)DataSerializer.DeSerialize(str, typeof(T));
            }
            catch (Exception ex)
            {
                return (dynamic)DataSerializer.DeSerialize("", typeof(T));
            }
        }
        /// <summary>
        /// The web service calls.
        /// </summary>
        /// <returns>
        /// The raw response of the web service.
        /// </returns>
        /// <param name='MethodName'>
        /// Service method name.
        /// </param>
        /// <param name='requestObject'>
        /// Request object.
        /// </param>
        public static async Task<String> WebServiceCalls(String MethodName, Object requestObject)
        {
            try
            {
                BaseRequest request = new BaseRequest();
                request.InputData = DataSerializer.Serialize(requestObject);
                var stringData = DataSerializer.Serialize(request);
                // The reply is returned raw, without backslash removal or unquoting, and any
                // failure becomes an empty string rather than null.
                return await ServiceManager.WebServicePostRequest(MethodName, stringData, false, "");
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        #region FilterClass

        /// <summary>
        /// One FilterClass shared by every caller. Its lists are changed in place, so an edit made
        /// by one caller is seen by all others; since the field is not readonly, assigning a new
        /// FilterClass resets it for everyone.
        /// </summary>
        public static FilterClass GlobalFilter = new FilterClass();
        #endregion
    }
    /// <summary>
    /// Readonly strings naming server operations. UploadImage ends in the query key filename=, so a
    /// file name is appended to it, and DownloadPDF names a .ashx handler rather than an operation.
    /// </summary>
    public static class AppMethods
    {
        public static readonly String AppLogin = "AppLogin";
        public static readonly String DatabaseUpdate = "GetDatabaseUpdate";
        public static readonly String DatabaseUpdateApp = "GetDatabaseUpdateApp";
        public static readonly String AllProductGPList = "GetAllProductGPList";
        public static readonly String ProductDisplayCategory = "GetProductDisplayCategoryMapping";
        public static readonly String SaveOrder = "SaveLiveOrder";
        public static readonly String BookCartFSID = "GetBookCartFSID";
        public static readonly String UserCardDetails = "GetUserCartDetails";
        public static readonly String OrderList = "GetOrderList";
        public static readonly String PCOrderList = "GetPCOrderList";
        public static readonly String DraftList = "GetDraftList";
        public static readonly String DraftToCart = "MoveDraftToCart";
        public static readonly String MultipleDraftToCart = "MoveMultipleDraftToCart";
        public static readonly String FirstTimeDownloadStatics = "GetFirsttimeDownloadStatics";
        public static readonly String AllProductGPListV2 = "GetAllProductGPListV2";
        public static readonly String DownloadProcessComplete = "DownloadProcessComplete";
        public static readonly String AppLoginUserLog = "AppLoginUserLog";
        public static readonly String CustomerProfileData = "GetCustomerProfileData";
        public static readonly String UpdateCustomerProfile = "UpdateCustomerProfile";
        public static readonly String AboutUsDataWeb = "GetAboutUsDataWebHtml";
        public static readonly String ContactUsDataWeb = "GetContactUsDataWebHtml";
        public static readonly String ContactUsDataWebAddress = "GetContactUsDataWebAddressHtml";
        public static readonly String AppChangePassword = "AppChangePassword";
        public static readonly String SendFeedback = "SendFeedback";
        public static readonly String UploadImage = "FileUpload.ashx?filename=";
        public static readonly String DownloadPDF = "R.ashx";
        public static readonly String SaveParchuranOrder = "SaveParchuranOrder";
        public static readonly String UpdateParchuranOrder = "UpdateParchuranOrder";
        public static readonly String GetPOrderList = "GetPOrderList";
        public static readonly String DeleteParchuranOrder = "DeleteParchuranOrder";
        public static readonly String POrderDeletedItemsApp = "GetPOrderDeletedItemsApp";
        public static readonly String SaveOrUpdateCustomerOrderPartyForm = "SaveOrUpdateCustomerOrderPartyForm";
        public static readonly String GetWebNews = "GetWebNewsDataWebHtml";
        public static readonly String SyncAppData = "SyncAppData";
        public static readonly String SyncAppDataAdminComplete = "SyncAppDataAdminComplete";
        public static readonly String AppForgotPassword = "AppForgotPassword";
        public static readonly String AppForgotPasswordRecover = "AppForgotPasswordRecover";
        public static readonly String SendAppProductDesignData = "SendAppProductDesignData";
    }
    /// <summary>
    /// Readonly table-name strings, kept in one place so every user shares the same spelling.
    /// </summary>
    public static class TableNames
    {
        public static readonly String TABLE_BrandCollectionType = "BrandCollectionType";
        public static readonly String TABLE_OrnamentCategorySubType = "OrnamentCategorySubType";
        public static readonly String TABLE_OrnamentCollectionType = "OrnamentCollectionType";
        public static readonly String TABLE_OrnamentCategoryType = "OrnamentCategoryType";
        public static readonly String TABLE_MasterData = "MasterData";
        public static readonly String TABLE_MasterDataType = "MasterDataType";
        public static readonly String TABLE_ProductFS = "ProductFS";
        public static readonly String TABLE_Product = "Product";
        public static readonly String TABLE_CartDetails = "CartDetails";
        public static readonly String TABLE_CustomerPartyForm = "CustomerPartyForm";
        public static readonly String TABLE_LiveOrderMaster = "LiveOrderMaster";
        public static readonly String TABLE_LivePOrderMaster = "LivePOrderMaster";
        public static readonly String TABLE_ProductFavourite = "ProductFavourite";
        public static readonly String TABLE_POrder = "POrder";
    }
}
