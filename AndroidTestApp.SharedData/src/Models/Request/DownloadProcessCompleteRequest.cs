/*
 * Request carrying one DownloadProductCount, which is 0 until set.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class DownloadProcessCompleteRequest : CommanRequest
    {
        [DataMember]
        public int DownloadProductCount { get; set; }
    }
}
