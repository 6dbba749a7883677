/*
 * Keeps a local SQLite store for the app's model types: it builds or rebuilds the whole schema,
 * and for each type it offers save, read, remove-by-key and clear-all methods. Every data method
 * opens a fresh SQLiteConnection on DBpath while holding collisionLock, does its work inside one
 * transaction, and swallows any exception, so failures show up only as missing rows or empty
 * lists. DBpath is set only by CreateDatabase, so CreateDatabase (or TruncateTables, which ends by
 * calling it) has to run before any other method here can reach the database. Reads of the brand
 * collection list are filtered by a comma-separated ID list stored on the current AppUser row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Response;
using SQLite;

namespace AndroidTestApp.SharedData.Service
{
    public partial class DataService
    {
        /// <summary>
        /// Database file path shared by every data method; it stays null until CreateDatabase
        /// assigns it.
        /// </summary>
        string DBpath;

        /// <summary>
        /// Wipes the store by dropping every listed table and then rebuilding the schema through
        /// CreateDatabase, which also points DBpath at the given path. Any exception is swallowed;
        /// if a drop throws, the tables dropped before it stay gone and CreateDatabase is not
        /// reached.
        /// </summary>
        public void TruncateTables(string path)
        {
            try
            {
                // Connects on the path argument, not DBpath, so this works even before
                // CreateDatabase has ever run.
                using (var conn = new SQLiteConnection(path))
                {
                    // DropTable removes the table along with its rows; the drop order does not
                    // matter here because everything is recreated afterwards.
                    conn.DropTable<AppUser>();
                    conn.DropTable<OBrandCatalogueCategoryMappingList>();
                    conn.DropTable<OCatalogueCategoryCollectionMappingList>();
                    conn.DropTable<OBrandCollectionTypeList>();
                    conn.DropTable<OBrandCatalogueCollectionMappingList>();
                    conn.DropTable<OOrnamentCategoryBrandMappingList>();
                    conn.DropTable<OOrnamentCategoryMappingList>();
                    conn.DropTable<OOrnamentCollectionCategoryMappingList>();
                    conn.DropTable<OOrnamentCollectionMappingList>();
                    conn.DropTable<OCatalogueCategoryTypeList>();
                    conn.DropTable<OCatalogueCollectionTypeList>();
                    conn.DropTable<ODesignCodeList>();
                    conn.DropTable<OMasterDataList>();
                    conn.DropTable<OMasterDataTypeList>();
                    conn.DropTable<OOrnamentCategorySubTypeList>();
                    conn.DropTable<OOrnamentCategoryTypeList>();
                    conn.DropTable<OOrnamentCollectionSubTypeList>();
                    conn.DropTable<OOrnamentCollectionTypeList>();
                    conn.DropTable<ODeletedRefList>();
                    conn.DropTable<OProductFSList>();
                    conn.DropTable<ImageFile>();
                    conn.DropTable<OProductGPList>();
                    conn.DropTable<CartItem>();
                    conn.DropTable<Order>();
                    conn.DropTable<OrderItem>();
                    conn.DropTable<OrderDetail>();
                    conn.DropTable<OWebCatalogueList>();
                    conn.DropTable<ProductDisplayCategory>();
                    conn.DropTable<ImageList>();
                    conn.DropTable<OCBSizeData>();
                    conn.DropTable<OCustomerPartyForm>();
                    conn.DropTable<ParchuranOrder>();
                    conn.DropTable<ContactAboutUs>();
                    conn.DropTable<WebNews>();
                    conn.DropTable<FavouriteData>();
                    conn.DropTable<RecentData>();
                    conn.DropTable<ParchuranOrderPartyName>();
                    conn.DropTable<PCOrder>();
                    conn.DropTable<PCOrderItem>();
                    conn.DropTable<ReceivedParchuran>();
                    conn.DropTable<ExhibitionOrder>();
                    conn.DropTable<ExOrderDetail>();
                    conn.DropTable<OExhItem>();
                    conn.DropTable<OExhImages>();
                    conn.DropTable<OrderImages>();
                    // TestDataApp is created by CreateDatabase but is not in this drop list, so
                    // its table and rows survive a truncate.
                    conn.DropTable<FailedImages>();
                }
                // Rebuilding here leaves every dropped table present again, empty, and sets DBpath
                // to this path; the returned status string is ignored.
                this.CreateDatabase(path);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Points DBpath at the given file and makes sure a table exists for each model type, then
        /// returns "Database created", or the exception message if anything fails. Callers can tell
        /// the outcome only by comparing that string.
        /// </summary>
        public string CreateDatabase(string path)
        {
            try
            {
                // Assigned before connecting, so DBpath keeps this path even when table creation
                // later throws.
                DBpath = path;
                using (var conn = new SQLiteConnection(DBpath))
                {
                    // sqlite-net's CreateTable creates the table if it is missing and otherwise
                    // keeps its rows, adding any new mapped columns, so calling this on an
                    // existing database is harmless.
                    conn.CreateTable<AppUser>();
                    conn.CreateTable<OBrandCatalogueCategoryMappingList>();
                    conn.CreateTable<OCatalogueCategoryCollectionMappingList>();
                    conn.CreateTable<OBrandCollectionTypeList>();
                    conn.CreateTable<OBrandCatalogueCollectionMappingList>();
                    conn.CreateTable<OOrnamentCategoryBrandMappingList>();
                    conn.CreateTable<OOrnamentCategoryMappingList>();
                    conn.CreateTable<OOrnamentCollectionCategoryMappingList>();
                    conn.CreateTable<OOrnamentCollectionMappingList>();
                    conn.CreateTable<OCatalogueCategoryTypeList>();
                    conn.CreateTable<OCatalogueCollectionTypeList>();
                    conn.CreateTable<ODesignCodeList>();
                    conn.CreateTable<OMasterDataList>();
                    conn.CreateTable<OMasterDataTypeList>();
                    conn.CreateTable<OOrnamentCategorySubTypeList>();
                    conn.CreateTable<OOrnamentCategoryTypeList>();
                    conn.CreateTable<OOrnamentCollectionSubTypeList>();
                    conn.CreateTable<OOrnamentCollectionTypeList>();
                    conn.CreateTable<ODeletedRefList>();
                    conn.CreateTable<OProductFSList>();
                    conn.CreateTable<ImageFile>();
                    conn.CreateTable<OProductGPList>();
                    conn.CreateTable<CartItem>();
                    conn.CreateTable<Order>();
                    conn.CreateTable<OrderItem>();
                    conn.CreateTable<OrderDetail>();
                    conn.CreateTable<OWebCatalogueList>();
                    conn.CreateTable<ProductDisplayCategory>();
                    conn.CreateTable<ImageList>();
                    conn.CreateTable<OCBSizeData>();
                    conn.CreateTable<OCustomerPartyForm>();
                    conn.CreateTable<ParchuranOrder>();
                    conn.CreateTable<ContactAboutUs>();
                    conn.CreateTable<WebNews>();
                    conn.CreateTable<FavouriteData>();
                    conn.CreateTable<RecentData>();
                    conn.CreateTable<ParchuranOrderPartyName>();
                    conn.CreateTable<PCOrder>();
                    conn.CreateTable<PCOrderItem>();
                    conn.CreateTable<ReceivedParchuran>();
                    conn.CreateTable<ExhibitionOrder>();
                    conn.CreateTable<ExOrderDetail>();
                    conn.CreateTable<OExhItem>();
                    conn.CreateTable<OExhImages>();
                    conn.CreateTable<OrderImages>();
                    // Created here only; TruncateTables never drops it.
                    conn.CreateTable<TestDataApp>();
                    conn.CreateTable<FailedImages>();
                }
                return "Database created";
            }
            catch (Exception ex)
            {
                // The failure message goes back as the return value, in the same string slot as
                // the success text.
                return ex.Message;
            }
        }

        #region AppUser

        /// <summary>
        /// Inserts or replaces every AppUser in the list inside a single transaction, so one commit
        /// covers the whole batch.
        /// </summary>
        public void SaveAppUser(List<AppUser> data)
        {
            try
            {
                // A null list is ignored; an empty list still opens a connection and commits an
                // empty transaction.
                if (data == null) return;
                // collisionLock makes sure only one of these methods touches the database at a
                // time; the same lock object guards every data method in this class.
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        // Each call opens a new connection, so the transaction begun here covers
                        // only the work done in this call.
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        // Each row has its own try, so a row that fails to save is skipped and the
                        // rest are still committed. Rows with the same primary key replace one
                        // another, so the last one in the list wins.
                        data.ForEach(c => { try { conn.InsertOrReplace(c); } catch (Exception ex) { } });
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Inserts or replaces one AppUser, keyed by its primary key; a null argument does nothing.
        /// </summary>
        public void SaveAppUser(AppUser data)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        // Passing typeof(AppUser) makes the mapping use the declared type rather
                        // than the object's runtime type.
                        conn.InsertOrReplace(data, typeof(AppUser));
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the AppUser rows, or only those whose UserID equals ID when ID is positive. On
        /// any failure the caller gets an empty list instead of an exception.
        /// </summary>
        public List<AppUser> GetAppUser(int ID = -1)
        {
            List<AppUser> orders = new List<AppUser>();
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        // Only positive IDs filter, so 0 or the default -1 returns every row. The
                        // ID is an int, so formatting it into the SQL text produces only digits.
                        if (ID > 0)
                            orders = (conn.Query<AppUser>(string.Format("Select * From AppUser Where UserID = {0}", ID))).ToList<AppUser>();
                        else
                            orders = (conn.Query<AppUser>("Select * From AppUser")).ToList<AppUser>();
                        // The read runs inside a transaction like the writes; the commit just ends
                        // it.
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return orders;
        }

        /// <summary>
        /// Deletes the AppUser whose primary key equals ID; the default -1 removes a row only if
        /// one is keyed -1.
        /// </summary>
        public void RemoveAppUser(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        // Delete<T> matches on the mapped primary key, which may be a different
                        // column from the UserID used by GetAppUser.
                        conn.Delete<AppUser>(ID);
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Empties the AppUser table but keeps the table itself, unlike TruncateTables.
        /// </summary>
        public void ClearAppUser()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        conn.DeleteAll<AppUser>();
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region OBrandCatalogueCategoryMappingList

        /// <summary>
        /// Batch insert-or-replace for catalogue category mapping rows. Each row is tried on its
        /// own, and all the rows that succeed are committed together. IsFirstTime does not change
        /// what this does.
        /// </summary>
        public void SaveOBrandCatalogueCategoryMappingList(List<OBrandCatalogueCategoryMappingList> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        data.ForEach(c => { try { conn.InsertOrReplace(c); } catch (Exception ex) { } });
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Inserts or replaces a single mapping row under its primary key; null is ignored.
        /// </summary>
        public void SaveOBrandCatalogueCategoryMappingList(OBrandCatalogueCategoryMappingList data)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        conn.InsertOrReplace(data, typeof(OBrandCatalogueCategoryMappingList));
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns all catalogue category mapping rows, or the row with a matching ID column when
        /// ID is positive; errors give an empty list.
        /// </summary>
        public List<OBrandCatalogueCategoryMappingList> GetOBrandCatalogueCategoryMappingList(int ID = -1)
        {
            List<OBrandCatalogueCategoryMappingList> orders = new List<OBrandCatalogueCategoryMappingList>();
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        // The filter uses the ID column, whereas the AppUser read filters on
                        // UserID.
                        if (ID > 0)
                            orders = (conn.Query<OBrandCatalogueCategoryMappingList>(string.Format("Select * From OBrandCatalogueCategoryMappingList Where ID = {0}", ID))).ToList<OBrandCatalogueCategoryMappingList>();
                        else
                            orders = (conn.Query<OBrandCatalogueCategoryMappingList>("Select * From OBrandCatalogueCategoryMappingList")).ToList<OBrandCatalogueCategoryMappingList>();
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return orders;
        }

        /// <summary>
        /// Deletes the mapping row with this primary key inside its own transaction; errors are
        /// swallowed.
        /// </summary>
        public void RemoveOBrandCatalogueCategoryMappingList(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        conn.Delete<OBrandCatalogueCategoryMappingList>(ID);
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Deletes all catalogue category mapping rows; the table stays in place.
        /// </summary>
        public void ClearOBrandCatalogueCategoryMappingList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        conn.DeleteAll<OBrandCatalogueCategoryMappingList>();
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region OCatalogueCategoryCollectionMappingList

        /// <summary>
        /// Batch insert-or-replace for category-to-collection mapping rows, one try per row and one
        /// commit for the batch.
        /// </summary>
        public void SaveOCatalogueCategoryCollectionMappingList(List<OCatalogueCategoryCollectionMappingList> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        data.ForEach(c => { try { conn.InsertOrReplace(c); } catch (Exception ex) { } });
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Inserts or replaces one category-to-collection mapping row; null is ignored.
        /// </summary>
        public void SaveOCatalogueCategoryCollectionMappingList(OCatalogueCategoryCollectionMappingList data)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        conn.InsertOrReplace(data, typeof(OCatalogueCategoryCollectionMappingList));
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Reads category-to-collection mappings, all of them or the one with ID when ID is
        /// positive.
        /// </summary>
        public List<OCatalogueCategoryCollectionMappingList> GetOCatalogueCategoryCollectionMappingList(int ID = -1)
        {
            List<OCatalogueCategoryCollectionMappingList> orders = new List<OCatalogueCategoryCollectionMappingList>();
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        // Positive ID selects on the ID column; zero or negative returns the whole
                        // table.
                        if (ID > 0)
                            orders = (conn.Query<OCatalogueCategoryCollectionMappingList>(string.Format("Select * From OCatalogueCategoryCollectionMappingList Where ID = {0}", ID))).ToList<OCatalogueCategoryCollectionMappingList>();
                        else
                            orders = (conn.Query<OCatalogueCategoryCollectionMappingList>("Select * From OCatalogueCategoryCollectionMappingList")).ToList<OCatalogueCategoryCollectionMappingList>();
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return orders;
        }

        /// <summary>
        /// Removes one category-to-collection mapping by primary key; a missing key leaves the
        /// table unchanged.
        /// </summary>
        public void RemoveOCatalogueCategoryCollectionMappingList(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        conn.Delete<OCatalogueCategoryCollectionMappingList>(ID);
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Clears every category-to-collection mapping row under the shared lock.
        /// </summary>
        public void ClearOCatalogueCategoryCollectionMappingList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        conn.DeleteAll<OCatalogueCategoryCollectionMappingList>();
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region OBrandCollectionTypeList

        /// <summary>
        /// Batch insert-or-replace for brand collection types. This method applies no IsActive or
        /// user filtering, so rows are stored exactly as given and are filtered only when read.
        /// </summary>
        public void SaveOBrandCollectionTypeList(List<OBrandCollectionTypeList> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        data.ForEach(c => { try { conn.InsertOrReplace(c); } catch (Exception ex) { } });
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Inserts or replaces one brand collection type row; null is ignored.
        /// </summary>
        public void SaveOBrandCollectionTypeList(OBrandCollectionTypeList data)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        conn.InsertOrReplace(data, typeof(OBrandCollectionTypeList));
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the active brand collection types sorted by Name. When a positive ID is given,
        /// it returns only that active row. Otherwise the list is narrowed to the IDs allowed in
        /// the current user's Extra3 field, if that user's AppUser row exists.
        /// </summary>
        public List<OBrandCollectionTypeList> GetOBrandCollectionTypeList(int ID = -1)
        {
            List<OBrandCollectionTypeList> orders = new List<OBrandCollectionTypeList>();
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        // GetAppUser takes collisionLock again on this same thread, which is
                        // allowed because C# locks are reentrant. It opens its own second
                        // connection while this one's transaction is still open. The user comes
                        // from GlobalVariable.commanRequest.UserID.
                        var imgData = GetAppUser(GlobalVariable.commanRequest.UserID).FirstOrDefault();
                        // PID collects the extra SQL text and PIDArgs the values bound to it, so
                        // the allowed IDs are passed as parameters instead of being pasted into
                        // the query.
                        var PID = string.Empty;
                        var PIDArgs = new List<object>();
                        // With no matching AppUser, PID stays empty and all active rows are
                        // returned without any ID restriction.
                        if (imgData != null)
                        {
                            // Extra3 is split on commas, trimmed, and stripped of blank parts; for
                            // example "3, 7,,9" gives "3", "7", "9". A null Extra3 is treated as
                            // empty.
                            var allowedIds = (imgData.Extra3 ?? string.Empty).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
                            PIDArgs.AddRange(allowedIds);
                            // For the example above this appends " AND ID IN (?,?,?) ", one
                            // placeholder per allowed ID. If Extra3 yields no IDs the list becomes
                            // "IN ()", which SQLite accepts and which matches no row.
                            PID = PID + " AND ID IN (" + string.Join(",", allowedIds.Select(s => "?")) + ") ";
                        }

                        // A positive ID ignores the Extra3 restriction and returns only that row,
                        // and only if it is active. Any other ID uses the active filter, the
                        // allowed-ID clause and its bound arguments.
                        if (ID > 0)
                            orders = (conn.Query<OBrandCollectionTypeList>(string.Format("Select * From OBrandCollectionTypeList Where ID = {0} And IsActive = 1 ORDER BY Name", ID))).ToList<OBrandCollectionTypeList>();
                        else
                            orders = (conn.Query<OBrandCollectionTypeList>("Select * From OBrandCollectionTypeList Where IsActive = 1 " + PID + " ORDER BY Name", PIDArgs.ToArray())).ToList<OBrandCollectionTypeList>();
                        // The commit only ends the read transaction; if anything above throws, the
                        // empty list is returned instead.
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return orders;
        }

        /// <summary>
        /// Removes one brand collection type by primary key, whether or not it is active.
        /// </summary>
        public void RemoveOBrandCollectionTypeList(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        conn.Delete<OBrandCollectionTypeList>(ID);
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Deletes every brand collection type row, active or not.
        /// </summary>
        public void ClearOBrandCollectionTypeList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        conn.DeleteAll<OBrandCollectionTypeList>();
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region OBrandCatalogueCollectionMappingList

        /// <summary>
        /// Batch insert-or-replace for brand catalogue collection mapping rows; a failing row is
        /// skipped and the others are committed together.
        /// </summary>
        public void SaveOBrandCatalogueCollectionMappingList(List<OBrandCatalogueCollectionMappingList> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        data.ForEach(c => { try { conn.InsertOrReplace(c); } catch (Exception ex) { } });
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Inserts or replaces one brand catalogue collection mapping row; null is ignored.
        /// </summary>
        public void SaveOBrandCatalogueCollectionMappingList(OBrandCatalogueCollectionMappingList data)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        conn.InsertOrReplace(data, typeof(OBrandCatalogueCollectionMappingList));
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Reads brand catalogue collection mappings with no active or user filter, either all rows
        /// or the one whose ID matches.
        /// </summary>
        public List<OBrandCatalogueCollectionMappingList> GetOBrandCatalogueCollectionMappingList(int ID = -1)
        {
            List<OBrandCatalogueCollectionMappingList> orders = new List<OBrandCatalogueCollectionMappingList>();
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        // Only a positive ID narrows the query to the ID column.
                        if (ID > 0)
                            orders = (conn.Query<OBrandCatalogueCollectionMappingList>(string.Format("Select * From OBrandCatalogueCollectionMappingList Where ID = {0}", ID))).ToList<OBrandCatalogueCollectionMappingList>();
                        else
                            orders = (conn.Query<OBrandCatalogueCollectionMappingList>("Select * From OBrandCatalogueCollectionMappingList")).ToList<OBrandCatalogueCollectionMappingList>();
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return orders;
        }

        /// <summary>
        /// Deletes the brand catalogue collection mapping row with this primary key; exceptions are
        /// swallowed.
        /// </summary>
        public void RemoveOBrandCatalogueCollectionMappingList(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        conn.Delete<OBrandCatalogueCollectionMappingList>(ID);
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Empties the brand catalogue collection mapping table under the shared lock, keeping its
        /// schema.
        /// </summary>
        public void ClearOBrandCatalogueCollectionMappingList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        // DeleteAll removes rows only; dropping the table happens only in
                        // TruncateTables.
                        conn.DeleteAll<OBrandCatalogueCollectionMappingList>();
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion
    }
}
