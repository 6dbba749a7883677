using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    /// <summary>
    /// Usage figures the background receiver reports for this device.
    /// </summary>
    [DataContract]
    public class AppLoginUserLogRequest : CommanRequest
    {
        [DataMember]
        public int ImageCount { get; set; }

        [DataMember]
        public int ProductCount { get; set; }

        [DataMember]
        public bool IsMobileDevice { get; set; }
    }
}
