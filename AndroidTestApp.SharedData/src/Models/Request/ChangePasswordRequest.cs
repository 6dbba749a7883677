/*
 * Password change request carrying the old and new passwords, each empty until set.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class ChangePasswordRequest : CommanRequest
    {
        [DataMember]
        public string OldPassword { get; set; } = string.Empty;

        [DataMember]
        public string NewPassword { get; set; } = string.Empty;
    }
}
