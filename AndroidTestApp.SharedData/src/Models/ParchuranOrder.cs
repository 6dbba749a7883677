using System;
using SQLite;

namespace AndroidTestApp.SharedData.Models
{
    /// <summary>
    /// A special single-piece order kept on the device. UniqueGUID is the key; it is sent as
    /// ParchuranOrderRequest, whose SubPartyCode is kept here as Extra3.
    /// </summary>
    [Table("ParchuranOrder")]
    public class ParchuranOrder
    {
        [PrimaryKey]
        public string UniqueGUID { get; set; } = string.Empty;
        public int ProductID { get; set; }
        public int ProductType { get; set; }
        public int SrNo { get; set; }
        public string CustomerCode { get; set; } = string.Empty;
        public string Kt { get; set; } = string.Empty;
        public string Filling { get; set; } = string.Empty;
        public string Setting { get; set; } = string.Empty;
        public string Other { get; set; } = string.Empty;
        public string Filename { get; set; } = string.Empty;
        public string Comment { get; set; } = string.Empty;
        public int Qty { get; set; }
        public int Qty2 { get; set; }
        public int Qty3 { get; set; }
        public bool Q1Changed { get; set; }
        public double Weight { get; set; }
        public double Weight2 { get; set; }
        public double Weight3 { get; set; }
        /// <summary>
        /// 0 while pending.
        /// </summary>
        public int OrderStatusId { get; set; }
        public DateTime OrderDate { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Set by UpdateIsDeletedOnlineParchuranOrder; such rows are left out of the list and
        /// survive DeleteOnlineParchuranOrder.
        /// </summary>
        public bool IsDeleted { get; set; }
        public bool IsApproved { get; set; }
        public int ApprovedBy { get; set; }
        public DateTime? ApprovedDate { get; set; }
        public string Extra3 { get; set; } = string.Empty;
    }

    /// <summary>
    /// A line of a special (PC) order, copied from the server's PCList. OrderGuid is the line's
    /// own GUID (PCList.UniqueGUID) and the key; LivePOrderGuid is its order's GUID.
    /// </summary>
    [Table("PCOrderItem")]
    public class PCOrderItem
    {
        [PrimaryKey]
        public string OrderGuid { get; set; } = string.Empty;
        public string LivePOrderGuid { get; set; } = string.Empty;
        public int SrNo { get; set; }
        public int ProductType { get; set; }
        public int FSID { get; set; }
        public int Qty { get; set; }
        public int Qty2 { get; set; }
        public int Qty3 { get; set; }
        /// <summary>
        /// Text, as PCList carries them.
        /// </summary>
        public string Weight1 { get; set; } = string.Empty;
        public string Weight2 { get; set; } = string.Empty;
        public string Weight3 { get; set; } = string.Empty;
        public string Comment { get; set; } = string.Empty;
        public string CustomerCode { get; set; } = string.Empty;
        public int AppUserID { get; set; }
        public string PImage { get; set; } = string.Empty;
        public string Kt { get; set; } = string.Empty;
        public string Filling { get; set; } = string.Empty;
        public string Setting { get; set; } = string.Empty;
        public string Other { get; set; } = string.Empty;
        public bool IsActive { get; set; }
        public bool IsApproved { get; set; }
        public int ApprovedBy { get; set; }
        public DateTime? ApprovedDate { get; set; }
    }

    /// <summary>
    /// The date a special order line was received. As in PCOrderItem, OrderGuid is the line's GUID
    /// and the key, and LivePOrderGuid its order's. ReceivedDate is text such as "5-11-2024"
    /// (day-month-year).
    /// </summary>
    [Table("ReceivedParchuran")]
    public class ReceivedParchuran
    {
        [PrimaryKey]
        public string OrderGuid { get; set; } = string.Empty;
        public string LivePOrderGuid { get; set; } = string.Empty;
        public string ReceivedDate { get; set; } = string.Empty;
    }
}
