/*
 * SQLite table row for notifications keyed by the string ParchuranID, so each ID occupies at most
 * one row; the other fields are plain columns.
 */
using System;
using System.Runtime.Serialization;
using SQLite;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    [Table("ParchuranNotification")]
    public class ParchuranNotification
    {
        [PrimaryKey]
        public string ParchuranID { get; set; }
        public string DesignNo { get; set; }
        public string Message { get; set; }
        public DateTime InsertedDateTime { get; set; }
    }

}
