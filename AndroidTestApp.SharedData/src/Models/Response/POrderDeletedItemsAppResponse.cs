using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class POrderDeletedItemsAppResponse : BaseResponse
    {
        /// <summary>
        /// Null when the reply carries no list.
        /// </summary>
        [DataMember]
        public List<POrderDeletedItemsApp> Result { get; set; }
    }

    /// <summary>
    /// One special order the server deleted, announced to the user as a notification.
    /// </summary>
    [DataContract]
    public class POrderDeletedItemsApp
    {
        /// <summary>
        /// The deleted order's GUID; the app remembers it so each deletion is announced once.
        /// </summary>
        [DataMember]
        public string DeletedID { get; set; } = string.Empty;

        [DataMember]
        public string DesignNo { get; set; } = string.Empty;

        [DataMember]
        public DateTime OrderDate { get; set; }
    }
}
