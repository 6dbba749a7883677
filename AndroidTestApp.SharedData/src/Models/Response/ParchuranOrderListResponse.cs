using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class ParchuranOrderListResponse : BaseResponse
    {
        [DataMember]
        public ParchuranOrderListResult Result { get; set; }
    }

    /// <summary>
    /// The special orders in the same list shape as PCOrderList; each row reuses the
    /// ParchuranOrderRequest contract.
    /// </summary>
    [DataContract]
    public class ParchuranOrderListResult
    {
        [DataMember]
        public List<ParchuranOrderRequest> aaData { get; set; }
    }
}
