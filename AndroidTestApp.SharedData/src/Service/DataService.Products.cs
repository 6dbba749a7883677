/*
 * Reads and writes the local SQLite tables for ornament collection types, web catalogue entries,
 * product display categories and OProductGPList product rows. Every method takes the shared
 * collisionLock, opens its own SQLiteConnection on DBpath, begins a transaction and commits at the
 * end of the block, so calls guarded by the lock run one at a time within the process. Exceptions
 * are caught inside each method: readers return the value they started with (usually an empty
 * list) and writers simply return. The favourite and recent updaters keep flag columns on
 * OProductGPList in step with rows in FavouriteData and RecentData. The main product query joins
 * FavouriteData back in to compute IsFavorite for each row it returns.
 */
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Response;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;

namespace AndroidTestApp.SharedData.Service
{
    public partial class DataService
    {
        /// <summary>
        /// Values accepted for sortOrder in GetOProductGPListBrandCategoryTypeWise. Each one picks
        /// a single ORDER BY clause there. Any other value leaves the query unordered unless a
        /// recognized ProductField sets an ordering.
        /// </summary>
        private const int SortByDateNewest = 0;
        private const int SortByDateOldest = 1;
        private const int SortByWeightNewest = 2;
        private const int SortByWeightOldest = 3;
        private const int SortByDesignCodeNewest = 4;
        private const int SortByDesignCodeOldest = 5;

        /// <summary>
        /// Values compared against ProductField in GetOProductGPListBrandCategoryTypeWise. Each
        /// recognized value adds one filter and replaces whatever ordering sortOrder chose.
        /// </summary>
        private const int ProductField_IsNewArrival = 78;
        private const int ProductField_IsMostEnquired = 70;
        private const int ProductField_IsMostViewed = 69;
        private const int ProductField_IsSpecial = 999;

        #region OOrnamentCollection

        /// <summary>
        /// Returns active rows ordered by Name. A positive ID narrows the result to that ID, while
        /// zero or a negative ID (including the default -1) returns every active row.
        /// </summary>
        public List<OOrnamentCollectionTypeList> GetOOrnamentCollectionTypeList(int ID = -1)
        {
            // Starts as an empty list so that a caught failure returns an empty list rather than
            // null.
            var result = new List<OOrnamentCollectionTypeList>();
            try
            {
                // collisionLock is shared with the rest of DataService, so only one thread at a
                // time runs database work guarded by it.
                lock (collisionLock)
                {
                    // A new connection is opened for each call. The second argument is
                    // sqlite-net's storeDateTimeAsTicks, so DateTime values are stored as tick
                    // counts. The using block disposes the connection even when the query throws.
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        // A freshly opened connection has no transaction yet, so this check always
                        // begins one here. The same guard repeats in every method of this class.
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        // Both branches keep the IsActive filter and the Name ordering; only the
                        // ID condition differs between them.
                        if (ID > 0)
                            result = db.Query<OOrnamentCollectionTypeList>(string.Format("Select * From OOrnamentCollectionTypeList WHERE IsActive = 1 AND ID = {0} ORDER BY Name", ID)).ToList();
                        else
                            result = db.Query<OOrnamentCollectionTypeList>("Select * From OOrnamentCollectionTypeList WHERE IsActive = 1 ORDER BY Name").ToList();

                        // Ends the transaction opened above; this query only reads, so the commit
                        // writes nothing.
                        db.Commit();
                    }
                }

            }
            catch (Exception ex)
            {

            }

