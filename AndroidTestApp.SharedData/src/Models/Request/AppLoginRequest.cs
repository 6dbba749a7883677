/*
 * Login request whose password defaults to empty; IsMobileDevice is false until set.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class AppLoginRequest : CommanRequest
    {
        [DataMember]
        public string Password { get; set; } = string.Empty;

        [DataMember]
        public bool IsMobileDevice { get; set; }
    }
}
