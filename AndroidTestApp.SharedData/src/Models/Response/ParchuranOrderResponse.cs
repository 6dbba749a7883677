/*
 * Response whose Result holds a single ParchuranOrderRequest.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class ParchuranOrderResponse : BaseResponse
    {
        [DataMember]
        public ParchuranOrderRequest Result { get; set; }
    }
}
