using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class DatabaseUpdateResponse : BaseResponse
    {
        /// <summary>
        /// The lower-case name is the one the callers read. It is null when the reply carries no
        /// data.
        /// </summary>
        [DataMember]
        public DatabaseUpdateResult result { get; set; }
    }

    /// <summary>
    /// Catalogue rows changed since the request's SyncDate, one list per local table, plus the
    /// rows deleted on the server. Each list is null when the reply omits it; the Save methods of
    /// DataService ignore a null list.
    /// </summary>
    [DataContract]
    public class DatabaseUpdateResult
    {
        [DataMember]
        public List<OBrandCatalogueCategoryMappingList> oBrandCatalogueCategoryMappingList { get; set; }

        [DataMember]
        public List<OBrandCatalogueCollectionMappingList> oBrandCatalogueCollectionMappingList { get; set; }

        [DataMember]
        public List<OBrandCollectionTypeList> oBrandCollectionTypeList { get; set; }

        [DataMember]
        public List<OCatalogueCategoryCollectionMappingList> oCatalogueCategoryCollectionMappingList { get; set; }

        [DataMember]
        public List<OCatalogueCategoryTypeList> oCatalogueCategoryTypeList { get; set; }

        [DataMember]
        public List<OCatalogueCollectionTypeList> oCatalogueCollectionTypeList { get; set; }

        [DataMember]
        public List<ODesignCodeList> oDesignCodeList { get; set; }

        [DataMember]
        public List<OMasterDataList> oMasterDataList { get; set; }

        [DataMember]
        public List<OMasterDataTypeList> oMasterDataTypeList { get; set; }

        [DataMember]
        public List<OOrnamentCategoryBrandMappingList> oOrnamentCategoryBrandMappingList { get; set; }

        [DataMember]
        public List<OOrnamentCategoryMappingList> oOrnamentCategoryMappingList { get; set; }

        [DataMember]
        public List<OOrnamentCategorySubTypeList> oOrnamentCategorySubTypeList { get; set; }

        [DataMember]
        public List<OOrnamentCategoryTypeList> oOrnamentCategoryTypeList { get; set; }

        [DataMember]
        public List<OOrnamentCollectionCategoryMappingList> oOrnamentCollectionCategoryMappingList { get; set; }

        [DataMember]
        public List<OOrnamentCollectionMappingList> oOrnamentCollectionMappingList { get; set; }

        [DataMember]
        public List<OOrnamentCollectionSubTypeList> oOrnamentCollectionSubTypeList { get; set; }

        [DataMember]
        public List<OOrnamentCollectionTypeList> oOrnamentCollectionTypeList { get; set; }

        [DataMember]
        public List<OWebCatalogueList> oWebCatalogueList { get; set; }

        [DataMember]
        public List<OCBSizeData> oCBSizeData { get; set; }

        /// <summary>
        /// Server rows removed since the sync date: TableName says which table (see TableNames)
        /// and DeletedID which row.
        /// </summary>
        [DataMember]
        public List<ODeletedRefList> oDeletedRefList { get; set; }

        /// <summary>
        /// The user's party forms and favourites; these come with GetDatabaseUpdateApp.
        /// </summary>
        [DataMember]
        public List<OCustomerPartyForm> oCustomerPartyForm { get; set; }

        [DataMember]
        public List<FavouriteData> FavouriteData { get; set; }

        [DataMember]
        public List<RecentData> RecentData { get; set; }

        /// <summary>
        /// Design numbers whose images changed, so their cached images are dropped.
        /// </summary>
        [DataMember]
        public List<string> DesignNoList { get; set; }

        /// <summary>
        /// The number of products to fetch afterwards with GetAllProductGPListV2.
        /// </summary>
        [DataMember]
        public int TotalGPCount { get; set; }
    }
}
