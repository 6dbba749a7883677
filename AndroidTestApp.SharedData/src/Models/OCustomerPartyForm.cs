/*
 * Holds one customer's party form as a flat record, stored as a row of the SQLite table
 * "OCustomerPartyForm" through sqlite-net attributes and exposed to DataContract serialization.
 * Every property is marked DataMember, so all of them serialize. Every string property starts as
 * the empty string rather than null, so a freshly constructed instance never yields null text.
 * Rows are keyed by CustomerPartyFormGUID, not by CustomerID.
 */
using SQLite;
using System;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models
{
    /// <summary>
    /// Under DataContract only members marked DataMember are serialized, so a new property must get
    /// that attribute too or it will be silently left out of the payload while still being stored
    /// as a column.
    /// </summary>
    [DataContract]
    [Table("OCustomerPartyForm")]
    public class OCustomerPartyForm
    {
        /// <summary>
        /// CustomerID is an ordinary column, not the key; nothing in this class indexes it or makes
        /// it unique, so several forms may carry the same value.
        /// </summary>
        [DataMember]
        public int CustomerID { get; set; }

        [DataMember]
        public string CustomerCode { get; set; } = string.Empty;

        [DataMember]
        public string CustomerName { get; set; } = string.Empty;

        [DataMember]
        public string JewellersName { get; set; } = string.Empty;

        [DataMember]
        public string PartyCode { get; set; } = string.Empty;

        [DataMember]
        public string PartyName { get; set; } = string.Empty;

        [DataMember]
        public string PartyTouch { get; set; } = string.Empty;

        [DataMember]
        public string PartyStamp { get; set; } = string.Empty;

        [DataMember]
        public string DallavelTouch { get; set; } = string.Empty;

        [DataMember]
        public string DallavelStamp { get; set; } = string.Empty;

        [DataMember]
        public string OPStampImageUrl { get; set; } = string.Empty;

        [DataMember]
        public string DallavelStampImageUrl { get; set; } = string.Empty;

        [DataMember]
        public string PartyEmail { get; set; } = string.Empty;

        [DataMember]
        public string PartyPhone { get; set; } = string.Empty;

        [DataMember]
        public string GRLength1 { get; set; } = string.Empty;

        [DataMember]
        public string GRLength2 { get; set; } = string.Empty;

        [DataMember]
        public string LRLength1 { get; set; } = string.Empty;

        [DataMember]
        public string LRLength2 { get; set; } = string.Empty;

        [DataMember]
        public string BLLength { get; set; } = string.Empty;

        [DataMember]
        public string GBlLength { get; set; } = string.Empty;

        [DataMember]
        public string LatakanDetail { get; set; } = string.Empty;

        [DataMember]
        public string LoopDetail { get; set; } = string.Empty;

        [DataMember]
        public string PatchBhungaliDetail { get; set; } = string.Empty;

        [DataMember]
        public string Kundan { get; set; } = string.Empty;

        [DataMember]
        public string IsHm { get; set; } = string.Empty;

        [DataMember]
        public string AdDetail { get; set; } = string.Empty;

        [DataMember]
        public string AdNana { get; set; } = string.Empty;

        [DataMember]
        public string AdMotaColor { get; set; } = string.Empty;

        [DataMember]
        public string RohdiumType { get; set; } = string.Empty;

        [DataMember]
        public string MinaDetail { get; set; } = string.Empty;

        [DataMember]
        public string ImpNote { get; set; } = string.Empty;

        [DataMember]
        public string Note1 { get; set; } = string.Empty;

        [DataMember]
        public string PartyTouchMaster { get; set; } = string.Empty;

        [DataMember]
        public string PartyStampMaster { get; set; } = string.Empty;

        [DataMember]
        public string DallavelTouchMaster { get; set; } = string.Empty;

        [DataMember]
        public string DallavelStampMaster { get; set; } = string.Empty;

        /// <summary>
        /// IsActive starts false on a new instance, so a row inserted without setting it is stored
        /// as inactive.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }

        /// <summary>
        /// CreatedDate is not nullable; left unset it holds default(DateTime), that is
        /// DateTime.MinValue, rather than null.
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public int CreatedBy { get; set; }

        [DataMember]
        public int UpdatedBy { get; set; }

        [DataMember]
        public string PartyAddress { get; set; } = string.Empty;

        [DataMember]
        public string City { get; set; } = string.Empty;

        [DataMember]
        public string State { get; set; } = string.Empty;

        [DataMember]
        public string AttachedFile { get; set; } = string.Empty;

        [DataMember]
        public string AttachedFile2 { get; set; } = string.Empty;

        [DataMember]
        public string ReferenceBy { get; set; } = string.Empty;

        /// <summary>
        /// The table key is this string, and it starts empty; each instance needs its own distinct
        /// value before it is inserted, because two rows with the same key conflict.
        /// </summary>
        [PrimaryKey]
        [DataMember]
        public string CustomerPartyFormGUID { get; set; } = string.Empty;

        /// <summary>
        /// Override starts false here, while the matching OrderDetail.Override starts true, so
        /// copying a form into an order detail must set it explicitly to carry the value across.
        /// </summary>
        [DataMember]
        public bool Override { get; set; }

        /// <summary>
        /// Extra1 to Extra5 are untyped spare columns, two integers and three strings; this class
        /// gives them no meaning.
        /// </summary>
        [DataMember]
        public int Extra1 { get; set; }

        [DataMember]
        public int Extra2 { get; set; }

        [DataMember]
        public string Extra3 { get; set; } = string.Empty;

        [DataMember]
        public string Extra4 { get; set; } = string.Empty;

        [DataMember]
        public string Extra5 { get; set; } = string.Empty;
    }
}
