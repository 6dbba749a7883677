using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class AllProductGPListV2Response : BaseResponse
    {
        [DataMember]
        public AllProductGPListV2Result Result { get; set; }
    }

    /// <summary>
    /// One page of products. The member is named OProductFSList but holds OProductGPList rows,
    /// which the app saves with SaveOProductGPList.
    /// </summary>
    [DataContract]
    public class AllProductGPListV2Result
    {
        [DataMember]
        public List<OProductGPList> OProductFSList { get; set; }
    }
}
