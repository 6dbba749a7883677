/*
 * Base for every request type here. Its constructor copies session and device fields from the
 * shared global request, so each derived request starts pre-filled and callers set only their own
 * fields.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class CommanRequest
    {
        /// <summary>
        /// Runs for every derived request. If the global request is null, the strings stay empty,
        /// UserID stays 0 and DeviceInfo stays null.
        /// </summary>
        public CommanRequest()
        {
            if (GlobalVariable.commanRequest != null)
            {
                this.UserID = GlobalVariable.commanRequest.UserID;
                this.AppToken = GlobalVariable.commanRequest.AppToken;
                this.AppUsername = GlobalVariable.commanRequest.AppUsername;
                this.ClientDeviceUniqueID = GlobalVariable.commanRequest.ClientDeviceUniqueID;
                this.DeviceInfo = GlobalVariable.commanRequest.DeviceInfo;
                this.FCMKey = GlobalVariable.commanRequest.FCMKey;
                this.LastLocation = GlobalVariable.commanRequest.LastLocation;
                // Forced to "1" whenever the global request exists, whatever PlatformType the
                // global holds.
                this.PlatformType = "1";
                this.SessionID = GlobalVariable.commanRequest.SessionID;
                this.Version = GlobalVariable.commanRequest.Version;
            }
        }

        [DataMember]
        public int UserID { get; set; }

        [DataMember]
        public string FCMKey { get; set; } = string.Empty;

        [DataMember]
        public string PlatformType { get; set; } = string.Empty;

        [DataMember]
        public string AppToken { get; set; } = string.Empty;

        [DataMember]
        public string AppUsername { get; set; } = string.Empty; 

        [DataMember]
        public string ClientDeviceUniqueID { get; set; } = string.Empty;

        /// <summary>
        /// A public field rather than a property. The constructor's copy shares the global's
        /// DeviceInfo object, so a change made through one is seen through the other.
        /// </summary>
        [DataMember]
        public DeviceInfo DeviceInfo;

        [DataMember]
        public string LastLocation { get; set; } = string.Empty;

        [DataMember]
        public string Version { get; set; } = string.Empty;

        [DataMember]
        public string SessionID { get; set; } = string.Empty;        
    }

    public class DeviceInfo
    {
        [DataMember]
        public string IMEI1 { get; set; } = string.Empty;

        [DataMember]
        public string IMEI2 { get; set; } = string.Empty;
    }
}
