using System.Runtime.Serialization;
using SQLite;

namespace AndroidTestApp.SharedData.Models
{
    /// <summary>
    /// A product in the cart. It is stored locally and also sent as JSON in SaveLiveOrderRequest
    /// and SyncDataRequest. FSID is the product's OProductGPList.ID; the app keeps one item per
    /// product.
    /// </summary>
    [DataContract]
    [Table("CartItem")]
    public class CartItem
    {
        /// <summary>
        /// SQLite assigns this on insert; SaveCartItemList inserts an item whose ID is below 1 and
        /// updates any other.
        /// </summary>
        [DataMember]
        [PrimaryKey, AutoIncrement]
        public int CartItemID { get; set; }

        [DataMember]
        public int CartID { get; set; }

        [DataMember]
        public int FSID { get; set; }

        [DataMember]
        public int ProductType { get; set; }

        [DataMember]
        public int SrNo { get; set; }

        [DataMember]
        public int Qty1 { get; set; }

        [DataMember]
        public int Qty2 { get; set; }

        [DataMember]
        public int Qty3 { get; set; }

        [DataMember]
        public double Weight { get; set; }

        [DataMember]
        public double? Weight2 { get; set; }

        [DataMember]
        public double? Weight3 { get; set; }

        [DataMember]
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// Set once the first quantity was picked in the quantity dialog, so picking a second or
        /// third quantity no longer clears it. Stored with the item but not sent.
        /// </summary>
        public bool Q1Changed { get; set; }
    }
}
