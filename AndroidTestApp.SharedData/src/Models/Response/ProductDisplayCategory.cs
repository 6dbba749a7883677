/*
 * Record stored as a row in the SQLite ProductDisplayCategory table, linking a ProductID to a
 * display category type ID and value.
 */
using System;
using System.Runtime.Serialization;
using SQLite;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    [Table("ProductDisplayCategory")]
    public class ProductDisplayCategory
    {
        [DataMember]
        public int ProductID { get; set; }

        [DataMember]
        public int DisplayCategoryTypeID { get; set; }

        [DataMember]
        public int DisplayCategoryValue { get; set; }

        /// <summary>
        /// Primary key without AutoIncrement, so the ID must be supplied from the received data,
        /// and two rows with the same ID cannot coexist.
        /// </summary>
        [DataMember, PrimaryKey]
        public int ID { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public DateTime? CreatedDate { get; set; }

        [DataMember]
        public int CreatedBy { get; set; }

        [DataMember]
        public int UpdatedBy { get; set; }
    }
}
