/*
 * Request carrying one UniqueGUID string, which is empty until set.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class DeleteParchuranOrderRequest : CommanRequest
    {
        [DataMember]
        public string UniqueGUID { get; set; } = string.Empty;
    }
}
