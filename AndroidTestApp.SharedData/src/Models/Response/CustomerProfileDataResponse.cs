using System.Runtime.Serialization;
using AndroidTestApp.SharedData.Models.Request;

namespace AndroidTestApp.SharedData.Models.Response
{
    /// <summary>
    /// Reply of GetCustomerProfileData: the customer's stored profile, in the form that
    /// UpdateCustomerProfile takes back.
    /// </summary>
    [DataContract]
    public class CustomerProfileDataResponse : BaseResponse
    {
        [DataMember]
        public UpdateUserProfileRequest Result { get; set; }
    }
}
