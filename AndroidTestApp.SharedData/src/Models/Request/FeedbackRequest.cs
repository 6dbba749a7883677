/*
 * Feedback request with six contact and comment strings. Each is empty rather than null on a new
 * instance, and the session fields come from the inherited constructor.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class FeedbackRequest : CommanRequest
    {
        [DataMember]
        public string Name { get; set; } = string.Empty;

        [DataMember]
        public string CompanyName { get; set; } = string.Empty;

        [DataMember]
        public string City { get; set; } = string.Empty;

        [DataMember]
        public string ContactNo { get; set; } = string.Empty;

        [DataMember]
        public string Comment { get; set; } = string.Empty;

        [DataMember]
        public string Email { get; set; } = string.Empty;
    }
}
