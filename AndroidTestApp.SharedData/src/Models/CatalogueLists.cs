using System.Runtime.Serialization;
using SQLite;

namespace AndroidTestApp.SharedData.Models
{
    // Catalogue tables. Each arrives from the server as a list in DatabaseUpdateResult and is kept
    // in a table of the same name. Unless noted, ID is the server's key, so saving a row again
    // replaces the stored one and the server's deleted IDs remove it.

    #region Mappings

    [DataContract]
    [Table("OBrandCatalogueCategoryMappingList")]
    public class OBrandCatalogueCategoryMappingList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }
    }

    [DataContract]
    [Table("OBrandCatalogueCollectionMappingList")]
    public class OBrandCatalogueCollectionMappingList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }
    }

    [DataContract]
    [Table("OCatalogueCategoryCollectionMappingList")]
    public class OCatalogueCategoryCollectionMappingList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }
    }

    [DataContract]
    [Table("OOrnamentCategoryBrandMappingList")]
    public class OOrnamentCategoryBrandMappingList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }
    }

    [DataContract]
    [Table("OOrnamentCategoryMappingList")]
    public class OOrnamentCategoryMappingList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }
    }

    [DataContract]
    [Table("OOrnamentCollectionCategoryMappingList")]
    public class OOrnamentCollectionCategoryMappingList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }
    }

    [DataContract]
    [Table("OOrnamentCollectionMappingList")]
    public class OOrnamentCollectionMappingList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }
    }

    #endregion

    #region Types

    /// <summary>
    /// A brand. The user's AppUser.Extra3 lists the brand IDs they may see.
    /// </summary>
    [DataContract]
    [Table("OBrandCollectionTypeList")]
    public class OBrandCollectionTypeList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; } = string.Empty;

        [DataMember]
        public string ImageName { get; set; } = string.Empty;

        [DataMember]
        public bool IsActive { get; set; }
    }

    [DataContract]
    [Table("OCatalogueCategoryTypeList")]
    public class OCatalogueCategoryTypeList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }

        [DataMember]
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// A row of the home screen. ProductField holds the number of a product field (see
    /// DataService.GetProductFieldWiseGPList) or is empty; ShowProduct decides what an empty one
    /// opens.
    /// </summary>
    [DataContract]
    [Table("OCatalogueCollectionTypeList")]
    public class OCatalogueCollectionTypeList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; } = string.Empty;

        [DataMember]
        public string ProductField { get; set; } = string.Empty;

        [DataMember]
        public bool ShowProduct { get; set; }

        [DataMember]
        public int OrderNo { get; set; }

        [DataMember]
        public bool IsActive { get; set; }
    }

    [DataContract]
    [Table("ODesignCodeList")]
    public class ODesignCodeList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }

        [DataMember]
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// A filter value (metal colour, tone, shape ...); MasterDataTypeID says which kind.
    /// </summary>
    [DataContract]
    [Table("OMasterDataList")]
    public class OMasterDataList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }

        [DataMember]
        public int MasterDataTypeID { get; set; }

        [DataMember]
        public string Name { get; set; } = string.Empty;

        [DataMember]
        public bool IsActive { get; set; }
    }

    [DataContract]
    [Table("OMasterDataTypeList")]
    public class OMasterDataTypeList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }

        [DataMember]
        public string MasterDataTypeName { get; set; } = string.Empty;

        [DataMember]
        public bool IsActive { get; set; }
    }

    [DataContract]
    [Table("OOrnamentCategorySubTypeList")]
    public class OOrnamentCategorySubTypeList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; } = string.Empty;

        [DataMember]
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// A category as shown under one brand and catalogue. The same category
    /// (OrnamentCategoryTypeID) appears once per brand and catalogue, so ID is a local row key
    /// given by SQLite, and rows are matched by Code, BrandID and CatalogueCollectionTypeID.
    /// LastPosition keeps the list position the user pinned.
    /// </summary>
    [DataContract]
    [Table("OOrnamentCategoryTypeList")]
    public class OOrnamentCategoryTypeList
    {
        [DataMember, PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        [DataMember]
        public int OrnamentCategoryTypeID { get; set; }

        [DataMember]
        public string Code { get; set; } = string.Empty;

        [DataMember]
        public string Name { get; set; } = string.Empty;

        [DataMember]
        public string ImageName { get; set; } = string.Empty;

        [DataMember]
        public int BrandID { get; set; }

        [DataMember]
        public int CatalogueCollectionTypeID { get; set; }

        [DataMember]
        public int CatalogueCategoryTypeID { get; set; }

        [DataMember]
        public string CatalogueCategoryTypeName { get; set; } = string.Empty;

        [DataMember]
        public string CatalogueCategoryTypeCode { get; set; } = string.Empty;

        [DataMember]
        public int LastPosition { get; set; }

        [DataMember]
        public bool IsActive { get; set; }
    }

    [DataContract]
    [Table("OOrnamentCollectionSubTypeList")]
    public class OOrnamentCollectionSubTypeList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; } = string.Empty;

        [DataMember]
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// A collection; products point to it through OProductGPList.OrnamentCollectionTypeID.
    /// </summary>
    [DataContract]
    [Table("OOrnamentCollectionTypeList")]
    public class OOrnamentCollectionTypeList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; } = string.Empty;

        [DataMember]
        public bool IsActive { get; set; }
    }

    #endregion

    /// <summary>
    /// One image of a volume catalogue. The images of a volume share its VolumeName and are shown
    /// in OrderNo order.
    /// </summary>
    [DataContract]
    [Table("OWebCatalogueList")]
    public class OWebCatalogueList
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }

        [DataMember]
        public string VolumeName { get; set; } = string.Empty;

        [DataMember]
        public string FileActualName { get; set; } = string.Empty;

        [DataMember]
        public string CatalogueCoverImage { get; set; } = string.Empty;

        [DataMember]
        public int? OrderNo { get; set; }

        [DataMember]
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// The average image size of a brand's category, used to size its product cards.
    /// </summary>
    [DataContract]
    [Table("OCBSizeData")]
    public class OCBSizeData
    {
        [DataMember, PrimaryKey]
        public int ID { get; set; }

        [DataMember]
        public int BrandID { get; set; }

        [DataMember]
        public int OrnamentCategoryID { get; set; }

        [DataMember]
        public int AvgHeight { get; set; }

        [DataMember]
        public int AvgWidth { get; set; }
    }

    /// <summary>
    /// A row deleted on the server: TableName is one of TableNames, DeletedID the row's ID or
    /// GUID. These only travel in the reply; nothing saves them.
    /// </summary>
    [DataContract]
    [Table("ODeletedRefList")]
    public class ODeletedRefList
    {
        [DataMember]
        public string TableName { get; set; } = string.Empty;

        [DataMember]
        public string DeletedID { get; set; } = string.Empty;
    }
}
