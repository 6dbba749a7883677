/*
 * Request carrying OrderGuid as a string, not a Guid.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class MoveDraftToCartRequest : CommanRequest
    {
        [DataMember]
        public string OrderGuid { get; set; } = string.Empty;
    }
}
