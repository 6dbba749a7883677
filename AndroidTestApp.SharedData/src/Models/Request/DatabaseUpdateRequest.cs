/*
 * Request carrying a nullable sync date that defaults to local time at construction.
 */
using System;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class DatabaseUpdateRequest : CommanRequest
    {
        [DataMember]
        public DateTime? SyncDate { get; set; } = DateTime.Now;
    }
}