            return result;
        }
        /// <summary>
        /// Deletes the row whose primary key equals ID. With the default -1, only a row keyed -1
        /// would match, so a real ID must be passed for anything to be removed.
        /// </summary>
        public void RemoveOOrnamentCollectionTypeList(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        db.Delete<OOrnamentCollectionTypeList>(ID);
                        db.Commit();
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }
        public void ClearOOrnamentCollectionTypeList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        // Removes every OOrnamentCollectionTypeList row in one statement inside
                        // the transaction.
                        db.DeleteAll<OOrnamentCollectionTypeList>();
                        db.Commit();
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }

        #endregion

        #region OWebCatalogueList

        /// <summary>
        /// Upserts each item by primary key. A null list returns before any lock or connection is
        /// taken.
        /// </summary>
        public void SaveOWebCatalogueList(List<OWebCatalogueList> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null)
                    return;

                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        // Each insert has its own try, so a row that fails is skipped and the
                        // remaining rows are still committed together below.
                        foreach (var item in data)
                        {
                            try
                            {
                                db.InsertOrReplace(item);
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Single-row overload: upserts one item by primary key, and does nothing for null.
        /// </summary>
        public void SaveOWebCatalogueList(OWebCatalogueList data)
        {
            try
            {
                if (data == null)
                    return;

                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        db.InsertOrReplace(data, typeof(OWebCatalogueList));
                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns active rows ordered by OrderNo. A positive ID narrows the result to that row;
        /// any other value returns all active rows.
        /// </summary>
        public List<OWebCatalogueList> GetOWebCatalogueList(int ID = -1)
        {
            var result = new List<OWebCatalogueList>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        if (ID > 0)
                            result = db.Query<OWebCatalogueList>(string.Format("Select * From OWebCatalogueList WHERE IsActive = 1 AND ID = {0} Order By OrderNo", ID)).ToList();
                        else
                            result = db.Query<OWebCatalogueList>("Select * From OWebCatalogueList WHERE IsActive = 1 Order By OrderNo").ToList();
                        db.Commit();
                    }
                }

            }
            catch (Exception ex)
            {

            }

            return result;
        }

        /// <summary>
        /// Deletes by primary key, with the same default -1 behaviour as the other Remove methods.
        /// </summary>
        public void RemoveOWebCatalogueList(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        db.Delete<OWebCatalogueList>(ID);
                        db.Commit();
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Empties the OWebCatalogueList table.
        /// </summary>
        public void ClearOWebCatalogueList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        db.DeleteAll<OWebCatalogueList>();
                        db.Commit();
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Looks up rows by a parameterized VolumeName. A null name is sent as an empty string, so
        /// it matches only rows whose VolumeName is '' and never rows where it is NULL, because SQL
        /// equality with NULL is never true.
        /// </summary>
        public List<OWebCatalogueList> GetOWebCatalogueListOnName(string VolumeCatName)
        {
            var result = new List<OWebCatalogueList>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        result = db.Query<OWebCatalogueList>("Select * From OWebCatalogueList Where VolumeName = ? And IsActive = 1 Order By OrderNo", VolumeCatName ?? string.Empty).ToList();
                        db.Commit();
                    }
                }

            }
            catch (Exception ex)
            {

            }

            return result;
        }

        /// <summary>
        /// The IsActive filter runs in SQL, ToList loads the rows, and the FileActualName
        /// projection then runs in memory. Duplicate or null names are returned as they are.
        /// </summary>
        public List<string> GetOWebCatalogueImages()
        {
            var result = new List<string>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        result = db.Table<OWebCatalogueList>().Where(x => x.IsActive).ToList().Select(x => x.FileActualName).ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return result;
        }


        #endregion

        #region ProductDisplayCategory

        /// <summary>
        /// Same upsert pattern as SaveOWebCatalogueList: null input returns at once, and a failing
        /// item is skipped without stopping the rest.
        /// </summary>
        public void SaveProductDisplayCategoryList(List<ProductDisplayCategory> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null)
                    return;

                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        foreach (var item in data)
                        {
                            try
                            {
                                db.InsertOrReplace(item);
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Upserts one ProductDisplayCategory by primary key; a null argument does nothing.
        /// </summary>
        public void SaveProductDisplayCategoryList(ProductDisplayCategory data)
        {
            try
            {
                if (data == null)
                    return;

                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        db.InsertOrReplace(data, typeof(ProductDisplayCategory));
                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Unlike the catalogue getters, this applies no IsActive filter and no ordering. A
        /// positive ID returns that row; otherwise every row is returned in table order.
        /// </summary>
        public List<ProductDisplayCategory> GetProductDisplayCategory(int ID = -1)
        {
            var result = new List<ProductDisplayCategory>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        if (ID > 0)
                            result = db.Query<ProductDisplayCategory>(string.Format("Select * From ProductDisplayCategory Where ID = {0}", ID)).ToList();
                        else
                            result = db.Query<ProductDisplayCategory>("Select * From ProductDisplayCategory").ToList();
                        db.Commit();
                    }
                }

            }
            catch (Exception ex)
            {

            }

            return result;
        }
        /// <summary>
        /// Deletes one display category by primary key.
        /// </summary>
        public void RemoveProductDisplayCategory(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        db.Delete<ProductDisplayCategory>(ID);
                        db.Commit();
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Empties the ProductDisplayCategory table.
        /// </summary>
        public void ClearProductDisplayCategory()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        db.DeleteAll<ProductDisplayCategory>();
                        db.Commit();
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Filters on DisplayCategoryTypeID rather than on the primary key. For zero or a negative
        /// ID it falls back to returning the whole table.
        /// </summary>
        public List<ProductDisplayCategory> GetProductDisplayCategoryListDisplayCategoryTypeWise(int ID)
        {
            var result = new List<ProductDisplayCategory>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        if (ID > 0)
                            result = db.Query<ProductDisplayCategory>(string.Format("Select * From ProductDisplayCategory Where DisplayCategoryTypeID = {0}", ID)).ToList();
                        else
                            result = db.Query<ProductDisplayCategory>("Select * From ProductDisplayCategory").ToList();
                        db.Commit();
                    }
                }

            }
            catch (Exception ex)
            {

            }

            return result;
        }
        #endregion

        #region OProductGPList

        /// <summary>
        /// Upserts each product row by primary key; a null list does nothing.
        /// </summary>
        public void SaveOProductGPList(List<OProductGPList> data)
        {
            try
            {
                if (data == null)
                    return;

                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        // This try wraps the whole loop. The first failing item therefore stops
                        // the rest of the list, while items already upserted are still committed
                        // below. The other list savers in this class skip only the failing item
                        // instead.
                        try
                        {
                            foreach (var item in data)
                            {
                                db.InsertOrReplace(item);
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Upserts one product row by primary key; a null argument does nothing.
        /// </summary>
        public void SaveOProductGPList(OProductGPList data)
        {
            try
            {
                if (data == null)
                    return;

                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        db.InsertOrReplace(data, typeof(OProductGPList));
                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Sets the IsFavorite column from data.IsFavorite. It then either adds a FavouriteData row
        /// for the product if none exists, or deletes every FavouriteData row for it. Both steps
        /// share one transaction and are committed together.
        /// </summary>
        public void UpdateIsFavoriteOProductGPList(OProductGPList data)
        {
            try
            {
                if (data == null)
                    return;

                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        // SQLite has no boolean type, so the flag is written as the integer 1 or
                        // 0.
                        var IsFavorite = data.IsFavorite ? "1" : "0";

                        db.Execute(string.Format("UPDATE OProductGPList SET IsFavorite = {0} WHERE ID = {1}", IsFavorite, data.ID));

                        if (data.IsFavorite)
                        {
                            // The count check means repeated calls with IsFavorite true insert
                            // only one FavouriteData row for the product through this path.
                            if (db.ExecuteScalar<int>(string.Format("Select Count(1) from FavouriteData Where ProductID = {0}", data.ID)) == 0)
                            {
                                // The new row records the current user from
                                // GlobalVariable.commanRequest as both creator and updater, with
                                // ProductType 1 and IsActive true.
                                var favouriteData = new FavouriteData
                                {
                                    ProductID = data.ID,
                                    CreatedBy = GlobalVariable.commanRequest.UserID,
                                    CreatedDate = DateTime.Now,
                                    IsActive = true,
                                    ID = 0,
                                    ProductType = 1,
                                    UpdatedBy = GlobalVariable.commanRequest.UserID
                                };
                                db.Insert(favouriteData, typeof(FavouriteData));
                            }
                        }
                        else
                        {
                            // Removes every FavouriteData row for the product, whichever user
                            // created it. The scalar result is not used.
                            var t = db.ExecuteScalar<int>(string.Format("DELETE FROM FavouriteData WHERE ProductID = {0}", data.ID));
                        }

                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Follows the same steps as UpdateIsFavoriteOProductGPList, but for the IsRecent column
        /// and the RecentData table: a flag write, an insert if no row exists, and a delete when
        /// the flag is cleared.
        /// </summary>
        public void UpdateIsRecentOProductGPList(OProductGPList data)
        {
            try
            {
                if (data == null)
                    return;

                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        // Despite its name, this local holds the IsRecent flag as 1 or 0.
                        var IsFavorite = data.IsRecent ? "1" : "0";

                        db.Execute(string.Format("UPDATE OProductGPList SET IsRecent = {0} WHERE ID = {1}", IsFavorite, data.ID));

                        if (data.IsRecent)
                        {
                            // Inserts only when no RecentData row exists yet for this product ID.
                            if (db.ExecuteScalar<int>(string.Format("Select Count(1) from RecentData Where ProductID = {0}", data.ID)) == 0)
                            {
                                var recentData = new RecentData
                                {
                                    ProductID = data.ID,
                                    CreatedBy = GlobalVariable.commanRequest.UserID,
                                    CreatedDate = DateTime.Now,
                                    IsActive = true,
                                    ID = 0,
                                    ProductType = 1,
                                    UpdatedBy = GlobalVariable.commanRequest.UserID
                                };
                                db.Insert(recentData, typeof(RecentData));
                            }
                        }
                        else
                        {
                            // Deletes all RecentData rows for the product; the returned value is
                            // ignored.
                            var t = db.ExecuteScalar<int>(string.Format("DELETE FROM RecentData WHERE ProductID = {0}", data.ID));
                        }

                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Deletes one product row by primary key. Related FavouriteData and RecentData rows are
        /// not touched here.
        /// </summary>
        public void RemoveOProductGPList(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        db.Delete<OProductGPList>(ID);
                        db.Commit();
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Empties OProductGPList. Rows in FavouriteData and RecentData stay in place.
        /// </summary>
        public void ClearOProductGPList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        db.DeleteAll<OProductGPList>();
                        db.Commit();
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns ImageName for every row, active or not, in table order. Nulls and duplicates are
        /// kept.
        /// </summary>
        public List<string> GetOProductImageList()
        {
            var result = new List<string>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        result = db.Table<OProductGPList>().ToList().Select(x => x.ImageName).ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return result;
        }

        public List<string> GetOProductDesignCodeList()
        {
            var result = new List<string>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        // Only DesignCode is selected, so each mapped OProductGPList carries just
                        // that value and the projection pulls it out. A NULL DesignCode, if
                        // present, sorts first and comes through as null.
                        result = db.Query<OProductGPList>("SELECT DISTINCT DesignCode FROM OProductGPList ORDER BY DesignCode").ToList().Select(x => x.DesignCode).ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return result;
        }

        public List<string> GetOProductDesignNoList()
        {
            var result = new List<string>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        // Same approach as the DesignCode list, applied to distinct DesignNo
                        // values in ascending order.
                        result = db.Query<OProductGPList>("SELECT DISTINCT DesignNo FROM OProductGPList ORDER BY DesignNo").ToList().Select(x => x.DesignNo).ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return result;
        }

        /// <summary>
        /// Returns the DesignNo of the row whose ID equals FSID. With no match, FirstOrDefault
        /// yields null, reading DesignNo throws, and the catch leaves the empty string as the
        /// result.
        /// </summary>
        public string GetOProductDesignCodeList(int FSID)
        {
            var result = string.Empty;
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        result = db.Query<OProductGPList>(string.Format("SELECT DesignNo FROM OProductGPList WHERE ID = {0} LIMIT 1", FSID)).ToList().FirstOrDefault().DesignNo;
                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return result;
        }

        public bool IsValidProduct(string DesignNo)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        // Counts rows with the given DesignNo, whether active or not. A null
                        // DesignNo is matched as an empty string.
                        int count = db.ExecuteScalar<int>("SELECT COUNT(1) FROM OProductGPList Where DesignNo = ?", DesignNo ?? string.Empty);
                        db.Commit();
                        // Returning from inside the using and lock blocks still disposes the
                        // connection and releases the lock. The transaction has already been
                        // committed above.
                        if (count > 0)
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {

            }
            // Reached both when no row matched and when the query threw, so a failure reads as an
            // invalid product.
            return false;
        }

        public List<string> GetOProductDesignNoList(string DesignCode)
        {
            var result = new List<string>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        // Returns the distinct DesignNo values under one DesignCode, sorted
                        // ascending. A null code is matched as an empty string.
                        result = db.Query<OProductGPList>("SELECT DISTINCT DesignNo FROM OProductGPList WHERE DesignCode = ? ORDER BY DesignNo", DesignCode ?? string.Empty).ToList().Select(x => x.DesignNo).ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return result;
        }

        /// <summary>
        /// Builds one SELECT over OProductGPList from optional filters. By default it returns at
        /// most 500 rows; Get500 false removes the cap. A positive ProductField takes precedence
        /// over Favorites and Recent. The SelectedCategory flag is always required. Brand and
        /// category type filters apply only for positive IDs, and the user's brand list applies
        /// only when a user record is found.
        /// </summary>
        public List<OProductGPList> GetOProductGPListBrandCategoryTypeWise(int CategortyTypeID, int BrandCollectionID, int ProductField, bool Favorites, bool Recent, int sortOrder, bool Get500 = true)
        {
            var result = new List<OProductGPList>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath, true))
                    {
                        if (!db.IsInTransaction)
                            db.BeginTransaction();

                        // The limit is appended after any ORDER BY, which is the order SQLite
                        // requires.
                        string LIMIT = string.Empty;
                        if (Get500)
                            LIMIT = " Limit 500 ";

                        string OrderOtion = "";

                        // For example, sortOrder 2 gives " Order By Weight " and 3 gives " Order
                        // By Weight DESC ". An unmatched value leaves OrderOtion empty.
                        switch (sortOrder)
                        {
                            case SortByDateNewest:
                                OrderOtion = " Order By UpdatedDate ";
                                break;
                            case SortByDateOldest:
                                OrderOtion = " Order By UpdatedDate DESC ";
                                break;
                            case SortByWeightNewest:
                                OrderOtion = " Order By Weight ";
                                break;
                            case SortByWeightOldest:
                                OrderOtion = " Order By Weight DESC ";
                                break;
                            case SortByDesignCodeNewest:
                                OrderOtion = " Order By DesignNo ";
                                break;
                            case SortByDesignCodeOldest:
                                OrderOtion = " Order By DesignNo DESC ";
                                break;
                        }

                        // Every fragment begins with AND because it is appended after the fixed
                        // ForApp and IsActive conditions.
                        var WHEREOPTION = string.Empty;

                        // The branches are exclusive: ProductField wins over Favorites, which wins
                        // over Recent. A positive ProductField that matches none of the four
                        // constants adds no filter and keeps the sortOrder ordering.
                        if (ProductField > 0)
                        {
                            if (ProductField == ProductField_IsNewArrival)
                            {
                                OrderOtion = " ORDER BY OrderNo ";
                                WHEREOPTION += " AND IsFeatured = 1 ";
                            }
                            else if (ProductField == ProductField_IsMostEnquired)
                            {
                                OrderOtion = " ORDER BY OrderNo ";
                                WHEREOPTION += " AND MostPopular = 1 ";
                            }
                            else if (ProductField == ProductField_IsMostViewed)
                            {
                                OrderOtion = " ORDER BY OrderNo ";
                                WHEREOPTION += " AND NewArrival = 1 ";
                            }
                            else if (ProductField == ProductField_IsSpecial)
                            {
                                // This case keeps only rows with a non-empty Extra1. A NULL Extra1
                                // also fails the != '' test in SQL, so those rows are left out as
                                // well.
                                OrderOtion = " ORDER BY Extra1, DesignNo ";
                                WHEREOPTION += " AND Extra1 != '' ";
                            }
                        }
                        else if (Favorites)
                        {
                            WHEREOPTION += " AND IsFavorite = 1 ";
                        }
                        else if (Recent)
                        {
                            WHEREOPTION += " AND IsRecent = 1 ";
                        }

                        // GlobalVariable.SelectedCategory is inserted as a column name. It must
                        // name an existing OProductGPList column; otherwise the query fails and an
                        // empty list is returned.
                        WHEREOPTION += " AND " + GlobalVariable.SelectedCategory + " = 1 ";

                        // Only a positive ID filters; zero or a negative value adds no brand
                        // restriction from this argument.
                        if (BrandCollectionID > 0)
                            WHEREOPTION += " AND BrandID = " + BrandCollectionID + " ";

                        if (CategortyTypeID > 0)
                            WHEREOPTION += " AND OrnamentCategoryTypeID = " + CategortyTypeID + " ";

                        // Looks up the logged-in user through GetAppUser while this thread still
                        // holds collisionLock. A user's Extra3 text is placed inside an IN list,
                        // so it must form a valid value list such as 3,7 for the query to parse.
                        var loginUser = GetAppUser(GlobalVariable.commanRequest.UserID).FirstOrDefault();

                        // Without a user record, no brand-list filter is added at all.
                        if(loginUser != null)
                            WHEREOPTION += " AND BrandID IN (" + loginUser.Extra3 + ") ";


                        // ID and IsActive are qualified because the joined FavouriteData table has
                        // columns with the same names. The selected IsFavorite is 1 whenever a
                        // FavouriteData row exists for the product. Only the listed columns are
                        // read, so other properties keep their defaults. For example, ProductField
                        // 0, Favorites true, BrandCollectionID 5, CategortyTypeID 0 and sortOrder
                        // 2 append " AND IsFavorite = 1 AND <SelectedCategory> = 1 AND BrandID = 5
                        // ", the user brand filter, then " Order By Weight " and " Limit 500 ".
                        result = db.Query<OProductGPList>("Select OProductGPList.ID, WDC, DesignNo, Rating, ImageName, Weight, Weight2, Weight3, CASE WHEN FavouriteData.ProductID IS NULL THEN 0 ELSE 1 END AS IsFavorite, DesignCode, MetalColorID, Kt, BrandID, OrnamentCategoryTypeID, OrnamentCategorySubTypeID, OrnamentCollectionTypeID, OCLSID, ToneID, UpdatedDate, Size, InchAaniName, SettingTypeID, ShapeID, SpecialRemark From OProductGPList LEFT JOIN FavouriteData ON FavouriteData.ProductID = OProductGPList.ID WHERE ForApp = 1 And OProductGPList.IsActive = 1 " + WHEREOPTION + " " + OrderOtion + " " + LIMIT).ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            // Returns an empty list when any step above throws, including the GetAppUser lookup.
            return result;
        }

        #endregion
    }
}
