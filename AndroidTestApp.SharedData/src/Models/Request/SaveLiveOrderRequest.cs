/*
 * Request that saves an order: header fields plus a list of CartItem lines. CartItemRequest,
 * declared beside it, describes a single line with a quantity, comment, SrNo, FSID and
 * ProductType.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class SaveLiveOrderRequest : CommanRequest
    {
        [DataMember]
        public int OrderStatusId { get; set; }

        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// A Guid value, so it is Guid.Empty until assigned.
        /// </summary>
        [DataMember]
        public Guid OrderGuid { get; set; }

        [DataMember]
        public int CustomerID { get; set; }

        [DataMember]
        public bool IsDraft { get; set; }

        [DataMember]
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// Has no initializer, so it is null until the caller assigns a list.
        /// </summary>
        [DataMember]
        public List<CartItem> cartlist { get; set; }
    }

    [DataContract]
    public class CartItemRequest
    {
        [DataMember]
        public int Qty { get; set; }

        [DataMember]
        public string Comment { get; set; } = string.Empty;

        [DataMember]
        public int SrNo { get; set; }

        [DataMember]
        public int FSID { get; set; }

        [DataMember]
        public int ProductType { get; set; }
    }
}
