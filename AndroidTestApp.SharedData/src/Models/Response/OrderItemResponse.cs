/*
 * One order line as returned: identifiers, three quantities, four weights, cancellation flags, and
 * descriptive codes and names. A new instance has empty strings, Weight2 and Weight3 at 0, and
 * CreatedDate null.
 */
using System;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class OrderItemResponse
    {        
        [DataMember]
        public int SrNo { get; set; }

        [DataMember]
        public int FSID { get; set; }

        /// <summary>
        /// Qty, Qty2 and Qty3 are separate plain ints defaulting to 0; nothing here links their
        /// values.
        /// </summary>
        [DataMember]
        public int Qty { get; set; }

        [DataMember]
        public int Qty2 { get; set; }

        [DataMember]
        public int Qty3 { get; set; }

        /// <summary>
        /// The two cancellation flags are independent; nothing here stops both being true at once.
        /// </summary>
        [DataMember]
        public bool IsCancelByUser { get; set; }

        [DataMember]
        public bool IsCancelByAdmin { get; set; }

        [DataMember]
        public int ProductType { get; set; }

        [DataMember]
        public int BrandID { get; set; }

        [DataMember]
        public int OrnamentCategoryTypeID { get; set; }

        /// <summary>
        /// Weight and Weight1 are non-nullable doubles, while Weight2 and Weight3 below are
        /// nullable, so only those two can hold a missing value.
        /// </summary>
        [DataMember]
        public double Weight { get; set; }

        [DataMember]
        public double Weight1 { get; set; }

        [DataMember]
        public int CenterStoneID { get; set; }

        [DataMember]
        public int InchAaniID { get; set; }

        [DataMember]
        public int ToneID { get; set; }

        [DataMember]
        public int Rating { get; set; }

        [DataMember]
        public int ID { get; set; }
        
        /// <summary>
        /// Held as a string here, whereas SaveLiveOrderRequest carries OrderGuid as a Guid.
        /// </summary>
        [DataMember]
        public string OrderGuid { get; set; } = string.Empty;
        [DataMember]
        public string Comment { get; set; } = string.Empty;
        [DataMember]
        public string BrandCode { get; set; } = string.Empty;
        [DataMember]
        public string BrandName { get; set; } = string.Empty;
        [DataMember]
        public string DesignNo { get; set; } = string.Empty;
        [DataMember]
        public string OrnamentCategoryCode { get; set; } = string.Empty;
        [DataMember]
        public string OrnamentCategoryName { get; set; } = string.Empty;
        [DataMember]
        public string ImageName { get; set; } = string.Empty;

        /// <summary>
        /// Nullable but initialised to 0, so a fresh instance reports 0 rather than null until it
        /// is set.
        /// </summary>
        [DataMember]
        public double? Weight2 { get; set; } = 0;

        [DataMember]
        public double? Weight3 { get; set; } = 0;

        [DataMember]
        public string Size { get; set; } = string.Empty;

        [DataMember]
        public string Kt { get; set; } = string.Empty;

        [DataMember]
        public string InchAaniName { get; set; } = string.Empty;

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public DateTime? CreatedDate { get; set; }

        [DataMember]
        public int CreatedBy { get; set; }

        [DataMember]
        public int UpdatedBy { get; set; }

        [DataMember]
        public string CustomerCode { get; set; } = string.Empty;

        [DataMember]
        public string CenterStoneName { get; set; } = string.Empty;

        [DataMember]
        public string ToneName { get; set; } = string.Empty;

        [DataMember]
        public string MetalColorName { get; set; } = string.Empty;
    }
}
