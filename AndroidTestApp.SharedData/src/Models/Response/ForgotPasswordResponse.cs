/*
 * Response whose Result is an AppUser. The ForgotPassword type declared alongside holds OTP,
 * AppUserName and UserID, and its strings are null until set.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class ForgotPasswordResponse : BaseResponse
    {
        [DataMember]
        public AppUser Result { get; set; }
    }

    [DataContract]
    public class ForgotPassword
    {
        [DataMember]
        public string OTP { get; set; }

        [DataMember]
        public string AppUserName { get; set; }

        [DataMember]
        public int UserID { get; set; }
    }
}
