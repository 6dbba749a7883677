using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models
{
    [DataContract]
    public class ForgotPasswordRequest : Models.Request.CommanRequest
    {
        /// <summary>
        /// The e-mail address the reset code is sent to.
        /// </summary>
        [DataMember]
        public string Email { get; set; } = string.Empty;
    }
}
