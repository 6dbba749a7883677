using System;
using System.Runtime.Serialization;
using SQLite;

namespace AndroidTestApp.SharedData.Models
{
    /// <summary>
    /// A product of the catalogue. ID is the server's product ID; cart items and favourites refer
    /// to it (CartItem.FSID, FavouriteData.ProductID). The product lists read only some columns,
    /// so the other members of a listed product keep their defaults.
    /// </summary>
    [DataContract]
    [Table("OProductGPList")]
    public class OProductGPList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }

        [DataMember]
        public string DesignNo { get; set; } = string.Empty;

        [DataMember]
        public string DesignCode { get; set; } = string.Empty;

        [DataMember]
        public string WDC { get; set; } = string.Empty;

        [DataMember]
        public string ImageName { get; set; } = string.Empty;

        [DataMember]
        public string ReferenceImageName { get; set; } = string.Empty;

        [DataMember]
        public double Weight { get; set; }

        [DataMember]
        public double Weight2 { get; set; }

        [DataMember]
        public double Weight3 { get; set; }

        [DataMember]
        public string Size { get; set; } = string.Empty;

        /// <summary>
        /// Numeric, so the carat list sorts 9 before 14.
        /// </summary>
        [DataMember]
        public int Kt { get; set; }

        [DataMember]
        public int Rating { get; set; }

        [DataMember]
        public int BrandID { get; set; }

        [DataMember]
        public string BrandName { get; set; } = string.Empty;

        [DataMember]
        public int OrnamentCategoryTypeID { get; set; }

        [DataMember]
        public string OrnamentCategoryName { get; set; } = string.Empty;

        [DataMember]
        public int OrnamentCategorySubTypeID { get; set; }

        [DataMember]
        public int OrnamentCollectionTypeID { get; set; }

        [DataMember]
        public int OCLSID { get; set; }

        [DataMember]
        public string OCLSName { get; set; } = string.Empty;

        [DataMember]
        public int CatalogueCollectionID { get; set; }

        [DataMember]
        public string CCTN { get; set; } = string.Empty;

        [DataMember]
        public string OCTN { get; set; } = string.Empty;

        [DataMember]
        public int MetalColorID { get; set; }

        [DataMember]
        public string MetalColorName { get; set; } = string.Empty;

        [DataMember]
        public int ToneID { get; set; }

        [DataMember]
        public string ToneName { get; set; } = string.Empty;

        [DataMember]
        public string CenterStoneName { get; set; } = string.Empty;

        [DataMember]
        public string InchAaniName { get; set; } = string.Empty;

        [DataMember]
        public int SettingTypeID { get; set; }

        [DataMember]
        public string SettingTypeName { get; set; } = string.Empty;

        [DataMember]
        public int ShapeID { get; set; }

        [DataMember]
        public string ShapeName { get; set; } = string.Empty;

        [DataMember]
        public string DesignerName { get; set; } = string.Empty;

        [DataMember]
        public string Remark { get; set; } = string.Empty;

        [DataMember]
        public string SpecialRemark { get; set; } = string.Empty;

        /// <summary>
        /// The special-collection group; products of the special list are grouped by it, and an
        /// empty value leaves the product out of that list.
        /// </summary>
        [DataMember]
        public string Extra1 { get; set; } = string.Empty;

        /// <summary>
        /// The position in the featured, most popular and new arrival lists.
        /// </summary>
        [DataMember]
        public int? OrderNo { get; set; }

        [DataMember]
        public DateTime? UpdatedDate { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        /// <summary>
        /// Only products with ForApp set are listed in the app.
        /// </summary>
        [DataMember]
        public bool ForApp { get; set; }

        /// <summary>
        /// The category flag whose column GlobalVariable.SelectedCategory names ("A"). Every product
        /// list keeps only the products that have it set.
        /// </summary>
        [DataMember]
        public bool A { get; set; }

        [DataMember]
        public bool IsFeatured { get; set; }

        [DataMember]
        public bool MostPopular { get; set; }

        [DataMember]
        public bool NewArrival { get; set; }

        /// <summary>
        /// Kept in step with FavouriteData and RecentData by UpdateIsFavoriteOProductGPList and
        /// UpdateIsRecentOProductGPList.
        /// </summary>
        [DataMember]
        public bool IsFavorite { get; set; }

        [DataMember]
        public bool IsRecent { get; set; }
    }

    /// <summary>
    /// The table of FS products. Only its key is known; the product pages themselves arrive as
    /// OProductGPList rows.
    /// </summary>
    [DataContract]
    [Table("OProductFSList")]
    public class OProductFSList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }
    }
}
