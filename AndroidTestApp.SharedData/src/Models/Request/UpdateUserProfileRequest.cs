/*
 * Profile update request. Contact strings default to empty, CityID and StateID to 0, and IsPr to
 * false, alongside the inherited session fields.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class UpdateUserProfileRequest : CommanRequest
    {
        [DataMember]
        public string CustomerName { get; set; } = string.Empty;

        [DataMember]
        public string EmailID1 { get; set; } = string.Empty;

        [DataMember]
        public string JewellersName { get; set; } = string.Empty;

        [DataMember]
        public string Address { get; set; } = string.Empty;

        /// <summary>
        /// Two mobile and two office number slots, each an independent string.
        /// </summary>
        [DataMember]
        public string MobileNo1 { get; set; } = string.Empty;

        [DataMember]
        public string MobileNo2 { get; set; } = string.Empty;

        /// <summary>
        /// Plain ints, so 0 is sent when they are not set.
        /// </summary>
        [DataMember]
        public int CityID { get; set; }

        [DataMember]
        public int StateID { get; set; }

        [DataMember]
        public string OfficeNo1 { get; set; } = string.Empty;

        [DataMember]
        public string OfficeNo2 { get; set; } = string.Empty;

        [DataMember]
        public string SelectedCategory { get; set; } = string.Empty;

        [DataMember]
        public bool IsPr { get; set; }
    }
}
