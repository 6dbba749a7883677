/*
 * Nests a paged order list inside a response. Result holds a PCOrderList with record counts and
 * rows; each PCAaData row is an order header, and each row's list holds its PCList lines. Only the
 * outer type carries DataContract attributes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class PCOrderListResponse: BaseResponse
    {
        /// <summary>
        /// A public field rather than a property, null until assigned.
        /// </summary>
        [DataMember]
        public PCOrderList Result;
    }

    /// <summary>
    /// iTotalRecords and iTotalDisplayRecords are separate counts. aaData is null until assigned,
    /// so check it before iterating.
    /// </summary>
    public class PCOrderList
    {
        public int sEcho { get; set; }
        public int iTotalRecords { get; set; }
        public int iTotalDisplayRecords { get; set; }
        public List<PCAaData> aaData { get; set; }
    }

    public class PCAaData
    {
        public int ID { get; set; }
        public string OrderNo { get; set; } = string.Empty;
        public string OrderGuid { get; set; } = string.Empty;
        public string WorkOrderNo { get; set; } = string.Empty;
        public string OrderCategory { get; set; } = string.Empty;
        public bool IsDraft { get; set; }
        public int OrderStatusId { get; set; }
        public DateTime? OrderDate { get; set; }
        public bool IsActive { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public bool IsRead { get; set; }
        public int ReadBy { get; set; }
        /// <summary>
        /// Lines belonging to this header; null on a new instance.
        /// </summary>
        public List<PCList> list { get; set; }
    }

    /// <summary>
    /// One order line, with approval fields (IsApproved, ApprovedBy, ApprovedDate) beside the
    /// quantity and cancellation fields.
    /// </summary>
    public class PCList
    {
        public int ID { get; set; }
        public string UniqueGUID { get; set; } = string.Empty;
        public string OrderGuid { get; set; } = string.Empty;
        public int SrNo { get; set; }
        public int ProductType { get; set; }
        public int FSID { get; set; }
        public int Qty { get; set; }
        public int Qty2 { get; set; }
        public int Qty3 { get; set; }
        public bool IsCancelByUser { get; set; }
        public bool IsCancelByAdmin { get; set; }
        /// <summary>
        /// Weights are strings here, unlike the double fields in OrderItemResponse, so callers must
        /// parse them before doing arithmetic.
        /// </summary>
        public string Weight1 { get; set; } = string.Empty;
        public string Weight2 { get; set; } = string.Empty;
        public string Weight3 { get; set; } = string.Empty;
        public string Comment { get; set; } = string.Empty;
        public string CustomerCode { get; set; } = string.Empty;
        public int AppUserID { get; set; }
        public string PImage { get; set; } = string.Empty;
        public string Kt { get; set; } = string.Empty;
        public bool IsActive { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string Filling { get; set; } = string.Empty;
        public string Setting { get; set; } = string.Empty;
        public string Other { get; set; } = string.Empty;
        public bool IsApproved { get; set; }
        public int ApprovedBy { get; set; }
        public DateTime? ApprovedDate { get; set; }
    }
}
