using System;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models
{
    /// <summary>
    /// A special single-piece order as sent with SaveParchuranOrder. The server returns the saved
    /// order in the same contract, and GetPOrderList lists them in it. SubPartyCode is kept
    /// locally as ParchuranOrder.Extra3.
    /// </summary>
    [DataContract]
    public class ParchuranOrderRequest : Models.Request.CommanRequest
    {
        [DataMember]
        public string UniqueGUID { get; set; } = string.Empty;

        [DataMember]
        public int ProductID { get; set; }

        [DataMember]
        public int ProductType { get; set; }

        [DataMember]
        public int SrNo { get; set; }

        [DataMember]
        public string CustomerCode { get; set; } = string.Empty;

        [DataMember]
        public string SubPartyCode { get; set; } = string.Empty;

        /// <summary>
        /// Typed in by the user, so it is text here, unlike the numeric OProductGPList.Kt.
        /// </summary>
        [DataMember]
        public string Kt { get; set; } = string.Empty;

        [DataMember]
        public string Filling { get; set; } = string.Empty;

        [DataMember]
        public string Setting { get; set; } = string.Empty;

        [DataMember]
        public string Other { get; set; } = string.Empty;

        [DataMember]
        public string Filename { get; set; } = string.Empty;

        [DataMember]
        public string Comment { get; set; } = string.Empty;

        [DataMember]
        public int Qty { get; set; }

        [DataMember]
        public int Qty2 { get; set; }

        [DataMember]
        public int Qty3 { get; set; }

        [DataMember]
        public double Weight { get; set; }

        [DataMember]
        public double Weight2 { get; set; }

        [DataMember]
        public double Weight3 { get; set; }

        [DataMember]
        public int OrderStatusId { get; set; }

        [DataMember]
        public DateTime OrderDate { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        [DataMember]
        public bool IsApproved { get; set; }

        [DataMember]
        public int ApprovedBy { get; set; }

        [DataMember]
        public DateTime? ApprovedDate { get; set; }
    }
}
