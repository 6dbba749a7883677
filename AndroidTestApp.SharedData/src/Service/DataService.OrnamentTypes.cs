/*
 * Stores and reads ornament lookup data in the SQLite database at DBpath through sqlite-net:
 * master data entries and their types, ornament category types and subtypes, collection types and
 * subtypes, and a per-category scroll position kept on the category type rows. Every public method
 * takes the shared collisionLock, opens its own short-lived connection, runs its work inside one
 * transaction and commits before the connection is disposed, so calls from different threads run
 * one at a time. Exceptions are caught and dropped: writers return with no effect reported, and
 * readers return an empty list or 0. UpdateLastScrollPosition calls GetLastScrollPosition while it
 * holds the lock, which works because a C# lock can be re-entered by the thread that holds it.
 */
using AndroidTestApp.SharedData.Models;
using SQLite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace AndroidTestApp.SharedData.Service
{
    public partial class DataService
    {
        /// <summary>
        /// Deletes the OMasterDataList row whose primary key equals ID. With the default of -1,
        /// only a row keyed -1 would match, so callers need to pass a real key. Any failure is
        /// swallowed, and the caller cannot tell whether a row was removed.
        /// </summary>
        public void RemoveOMasterDataList(int ID = -1)
        {
            try
            {
                // The lock stays held across opening, writing and committing, so no other method
                // of this class reaches the database file in between.
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        // A newly opened connection has no transaction yet, so one is started here
                        // and closed by the commit below.
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.Delete<OMasterDataList>(ID);
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// Removes every OMasterDataList row in a single transaction. The table itself is kept.
        /// </summary>
        public void ClearOMasterDataList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.DeleteAll<OMasterDataList>();
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// Returns the active master data entries whose type is an active OMasterDataTypeList row
        /// named TypeName, sorted by Name. Both tables are read in full and joined in memory on
        /// MasterDataTypeID equal to the type's ID. As a result, an active entry whose type is
        /// inactive or missing is left out. Example: with types {ID 3, "Metal", active} and {ID 4,
        /// "Stone", inactive}, "Metal" returns the active entries that have MasterDataTypeID 3, and
        /// "Stone" returns an empty list.
        /// </summary>
        public List<OMasterDataList> GetMasterDataList(string TypeName)
        {
            // Starts as an empty list so that a failure anywhere below still hands the caller an
            // empty list rather than null.
            List<OMasterDataList> data = new List<OMasterDataList>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        // The transaction spans both table reads, so the join sees one consistent
                        // state of the database.
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }

                        var result = db.Table<OMasterDataList>().Where(x => x.IsActive == true).ToList();
                        var resultMasterType = db.Table<OMasterDataTypeList>().Where(x => x.IsActive == true).ToList();
                        // The name filter uses C# string equality, so "metal" does not match a
                        // type stored as "Metal".
                        data = (from md in result join mdt in resultMasterType on md.MasterDataTypeID equals mdt.ID select new { md = md, mdt = mdt }).Where(x => x.mdt.MasterDataTypeName == TypeName).Select(x => x.md).OrderBy(x => x.Name).ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
            return data;
        }

        /// <summary>
        /// Upserts each type row by primary key with INSERT OR REPLACE. An existing row with the
        /// same key is replaced as a whole; otherwise a new row is added. Each item has its own
        /// try, so an item that throws is skipped and the remaining ones are still written and
        /// committed together. A null list returns before the lock is taken.
        /// </summary>
        public void SaveOMasterDataTypeList(List<OMasterDataTypeList> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        foreach (var item in data)
                        {
                            try
                            {
                                // Replacing rewrites every column from the incoming object, so
                                // fields left at their defaults in the item overwrite the stored
                                // values.
                                db.InsertOrReplace(item);
                            }
                            catch (Exception exp)
                            {

                            }
                        }

                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }

        /// <summary>
        /// Upserts a single type row by primary key in its own transaction. A null argument does
        /// nothing.
        /// </summary>
        public void SaveOMasterDataTypeList(OMasterDataTypeList data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.InsertOrReplace(data, typeof(OMasterDataTypeList));
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// With ID above 0, returns the active row with that ID. With 0 or a negative ID, it
        /// returns every active type. No ORDER BY is given, so the order is whatever SQLite yields.
        /// Example: ID 7 gives the active type 7, or an empty list if that type is inactive or
        /// absent.
        /// </summary>
        public List<OMasterDataTypeList> GetOMasterDataTypeList(int ID = -1)
        {
            List<OMasterDataTypeList> _data = new List<OMasterDataTypeList>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        if (ID > 0)
                        {
                            _data = db.Query<OMasterDataTypeList>(string.Format("Select * From OMasterDataTypeList WHERE IsActive = 1 AND ID = {0}", ID)).ToList();
                        }
                        else
                        {
                            _data = db.Query<OMasterDataTypeList>("Select * From OMasterDataTypeList WHERE IsActive = 1").ToList();
                        }
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
            return _data;
        }
        /// <summary>
        /// Deletes the type with primary key ID. Master data entries that still point at it through
        /// MasterDataTypeID stay stored, but GetMasterDataList stops returning them because the
        /// join no longer finds their type.
        /// </summary>
        public void RemoveOMasterDataTypeList(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.Delete<OMasterDataTypeList>(ID);
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// Empties the type table. Afterwards GetMasterDataList returns an empty list for every
        /// TypeName, since the join has no types to match.
        /// </summary>
        public void ClearOMasterDataTypeList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.DeleteAll<OMasterDataTypeList>();
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// Upserts ornament category subtypes one by one by primary key, using the same pattern as
        /// the master data type saver. An item that throws is skipped, and everything else commits
        /// together.
        /// </summary>
        public void SaveOOrnamentCategorySubTypeList(List<OOrnamentCategorySubTypeList> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        foreach (var item in data)
                        {
                            try
                            {
                                db.InsertOrReplace(item);
                            }
                            catch (Exception exp)
                            {

                            }
                        }

                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }

        /// <summary>
        /// Upserts one subtype by primary key. Null input is ignored.
        /// </summary>
        public void SaveOOrnamentCategorySubTypeList(OOrnamentCategorySubTypeList data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.InsertOrReplace(data, typeof(OOrnamentCategorySubTypeList));
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// With ID above 0, returns the active subtype with that ID; otherwise it returns all
        /// active subtypes. Both queries sort by Name in SQL.
        /// </summary>
        public List<OOrnamentCategorySubTypeList> GetOOrnamentCategorySubTypeList(int ID = -1)
        {
            List<OOrnamentCategorySubTypeList> _data = new List<OOrnamentCategorySubTypeList>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        if (ID > 0)
                        {
                            _data = db.Query<OOrnamentCategorySubTypeList>(string.Format("Select * From OOrnamentCategorySubTypeList WHERE IsActive = 1 AND ID = {0} ORDER BY Name", ID)).ToList();
                        }
                        else
                        {
                            _data = db.Query<OOrnamentCategorySubTypeList>("Select * From OOrnamentCategorySubTypeList WHERE IsActive = 1 ORDER BY Name").ToList();
                        }
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
            return _data;
        }
        /// <summary>
        /// Deletes the subtype with primary key ID. The default of -1 only matches a row keyed -1.
        /// </summary>
        public void RemoveOOrnamentCategorySubTypeList(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.Delete<OOrnamentCategorySubTypeList>(ID);
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// Removes all subtype rows in one transaction.
        /// </summary>
        public void ClearOOrnamentCategorySubTypeList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.DeleteAll<OOrnamentCategorySubTypeList>();
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// Stores ornament category types in one of two modes. With IsFirstTime, the table is
        /// emptied and the whole list is bulk-inserted, so rows missing from data are gone
        /// afterwards. Otherwise rows are matched on Code, BrandID and CatalogueCollectionTypeID
        /// together rather than on ID. Each stored match receives only ImageName and IsActive from
        /// the incoming item and keeps its other columns, LastPosition included. An unmatched item
        /// is inserted. This path has no per-item try, so an exception ends the loop for the items
        /// that follow.
        /// </summary>
        public void SaveOOrnamentCategoryTypeList(List<OOrnamentCategoryTypeList> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        if (IsFirstTime)
                        {
                            db.DeleteAll<OOrnamentCategoryTypeList>();
                            db.InsertAll((IEnumerable)data, typeof(OOrnamentCategoryTypeList), true);
                        }
                        else
                        {
                            foreach (var item in data)
                            {
                                // The three values are bound as ? parameters. Several stored rows
                                // can match, and every one of them is updated. Example: an
                                // incoming item with Code "R1", BrandID 2 and
                                // CatalogueCollectionTypeID 5 refreshes ImageName and IsActive on
                                // all stored rows with those three values, and it is inserted only
                                // when no such row exists.
                                var dataadd = db.Query<OOrnamentCategoryTypeList>("SELECT * FROM OOrnamentCategoryTypeList WHERE Code = ? AND BrandID = ? AND CatalogueCollectionTypeID = ?", item.Code, item.BrandID, item.CatalogueCollectionTypeID).ToList();
                                if (dataadd != null && dataadd.Count > 0)
                                {
                                    foreach (var item1 in dataadd)
                                    {
                                        item1.ImageName = item.ImageName;
                                        item1.IsActive = item.IsActive;
                                        db.Update(item1, typeof(OOrnamentCategoryTypeList));
                                    }
                                }
                                else
                                {
                                    db.Insert(item, typeof(OOrnamentCategoryTypeList));
                                }
                                db.Commit();
                            }
                        }
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }

        /// <summary>
        /// Inserts when ID is below 1, which treats the row as new, and updates by primary key
        /// otherwise. Example: ID 0 adds a new row, while ID 12 overwrites row 12. If row 12 does
        /// not exist, the update changes nothing and no insert follows.
        /// </summary>
        public void SaveOOrnamentCategoryTypeList(OOrnamentCategoryTypeList data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        if (data.ID < 1)
                        {
                            db.Insert(data, typeof(OOrnamentCategoryTypeList));
                        }
                        else
                        {
                            db.Update(data, typeof(OOrnamentCategoryTypeList));
                        }
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// Runs one of two different queries. With ID above 0, it returns the active rows for that
        /// catalogue and brand whose OrnamentCategoryTypeID (not the ID column) equals ID and whose
        /// CatalogueCategoryTypeCode is 'CZ'. With ID 0 or below, it returns every active row of
        /// every catalogue and brand, and CatalogID and BrandID are ignored. Example: (5, 2, 9)
        /// gives the active 'CZ' rows for collection 5, brand 2 and category 9, while (5, 2) with
        /// the default ID returns all active rows.
        /// </summary>
        public List<OOrnamentCategoryTypeList> GetOOrnamentCategoryTypeList(int CatalogID = 0, int BrandID = 0, int ID = -1)
        {
            List<OOrnamentCategoryTypeList> _data = new List<OOrnamentCategoryTypeList>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        if (ID > 0)
                        {
                            _data = db.Query<OOrnamentCategoryTypeList>(string.Format("Select * From OOrnamentCategoryTypeList WHERE IsActive = 1 AND CatalogueCollectionTypeID = {0} AND BrandID = {1} AND OrnamentCategoryTypeID = {2} AND CatalogueCategoryTypeCode = 'CZ' ORDER BY Name", CatalogID, BrandID, ID)).ToList();
                        }
                        else
                        {
                            _data = db.Query<OOrnamentCategoryTypeList>("Select * From OOrnamentCategoryTypeList WHERE IsActive = 1 ORDER BY Name").ToList();
                        }
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
            return _data;
        }
        /// <summary>
        /// Deletes the category type with primary key ID. Here the connection is opened and the
        /// transaction begun before the lock is taken, only the Delete call runs inside the lock,
        /// and the commit happens after the lock is released.
        /// </summary>
        public void RemoveOOrnamentCategoryTypeList(int ID = -1)
        {
            try
            {
                using (var db = new SQLiteConnection(DBpath))
                {
                    if (!db.IsInTransaction)
                    {
                        db.BeginTransaction();
                    }
                    lock (collisionLock)
                    {
                        db.Delete<OOrnamentCategoryTypeList>(ID);
                    }
                    db.Commit();
                }
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// Empties the category type table. This also discards every stored LastPosition, since
        /// those values live on these rows.
        /// </summary>
        public void ClearOOrnamentCategoryTypeList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.DeleteAll<OOrnamentCategoryTypeList>();
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// Toggles LastPosition on the 'CZ' rows for the given category, brand and catalogue. If
        /// the stored position is above 0, it is reset to 0 and the method returns 0. Otherwise
        /// Position is stored and the method returns 1. Example: with 0 stored and Position 25, it
        /// stores 25 and returns 1. A following call with Position 40 reads 25, resets it to 0 and
        /// returns 0, so 40 is not saved.
        /// </summary>
        public int UpdateLastScrollPosition(int CategoryID, int CatalogID, int BrandID, int Position)
        {
            int IsPositionReset = 0;
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        // GetLastScrollPosition takes collisionLock again and opens a second
                        // connection. The re-entrant lock lets this thread through, and the read
                        // finishes before this connection writes anything.
                        if (GetLastScrollPosition(CategoryID, CatalogID, BrandID) > 0)
                        {
                            // Uses the same WHERE clause as GetLastScrollPosition, so the value
                            // just read belongs to one of the rows written here. Every matching
                            // row is updated, not only the first.
                            db.Execute(string.Format("UPDATE OOrnamentCategoryTypeList SET LastPosition = 0 WHERE OrnamentCategoryTypeID = {0} AND BrandID = {1} AND CatalogueCollectionTypeID={2} AND CatalogueCategoryTypeCode = 'CZ'", CategoryID, BrandID, CatalogID));
                            IsPositionReset = 0;
                        }
                        else
                        {
                            db.Execute(string.Format("UPDATE OOrnamentCategoryTypeList SET LastPosition = {0} WHERE OrnamentCategoryTypeID = {1} AND BrandID = {2} AND CatalogueCollectionTypeID={3} AND CatalogueCategoryTypeCode = 'CZ'", Position, CategoryID, BrandID, CatalogID));
                            IsPositionReset = 1;
                        }
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
            return IsPositionReset;
        }
        /// <summary>
        /// Reads LastPosition from one matching 'CZ' row. LIMIT 1 without ORDER BY picks whichever
        /// row SQLite returns first when several rows match. Any exception yields 0, which
        /// UpdateLastScrollPosition treats as no stored position.
        /// </summary>
        public int GetLastScrollPosition(int CategoryID, int CatalogID, int BrandID)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        var _data = db.ExecuteScalar<int>(string.Format("SELECT LastPosition FROM OOrnamentCategoryTypeList WHERE OrnamentCategoryTypeID = {0} AND BrandID = {1} AND CatalogueCollectionTypeID={2} AND CatalogueCategoryTypeCode = 'CZ' LIMIT 1", CategoryID, BrandID, CatalogID));
                        // Commits before returning, so the read transaction is closed before the
                        // using block disposes the connection and the lock is released.
                        db.Commit();
                        return _data;
                    }
                }
            }
            catch (Exception exp)
            {
                return 0;
            }


        }

        /// <summary>
        /// Returns the active category type rows for BrandID, sorted by Name. With CatalogID above
        /// 0, it also filters on CatalogueCollectionTypeID; with 0 or below, it covers every
        /// catalogue of that brand. Unlike GetOOrnamentCategoryTypeList, there is no 'CZ' filter
        /// here. With the default BrandID of -1, only rows whose BrandID is -1 match. DISTINCT *
        /// compares whole rows, so it drops only rows that are identical in every column.
        /// </summary>
        public List<OOrnamentCategoryTypeList> GetOCatTypeCatalogWise(int CatalogID = -1, int BrandID = -1)
        {
            List<OOrnamentCategoryTypeList> _dataOTypeList = new List<OOrnamentCategoryTypeList>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        if (CatalogID > 0)
                        {
                            _dataOTypeList = db.Query<OOrnamentCategoryTypeList>(string.Format("Select DISTINCT * From OOrnamentCategoryTypeList WHERE CatalogueCollectionTypeID = {0} AND BrandID = {1} AND IsActive = 1 ORDER BY Name", CatalogID, BrandID)).ToList();
                        }
                        else
                        {
                            _dataOTypeList = db.Query<OOrnamentCategoryTypeList>(string.Format("Select DISTINCT * From OOrnamentCategoryTypeList WHERE IsActive = 1 AND BrandID = {0} ORDER BY Name", BrandID)).ToList();
                        }
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
            return _dataOTypeList;
        }
        #region OOrnamentCollectionSubTypeList
        /// <summary>
        /// Upserts collection subtypes one by one by primary key. An item that throws is skipped,
        /// the rest commit together, and a null list does nothing.
        /// </summary>
        public void SaveOOrnamentCollectionSubTypeList(List<OOrnamentCollectionSubTypeList> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        foreach (var item in data)
                        {
                            try
                            {
                                db.InsertOrReplace(item);
                            }
                            catch (Exception exp)
                            {

                            }
                        }

                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }

        /// <summary>
        /// Upserts a single collection subtype by primary key in its own transaction. Null input is
        /// ignored.
        /// </summary>
        public void SaveOOrnamentCollectionSubTypeList(OOrnamentCollectionSubTypeList data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.InsertOrReplace(data, typeof(OOrnamentCollectionSubTypeList));
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// With ID above 0, returns the active collection subtype with that ID; otherwise it
        /// returns all active ones. Both results are sorted by Name.
        /// </summary>
        public List<OOrnamentCollectionSubTypeList> GetOOrnamentCollectionSubTypeList(int ID = -1)
        {
            List<OOrnamentCollectionSubTypeList> _data = new List<OOrnamentCollectionSubTypeList>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        if (ID > 0)
                        {
                            _data = db.Query<OOrnamentCollectionSubTypeList>(string.Format("Select * From OOrnamentCollectionSubTypeList WHERE IsActive = 1 AND ID = {0} ORDER BY Name", ID)).ToList();
                        }
                        else
                        {
                            _data = db.Query<OOrnamentCollectionSubTypeList>("Select * From OOrnamentCollectionSubTypeList WHERE IsActive = 1 ORDER BY Name").ToList();
                        }
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
            return _data;
        }

        /// <summary>
        /// Deletes the collection subtype with primary key ID. The default of -1 only matches a row
        /// keyed -1.
        /// </summary>
        public void RemoveOOrnamentCollectionSubTypeList(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.Delete<OOrnamentCollectionSubTypeList>(ID);
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// Removes every collection subtype row in one transaction.
        /// </summary>
        public void ClearOOrnamentCollectionSubTypeList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.DeleteAll<OOrnamentCollectionSubTypeList>();
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }

        #endregion

        #region OOrnamentCollectionTypeList
        /// <summary>
        /// Upserts collection types one by one by primary key with INSERT OR REPLACE. An item that
        /// throws is skipped, the remaining writes commit together, and a null list returns before
        /// the lock is taken.
        /// </summary>
        public void SaveOOrnamentCollectionTypeList(List<OOrnamentCollectionTypeList> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        foreach (var item in data)
                        {
                            try
                            {
                                db.InsertOrReplace(item);
                            }
                            catch (Exception exp)
                            {

                            }
                        }

                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }

        /// <summary>
        /// Upserts one collection type by primary key in its own transaction. Null input does
        /// nothing.
        /// </summary>
        public void SaveOOrnamentCollectionTypeList(OOrnamentCollectionTypeList data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(DBpath))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.InsertOrReplace(data, typeof(OOrnamentCollectionTypeList));
                        db.Commit();
                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
        #endregion
    }
}
