/*
 * Response whose Result holds a list of OrderRequest items, null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class OrderResponseList : BaseResponse
    {
        [DataMember]
        public List<OrderRequest> Result { get; set; }
    }
}
