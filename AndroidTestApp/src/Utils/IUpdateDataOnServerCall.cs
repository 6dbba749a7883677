/*
 * Declares a contract of nineteen methods, each taking a List of one model type, covering brand,
 * catalogue and ornament mappings and types, design codes, master data, deleted references and
 * product FS records. One implementer can therefore receive every one of these record lists
 * through a single reference.
 */
using AndroidTestApp.SharedData.Models;
using System.Collections.Generic;

namespace AndroidTestApp.Utils
{
    /// <summary>
    /// Every method returns void, so nothing comes back to the caller; the contract fixes no order
    /// among the calls and says nothing about null or empty lists, so each implementer decides how
    /// to treat them.
    /// </summary>
    public interface IUpdateDataOnServerCall
    {
        void UpdateOBrandCatalogueCategoryMappingList(List<OBrandCatalogueCategoryMappingList> oBrandCatalogueCategoryMappingList);
        void UpdateOBrandCatalogueCollectionMappingList(List<OBrandCatalogueCollectionMappingList> oBrandCatalogueCollectionMappingList);
        void UpdateOBrandCollectionTypeList(List<OBrandCollectionTypeList> oBrandCollectionTypeList);
        void UpdateOCatalogueCategoryCollectionMappingList(List<OCatalogueCategoryCollectionMappingList> oCatalogueCategoryCollectionMappingList);
        void UpdateOCatalogueCategoryTypeList(List<OCatalogueCategoryTypeList> oCatalogueCategoryTypeList);
        void UpdateOCatalogueCollectionTypeList(List<OCatalogueCollectionTypeList> oCatalogueCollectionTypeList);
        void UpdateODeletedRefList(List<ODeletedRefList> oDeletedRefList);
        void UpdateODesignCodeList(List<ODesignCodeList> oDesignCodeList);
        void UpdateOMasterDataList(List<OMasterDataList> oMasterDataList);
        void UpdateOMasterDataTypeList(List<OMasterDataTypeList> oMasterDataTypeList);
        void UpdateOOrnamentCategoryBrandMappingList(List<OOrnamentCategoryBrandMappingList> oOrnamentCategoryBrandMappingList);
        void UpdateOOrnamentCategoryMappingList(List<OOrnamentCategoryMappingList> oOrnamentCategoryMappingList);
        void UpdateOOrnamentCategorySubTypeList(List<OOrnamentCategorySubTypeList> oOrnamentCategorySubTypeList);
        void UpdateOOrnamentCategoryTypeList(List<OOrnamentCategoryTypeList> oOrnamentCategoryTypeList);
        void UpdateOOrnamentCollectionCategoryMappingList(List<OOrnamentCollectionCategoryMappingList> oOrnamentCollectionCategoryMappingList);
        void UpdateOOrnamentCollectionMappingList(List<OOrnamentCollectionMappingList> oOrnamentCollectionMappingList);
        void UpdateOOrnamentCollectionSubTypeList(List<OOrnamentCollectionSubTypeList> oOrnamentCollectionSubTypeList);
        void UpdateOOrnamentCollectionTypeList(List<OOrnamentCollectionTypeList> oOrnamentCollectionTypeList);
        void UpdateOProductFSList(List<OProductFSList> oProductFSList);
    }
}
