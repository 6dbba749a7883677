/*
 * Paged product list request. PageNumber and PageSize are both 0 until set, and the sync date
 * defaults to the current local time.
 */
using System;
using System.Runtime.Serialization;


namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class AllProductGPListV2Request : CommanRequest
    {
        [DataMember]
        public DateTime? SyncDate { get; set; } = DateTime.Now;

        [DataMember]
        public int PageNumber { get; set; }

        [DataMember]
        public int PageSize { get; set; }
    }
}
