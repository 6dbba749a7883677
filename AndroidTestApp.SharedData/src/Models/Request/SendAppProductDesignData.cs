/*
 * Request carrying ProductDesignNos, which has no initializer and is null until set.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class SendAppProductDesignData : CommanRequest
    {
        [DataMember]
        public string ProductDesignNos { get; set; }
    }
}
