/*
 * Data contracts for the order-list reply. OrderListResponse adds a Result to the BaseResponse
 * outcome fields, and OrderListResult wraps the aaData list. Each element of that list is one
 * OrderDetailResponse, which carries its own nested lines and image names. Every member is marked
 * [DataMember], so these names are the ones mapped to and from the reply. String members start as
 * string.Empty and dates are nullable, so an instance built in code has no null strings and no
 * invented dates. Result and the nested lists have no initializer and start as null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    /// <summary>
    /// Reply of GetOrderList and GetDraftList.
    /// </summary>
    [DataContract]
    public class OrderListResponse : BaseResponse
    {
        /// <summary>
        /// Has no initializer, so it is null on a new instance and stays null unless the reply
        /// fills it; read it only after checking.
        /// </summary>
        [DataMember]
        public OrderListResult Result { get; set; }
    }

    /// <summary>
    /// The orders in the same list shape as PCOrderList.
    /// </summary>
    [DataContract]
    public class OrderListResult
    {
        /// <summary>
        /// Each element is one whole order with its nested lines and images, kept in the order the
        /// reply lists them; like Result, it is null until set.
        /// </summary>
        [DataMember]
        public List<OrderDetailResponse> aaData { get; set; }
    }

    /// <summary>
    /// One order as the server returns it: the order header, its party form fields, its lines in
    /// list and its image file names in imageDetail. The app splits it into Order, OrderItem,
    /// OrderImages and OrderDetail rows, all keyed by OrderGuid.
    /// </summary>
    [DataContract]
    public class OrderDetailResponse
    {
        [DataMember]
        public string OrderGuid { get; set; } = string.Empty;

        [DataMember]
        public string OrderNo { get; set; } = string.Empty;

        [DataMember]
        public string WorkOrderNo { get; set; } = string.Empty;

        [DataMember]
        public int CustomerID { get; set; }

        /// <summary>
        /// Carries the values of the OrderStatus enum (19 received, 20 hold, 21 sent, 94 casting),
        /// or 18 for a pending order; any other number passes through unchanged.
        /// </summary>
        [DataMember]
        public int OrderStatusId { get; set; }

        [DataMember]
        public bool IsDraft { get; set; }

        [DataMember]
        public bool IsExhibition { get; set; }

        [DataMember]
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// Nullable, so an order sent without this date holds null rather than DateTime.MinValue;
        /// CashDate and FormDeliveryDate below follow the same rule.
        /// </summary>
        [DataMember]
        public DateTime? OrderDate { get; set; }

        [DataMember]
        public DateTime? CashDate { get; set; }

        /// <summary>
        /// Stored as OrderDetail.DeliveryDate.
        /// </summary>
        [DataMember]
        public DateTime? FormDeliveryDate { get; set; }

        [DataMember]
        public string PartyCode { get; set; } = string.Empty;

        /// <summary>
        /// Stored as OrderDetail.Extra3.
        /// </summary>
        [DataMember]
        public string SubPartyCode { get; set; } = string.Empty;

        [DataMember]
        public string PartyName { get; set; } = string.Empty;

        /// <summary>
        /// The party and Dallavel touch and stamp values, and their Master counterparts, are held
        /// as plain text exactly as the server sends them.
        /// </summary>
        [DataMember]
        public string PartyTouch { get; set; } = string.Empty;

        [DataMember]
        public string PartyStamp { get; set; } = string.Empty;

        [DataMember]
        public string PartyTouchMaster { get; set; } = string.Empty;

        [DataMember]
        public string PartyStampMaster { get; set; } = string.Empty;

        [DataMember]
        public string DallavelTouch { get; set; } = string.Empty;

        [DataMember]
        public string DallavelStamp { get; set; } = string.Empty;

        [DataMember]
        public string DallavelTouchMaster { get; set; } = string.Empty;

        [DataMember]
        public string DallavelStampMaster { get; set; } = string.Empty;

        [DataMember]
        public string DallavelStampImageUrl { get; set; } = string.Empty;

        [DataMember]
        public string OPStampImageUrl { get; set; } = string.Empty;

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
        /// The length fields are strings, not numbers, so no value is parsed or checked here; any
        /// code that calculates with them must convert them first and handle text that is not a
        /// number.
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
        /// Held as text rather than bool, so it keeps whatever the server sends, and an empty
        /// string is a possible value.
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

        /// <summary>
        /// The order's lines and image file names. Both are null unless the reply supplies them.
        /// </summary>
        [DataMember]
        public List<OrderItemResponse> list { get; set; }

        [DataMember]
        public List<string> imageDetail { get; set; }
    }
}
