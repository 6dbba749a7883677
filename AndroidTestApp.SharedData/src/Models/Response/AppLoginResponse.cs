using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class AppLoginResponse : BaseResponse
    {
        /// <summary>
        /// The logged-in user. The member is lower-case, unlike most replies, and the app saves it
        /// as the local AppUser row.
        /// </summary>
        [DataMember]
        public AppUser result { get; set; }
    }
}
