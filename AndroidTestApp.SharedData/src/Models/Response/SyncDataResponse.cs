using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class SyncDataResponse : BaseResponse
    {
        [DataMember]
        public SyncDataResult Result { get; set; }
    }

    /// <summary>
    /// Commands the administrator left for this device, carried out by the background sync. The
    /// two string members are comma-separated lists; an empty string means nothing to do.
    /// </summary>
    [DataContract]
    public class SyncDataResult
    {
        [DataMember]
        public bool IsAppDataReset { get; set; }

        [DataMember]
        public bool IsProductReset { get; set; }

        [DataMember]
        public bool IsStockOrderDataReset { get; set; }

        [DataMember]
        public bool SendProductData { get; set; }

        [DataMember]
        public bool CloseAppAuto { get; set; }

        /// <summary>
        /// Names of the app's log files to upload.
        /// </summary>
        [DataMember]
        public string SendAppLogFile { get; set; } = string.Empty;

        /// <summary>
        /// GUIDs of offline orders to delete on the device.
        /// </summary>
        [DataMember]
        public string DeletedOfflineOrder { get; set; } = string.Empty;
    }
}
