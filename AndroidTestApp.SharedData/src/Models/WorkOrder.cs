/*
 * Declares the sqlite-net table models for image download tracking, favourite and recent products,
 * exhibition orders and web orders; some are also DataContract types for serialization. Orders are
 * tied to their detail, item and image rows only by a shared OrderGuid string, with no foreign-key
 * constraint, while those child tables use auto-increment integer keys. ExhibitionOrder carries
 * its items, detail and image list as Ignore'd members, so they travel with the serialized object
 * but must be written to their own tables separately. Order, OrderItem, OrderImages, OrderDetail
 * and PCOrder are plain table models without DataContract.
 */
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models
{

    /// <summary>
    /// One row per ImageActualName, since that string is the key; IsDownloaded starts false, so a
    /// newly listed image counts as not yet downloaded until the flag is set and saved.
    /// </summary>
    [Table("ImageList")]
    public class ImageList
    {
        public bool IsDownloaded { get; set; }

        [PrimaryKey]
        public string ImageActualName { get; set; } = string.Empty;

        public string ImageName { get; set; } = string.Empty;
    }

    /// <summary>
    /// Single-column table keyed by ImageName, so a name can appear at most once; inserting the
    /// same name a second time conflicts with the key.
    /// </summary>
    [Table("FailedImages")]
    public class FailedImages
    {
        [PrimaryKey]
        public string ImageName { get; set; } = string.Empty;
    }

    /// <summary>
    /// Keyed by ProductID alone, so there is at most one favourite row per product even if
    /// ProductType differs; ID is an ordinary column, not the key.
    /// </summary>
    [DataContract]
    [Table("FavouriteData")]
    public class FavouriteData
    {
        [DataMember]
        [PrimaryKey]
        public int ProductID { get; set; }

        [DataMember]
        public int ProductType { get; set; }

        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        /// <summary>
        /// CreatedDate is nullable here, unlike OCustomerPartyForm.CreatedDate, so an unset value
        /// is stored as NULL.
        /// </summary>
        [DataMember]
        public DateTime? CreatedDate { get; set; }

        [DataMember]
        public int CreatedBy { get; set; }

        [DataMember]
        public int UpdatedBy { get; set; }
    }

    /// <summary>
    /// Same shape and keying as FavouriteData but a separate table, so one product can be both a
    /// favourite and a recent item without conflict.
    /// </summary>
    [DataContract]
    [Table("RecentData")]
    public class RecentData
    {
        [DataMember]
        [PrimaryKey]
        public int ProductID { get; set; }

        [DataMember]
        public int ProductType { get; set; }

        [DataMember]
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

    /// <summary>
    /// No property carries PrimaryKey, so the table has no declared key; sqlite-net's object-based
    /// Update and Delete need a key, which leaves inserting and querying as the usable operations.
    /// </summary>
    [DataContract]
    [Table("ParchuranOrderPartyName")]
    public class ParchuranOrderPartyName
    {
        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public string PartyName { get; set; } = string.Empty;
    }

    /// <summary>
    /// The base class members also become columns and data members as declared there; only
    /// OrderGuid is the key of this table.
    /// </summary>
    [DataContract]
    [Table("ExhibitionOrder")]
    public class ExhibitionOrder  : Models.Request.CommanRequest
    {
        [DataMember]
        [PrimaryKey]
        public string OrderGuid { get; set; } = string.Empty;

        [DataMember]
        public string OrderNo { get; set; } = string.Empty;

        [DataMember]
        public bool IsDraft { get; set; }

        [DataMember]
        public int OrderStatusId { get; set; }

        [DataMember]
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// Ignore keeps list2 out of the ExhibitionOrder table, yet DataMember still serializes it,
        /// so items saved to the OExhItem table have to be linked back through their OrderGuid.
        /// </summary>
        [Ignore]
        [DataMember]
        public List<OExhItem> list2 { get; set; }

        /// <summary>
        /// Like list2, the detail is serialized but not stored in this row; it belongs to the
        /// ExOrderDetail table and is matched by OrderGuid.
        /// </summary>
        [DataMember]
        [Ignore]
        public ExOrderDetail orderDetail { get; set; }

        /// <summary>
        /// Image strings serialize with the order but are not a column; stored images live in
        /// OExhImages rows keyed per order by OrderGuid.
        /// </summary>
        [DataMember]
        [Ignore]
        public List<string> imageDetail { get; set; }
        
        /// <summary>
        /// The constructor fills the three Ignore'd members so a new order never starts with null
        /// lists or detail. DataContract deserialization does not run constructors, so after
        /// deserializing, any member absent from the payload can still be null. Building the
        /// ExOrderDetail here also stamps its three dates with the current local time.
        /// </summary>
        public ExhibitionOrder()
        {
            list2 = new List<OExhItem>();
            orderDetail = new ExOrderDetail();
            imageDetail = new List<string>();
        }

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

    /// <summary>
    /// Its key auto-increments, so OrderDetailID is assigned by SQLite on insert; OrderGuid is what
    /// ties the row to its ExhibitionOrder.
    /// </summary>
    [Table("ExOrderDetail")]
    [DataContract]
    public class ExOrderDetail
    {
        [PrimaryKey, AutoIncrement]
        [DataMember]
        public int OrderDetailID { get; set; }

        [DataMember]
        public string OrderGuid { get; set; } = string.Empty;

        /// <summary>
        /// These dates default to DateTime.Now, local time, taken when the object is created,
        /// whereas the same fields in OrderDetail start null.
        /// </summary>
        [DataMember]
        public DateTime? OrderDate { get; set; } = DateTime.Now;

        [DataMember]
        public DateTime? CashDate { get; set; } = DateTime.Now;

        [DataMember]
        public DateTime? DeliveryDate { get; set; } = DateTime.Now;

        [DataMember]
        public string PartyCode { get; set; } = string.Empty;

        [DataMember]
        public string PartyName { get; set; } = string.Empty;

        [DataMember]
        public string JewellersName { get; set; } = string.Empty;

        [DataMember]
        public string Note1 { get; set; } = string.Empty;

        [DataMember]
        public string PartyAddress { get; set; } = string.Empty;

        [DataMember]
        public string State { get; set; } = string.Empty;

        [DataMember]
        public string City { get; set; } = string.Empty;

        [DataMember]
        public string AttachedFile { get; set; } = string.Empty;

        [DataMember]
        public string AttachedFile2 { get; set; } = string.Empty;

        [DataMember]
        public string ReferenceBy { get; set; } = string.Empty;

        [DataMember]
        public string LR1 { get; set; } = string.Empty;

        [DataMember]
        public string LR2 { get; set; } = string.Empty;

        [DataMember]
        public string GR1 { get; set; } = string.Empty;

        [DataMember]
        public string GR2 { get; set; } = string.Empty;

        [DataMember]
        public string BL { get; set; } = string.Empty;

        [DataMember]
        public string GBL { get; set; } = string.Empty;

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
        public string PartyTouchMaster { get; set; } = string.Empty;

        [DataMember]
        public string PartyStampMaster { get; set; } = string.Empty;

        [DataMember]
        public string DallavelTouchMaster { get; set; } = string.Empty;

        [DataMember]
        public string DallavelStampMaster { get; set; } = string.Empty;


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

    /// <summary>
    /// ID is assigned by SQLite on insert; one exhibition order can have many item rows, all
    /// sharing its OrderGuid.
    /// </summary>
    [Table("OExhItem")]
    [DataContract]
    public class OExhItem
    {
        [DataMember]
        [AutoIncrement, PrimaryKey]
        public int ID { get; set; } 

        [DataMember]
        public int ProductType { get; set; }

        [DataMember]
        public bool IsValid { get; set; }

        [DataMember]
        public int FSID { get; set; }

        [DataMember]
        public string OrderGuid { get; set; } = string.Empty;

        [DataMember]
        public string Message { get; set; } = string.Empty;

        /// <summary>
        /// Qty starts at 1 while Qty2 and Qty3 start at 0, so an item added without setting
        /// quantities counts as a single piece.
        /// </summary>
        [DataMember]
        public int Qty { get; set; } = 1;

        [DataMember]
        public int Qty2 { get; set; }

        [DataMember]
        public int Qty3 { get; set; }

        [DataMember]
        public double Weight { get; set; }

        /// <summary>
        /// Weight is always a number (0 by default), while Weight2 and Weight3 may be null and are
        /// stored as NULL when unset.
        /// </summary>
        [DataMember]
        public double? Weight2 { get; set; }

        [DataMember]
        public double? Weight3 { get; set; }

        [DataMember]
        public string OC { get; set; } = string.Empty;

        [DataMember]
        public string StyleNo { get; set; } = string.Empty;

        [DataMember]
        public string DesignNo { get; set; } = string.Empty;

        [DataMember]
        public string Comment { get; set; } = string.Empty;

        [DataMember]
        public string Extra3 { get; set; } = string.Empty;

        [DataMember]
        public int Extra1 { get; set; }

        [DataMember]
        public int Extra2 { get; set; }

        [DataMember]
        public string Extra4 { get; set; } = string.Empty;

        [DataMember]
        public string Extra5 { get; set; } = string.Empty;
    }

    /// <summary>
    /// One row per image URL, with an auto-increment ID; all images of an exhibition order share
    /// its OrderGuid.
    /// </summary>
    [Table("OExhImages")]
    [DataContract]
    public class OExhImages
    {
        [PrimaryKey, AutoIncrement]
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string OrderGuid { get; set; } = string.Empty;

        [DataMember]
        public string ImageUrl { get; set; } = string.Empty;
    }

    /// <summary>
    /// Keyed by ImageName, so each name maps to exactly one stored URL and local path.
    /// </summary>
    [Table("ImageFile")]
    [DataContract]
    public class ImageFile
    {
        [PrimaryKey]
        [DataMember]
        public string ImageName { get; set; } = string.Empty;

        [DataMember]
        public string ImageURL { get; set; } = string.Empty;

        [DataMember]
        public string LocalPath { get; set; } = string.Empty;
    }

    //---------------------------Web Order ----------------------------------//

    #region Web Order

    [Table("Order")]
    public class Order
    {
        /// <summary>
        /// OrderGuid is the key and the value that OrderItem, OrderImages and OrderDetail rows copy
        /// to refer back to this order.
        /// </summary>
        [PrimaryKey]
        public string OrderGuid { get; set; } = string.Empty;
        public string OrderNo { get; set; } = string.Empty;
        public string WorkOrderNo { get; set; } = string.Empty;
        public int UserID { get; set; }
        public string Comment { get; set; } = string.Empty;
        public int CustomerID { get; set; }
        /// <summary>
        /// IsDeleted is an integer, not a bool, and a new instance starts at -1; code reading it
        /// must compare integers, and PCOrder uses the same default.
        /// </summary>
        public int IsDeleted { get; set; } = -1;
        public bool IsDraft { get; set; }
        public int OrderStatusId { get; set; }
        public bool IsExhibition { get; set; }
        public DateTime? OrderDate { get; set; }
        public int Extra1 { get; set; }
        public int Extra2 { get; set; }
        public string Extra3 { get; set; } = string.Empty;
        public string Extra4 { get; set; } = string.Empty;
        public string Extra5 { get; set; } = string.Empty;
    }

    /// <summary>
    /// OrderItemID is assigned by SQLite on insert; SrNo is a plain integer that nothing here fills
    /// in, so any ordering number must be set by the caller.
    /// </summary>
    [Table("OrderItem")]
    public class OrderItem
    {
        [PrimaryKey, AutoIncrement]
        public int OrderItemID { get; set; }

        public string OrderGuid { get; set; } = string.Empty;
        /// <summary>
        /// Qty1 starts at 0 here, unlike OExhItem.Qty, which starts at 1.
        /// </summary>
        public int Qty1 { get; set; }
        public int Qty2 { get; set; }
        public int Qty3 { get; set; }
        public double Weight { get; set; }
        public double? Weight2 { get; set; }
        public double? Weight3 { get; set; }
        public int SrNo { get; set; }
        public int FSID { get; set; }
        public int ProductType { get; set; }
        public string Comment { get; set; } = string.Empty;
        public int Extra1 { get; set; }
        public int Extra2 { get; set; }
        public string Extra3 { get; set; } = string.Empty;
        public string Extra4 { get; set; } = string.Empty;
        public string Extra5 { get; set; } = string.Empty;
    }

    /// <summary>
    /// Auto-increment ID; each image URL of a web order is one row carrying that order's OrderGuid.
    /// </summary>
    [Table("OrderImages")]
    public class OrderImages
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string OrderGuid { get; set; } = string.Empty;
        public string ImageUrl { get; set; } = string.Empty;
    }
    #endregion

    //-------------------------Web Order -------------------------

    #region  Order Detail
    [Table("OrderDetail")]
    public class OrderDetail
    {
        /// <summary>
        /// Keyed by an auto-increment integer; OrderGuid links the row to its Order, and nothing
        /// here stops several detail rows from sharing one order.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int OrderDetailID { get; set; }
        public string OrderGuid { get; set; } = string.Empty;
        /// <summary>
        /// All three dates start null, unlike ExOrderDetail where they start at the construction
        /// time.
        /// </summary>
        public DateTime? OrderDate { get; set; }
        public DateTime? CashDate { get; set; }
        public DateTime? DeliveryDate { get; set; }

        public string PartyCode { get; set; } = string.Empty;
        public string PartyName { get; set; } = string.Empty;
        public string PartyTouch { get; set; } = string.Empty;
        public string PartyStamp { get; set; } = string.Empty;
        public string DallavelTouch { get; set; } = string.Empty;
        public string DallavelStamp { get; set; } = string.Empty;
        public string OPStampImageUrl { get; set; } = string.Empty;
        public string DallavelStampImageUrl { get; set; } = string.Empty;
        public string PartyEmail { get; set; } = string.Empty;
        public string PartyPhone { get; set; } = string.Empty;
        public string GRLength1 { get; set; } = string.Empty;
        public string GRLength2 { get; set; } = string.Empty;
        public string LRLength1 { get; set; } = string.Empty;
        public string LRLength2 { get; set; } = string.Empty;
        public string BLLength { get; set; } = string.Empty;
        public string GBlLength { get; set; } = string.Empty;
        public string LatakanDetail { get; set; } = string.Empty;
        public string LoopDetail { get; set; } = string.Empty;
        public string PatchBhungaliDetail { get; set; } = string.Empty;

        public string Kundan { get; set; } = string.Empty;
        public string IsHm { get; set; } = string.Empty;
        public string AdDetail { get; set; } = string.Empty;
        public string AdNana { get; set; } = string.Empty;
        public string AdMotaColor { get; set; } = string.Empty;
        public string RohdiumType { get; set; } = string.Empty;
        public string MinaDetail { get; set; } = string.Empty;
        public string ImpNote { get; set; } = string.Empty;

        public string Note1 { get; set; } = string.Empty;
        public string JewellersName { get; set; } = string.Empty;

        public string PartyAddress { get; set; } = string.Empty;
        public string City { get; set; } = string.Empty;
        public string State { get; set; } = string.Empty;
        public string AttachedFile { get; set; } = string.Empty;
        public string AttachedFile2 { get; set; } = string.Empty;
        public string ReferenceBy { get; set; } = string.Empty;

        /// <summary>
        /// Carries a string with the same name as the key of OCustomerPartyForm; nothing in this
        /// class checks that such a row exists.
        /// </summary>
        public string CustomerPartyFormGUID { get; set; } = string.Empty;
        /// <summary>
        /// Override starts true here but false in OCustomerPartyForm.
        /// </summary>
        public bool Override { get; set; } = true;


        public string PartyTouchMaster { get; set; } = string.Empty;
        public string PartyStampMaster { get; set; } = string.Empty;
        public string DallavelTouchMaster { get; set; } = string.Empty;
        public string DallavelStampMaster { get; set; } = string.Empty;

        public int Extra1 { get; set; }
        public int Extra2 { get; set; }
        public string Extra3 { get; set; } = string.Empty;
        public string Extra4 { get; set; } = string.Empty;
        public string Extra5 { get; set; } = string.Empty;
    }
    #endregion

    /// <summary>
    /// The region label names ExhibitionOrder, but PCOrder does not inherit from it or share a
    /// base, so a field added to one is not added to the other; OrderCategory and WorkOrderNo exist
    /// only here.
    /// </summary>
    [Table("PCOrder")]
    public class PCOrder
    {
        #region Common Properties For PCOrder, ExhibitionOrder

        [PrimaryKey]
        public string OrderGuid { get; set; } = string.Empty;
        public string OrderNo { get; set; } = string.Empty;
        public string OrderCategory { get; set; } = string.Empty;
        public string WorkOrderNo { get; set; } = string.Empty;
        public int IsDeleted { get; set; } = -1;
        public bool IsDraft { get; set; }
        public int OrderStatusId { get; set; }
        public DateTime? OrderDate { get; set; }
        public int Extra1 { get; set; }
        public int Extra2 { get; set; }
        public string Extra3 { get; set; } = string.Empty;

        public string Extra4 { get; set; } = string.Empty;
        public string Extra5 { get; set; } = string.Empty;
        #endregion

    }
}
