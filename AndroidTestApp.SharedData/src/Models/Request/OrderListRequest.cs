/*
 * Request whose LastSyncDate is nullable and defaults to local time at construction.
 */
using System;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class OrderListRequest : CommanRequest
    {
        [DataMember]
        public DateTime? LastSyncDate { get; set; } = DateTime.Now;
    }
}
