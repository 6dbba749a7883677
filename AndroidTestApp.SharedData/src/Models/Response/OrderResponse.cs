/*
 * Response whose Result holds a single OrderRequest.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class OrderResponse : BaseResponse
    {
        [DataMember]
        public OrderRequest Result { get; set; }
    }
}
