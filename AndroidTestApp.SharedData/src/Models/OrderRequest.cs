/*
 * Three data contracts make up one order message: OrderRequest carries the header fields and holds
 * a list of OrderItemRequest lines, a list of image file names and one OrderDetailRequest party
 * form, and each of the three classes has its own OrderGuid member. Only members marked DataMember
 * are serialized, and since none sets a Name, each goes out under its property name, so renaming a
 * property renames its key. Text members start as empty strings, so a request built without them
 * still sends "" instead of null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models
{
    /// <summary>
    /// An order sent with SaveLiveOrder. The server answers with the saved order in the same
    /// contract (OrderResponse.Result), so the reply fills UserID and the line OrderGuids too.
    /// </summary>
    [DataContract]
    public class OrderRequest : Models.Request.CommanRequest
    {
        [DataMember]
        public string OrderGuid { get; set; } = string.Empty;

        [DataMember]
        public string OrderNo { get; set; } = string.Empty;

        [DataMember]
        public int CustomerID { get; set; }

        [DataMember]
        public bool IsDraft { get; set; }

        [DataMember]
        public bool IsExhibition { get; set; }

        [DataMember]
        public int OrderStatusId { get; set; }

        /// <summary>
        /// An order-wide remark; each line has its own Comment in OrderItemRequest.
        /// </summary>
        [DataMember]
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// The order lines, the uploaded image file names and the party form. The three are null
        /// unless the caller assigns them.
        /// </summary>
        [DataMember]
        public List<OrderItemRequest> list { get; set; }

        /// <summary>
        /// Like list and orderDetail, this key is lower-case as declared, unlike the other members,
        /// so changing the casing of the property changes the name the server receives.
        /// </summary>
        [DataMember]
        public List<string> imageDetail { get; set; }

        [DataMember]
        public OrderDetailRequest orderDetail { get; set; }
    }

    /// <summary>
    /// One order line. Qty is the first quantity, kept locally as Qty1.
    /// </summary>
    [DataContract]
    public class OrderItemRequest
    {
        /// <summary>
        /// The members match CartItem in name and type, except that Qty stands for Qty1,
        /// CartItemID, CartID and Q1Changed have no counterpart, and OrderGuid is added, so a cart
        /// item copies over field by field.
        /// </summary>
        [DataMember]
        public string OrderGuid { get; set; } = string.Empty;

        [DataMember]
        public int SrNo { get; set; }

        [DataMember]
        public int FSID { get; set; }

        [DataMember]
        public int ProductType { get; set; }

        [DataMember]
        public int Qty { get; set; }

        [DataMember]
        public int Qty2 { get; set; }

        [DataMember]
        public int Qty3 { get; set; }

        [DataMember]
        public double Weight { get; set; }

        /// <summary>
        /// Nullable, as in CartItem, so a missing second or third weight is sent as null rather
        /// than 0; ParchuranOrderRequest uses plain double for the same fields.
        /// </summary>
        [DataMember]
        public double? Weight2 { get; set; }

        [DataMember]
        public double? Weight3 { get; set; }

        [DataMember]
        public string Comment { get; set; } = string.Empty;
    }

    /// <summary>
    /// The party form of an order, copied from its OrderDetail row. SubPartyCode is the row's
    /// Extra3.
    /// </summary>
    [DataContract]
    public class OrderDetailRequest
    {
        [DataMember]
        public string OrderGuid { get; set; } = string.Empty;

        /// <summary>
        /// All three dates are nullable, so a form that leaves one blank sends null for it.
        /// </summary>
        [DataMember]
        public DateTime? OrderDate { get; set; }

        [DataMember]
        public DateTime? CashDate { get; set; }

        [DataMember]
        public DateTime? DeliveryDate { get; set; }

        [DataMember]
        public string CustomerPartyFormGUID { get; set; } = string.Empty;

        /// <summary>
        /// The form's only bool; apart from the three dates, every other member of the form is
        /// text.
        /// </summary>
        [DataMember]
        public bool Override { get; set; }

        [DataMember]
        public string PartyCode { get; set; } = string.Empty;

        [DataMember]
        public string SubPartyCode { get; set; } = string.Empty;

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
        public string PartyAddress { get; set; } = string.Empty;

        [DataMember]
        public string City { get; set; } = string.Empty;

        [DataMember]
        public string State { get; set; } = string.Empty;

        [DataMember]
        public string JewellersName { get; set; } = string.Empty;

        [DataMember]
        public string ReferenceBy { get; set; } = string.Empty;

        [DataMember]
        public string AttachedFile { get; set; } = string.Empty;

        [DataMember]
        public string AttachedFile2 { get; set; } = string.Empty;

        /// <summary>
        /// The lengths are strings like the rest of the form, so this class does no number parsing
        /// or unit check on them.
        /// </summary>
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

        /// <summary>
        /// Declared as a string despite its name, so its JSON value is quoted text, not true or
        /// false.
        /// </summary>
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
    }
}
