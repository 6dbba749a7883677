/*
 * News item stored in the SQLite WebNews table, holding HTML content and a flag marking web news.
 */
using System;
using System.Runtime.Serialization;
using SQLite;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    [Table("WebNews")]
    public class WebNews
    {
        /// <summary>
        /// Auto-incremented primary key assigned by SQLite; UniqueGUID is not a key, so duplicate
        /// GUIDs are not rejected.
        /// </summary>
        [PrimaryKey, AutoIncrement, DataMember]
        public int ID { get; set; }
        [DataMember]
        public string UniqueGUID { get; set; } = string.Empty;
        [DataMember]
        public DateTime InsertedTime { get; set; }
        [DataMember]
        public string NewsHtml { get; set; } = string.Empty;
        [DataMember]
        public bool IsWebNews { get; set; }
    }
}
