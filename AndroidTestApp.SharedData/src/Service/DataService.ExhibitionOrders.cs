/*
 * Stores and reads received-order records, exhibition orders and order details, exhibition items
 * and images, product brand lists, test user records and failed image names in the SQLite database
 * at DBpath through sqlite-net. Each method takes the static collisionLock, opens its own
 * SQLiteConnection and disposes it on exit, so calls from different threads run one after another
 * and no connection is shared between calls. Most methods run their statements inside a
 * transaction and commit it at the end; an exception that escapes before Commit leaves the
 * transaction open when the connection closes, and SQLite rolls it back. Every exception is caught
 * and swallowed, so a writer returns with nothing committed and a reader returns an empty list, 0
 * or false, which callers cannot tell apart from an empty table. The Save methods come in list and
 * single-object forms, and these differ in how they treat rows that are already stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidTestApp.SharedData.Models;
using SQLite;
namespace AndroidTestApp.SharedData.Service
{
    public partial class DataService
    {

        /// <summary>
        /// Static, so one lock object is shared by all DataService instances. Every method in this
        /// file holds it for its whole open, transaction and commit sequence, so two threads never
        /// write through separate connections at the same moment.
        /// </summary>
        private static object collisionLock = new object();

        /// <summary>
        /// Removes every ParchuranOrderPartyName row whose PartyName and Type both match. For
        /// example, ("X", 1) leaves the rows of "X" with Type 2 in place. When nothing matches,
        /// nothing is deleted and nothing is reported.
        /// </summary>
        public void DeleteParchuranOrderPartyName(string partyName, int Type)
        {
            try
            {
                lock (collisionLock)
                {

                    // The true argument is sqlite-net's storeDateTimeAsTicks flag, so DateTime
                    // values are bound and read as tick counts. The using disposes the connection
                    // on every exit path, including a return or an exception.
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        // A newly opened connection is never already in a transaction, so this
                        // branch always begins one. The same guard recurs in every method below.
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        // A DELETE produces no result row, so ExecuteScalar here only serves to
                        // run the statement and bind the two parameters in order.
                        sqLiteConnection.ExecuteScalar<int>("DELETE FROM ParchuranOrderPartyName WHERE PartyName = ? AND Type = ?", partyName, Type);
                        // If the delete throws, this Commit is skipped. Disposing the connection
                        // then closes it with the transaction still open, and SQLite discards the
                        // change.
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Upserts a batch of ReceivedParchuran records in one transaction. A null list returns at
        /// once, and an empty list opens and commits a transaction that writes nothing.
        /// </summary>
        public void SaveReceivedParchuran(List<ReceivedParchuran> data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        foreach (var item in data)
                        {
                            // A failing row is skipped and the rest are still committed.
                            try
                            {
                                // InsertOrReplace replaces a conflicting stored row with every
                                // field of item, so a record that is sent again fully overwrites
                                // the stored version instead of merging with it.
                                sqLiteConnection.InsertOrReplace(item, typeof(ReceivedParchuran));
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // A single commit covers the whole batch, so the rows that were written
                        // all become visible together.
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Saves one ReceivedParchuran keyed by LivePOrderGuid. A guid that is already stored only
        /// has its ReceivedDate refreshed, while a guid not yet stored is written with all its
        /// fields.
        /// </summary>
        public void SaveReceivedParchuran(ReceivedParchuran data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        
                        // Count(1) counts the rows that carry this guid. Any count above 0 takes
                        // the update branch; for example, a count of 2 updates both rows.
                        if (sqLiteConnection.ExecuteScalar<int>("Select Count(1) from ReceivedParchuran Where LivePOrderGuid = ?", data.LivePOrderGuid) > 0)
                        {
                            // Only ReceivedDate changes here, and the other fields of data are
                            // dropped when the guid already exists. To overwrite a stored record
                            // completely, use the list overload, which uses InsertOrReplace.
                            sqLiteConnection.Execute("UPDATE ReceivedParchuran SET ReceivedDate = ? WHERE LivePOrderGuid = ?", data.ReceivedDate, data.LivePOrderGuid);
                        }
                        else
                        {
                            // A new LivePOrderGuid whose primary key already exists replaces
                            // that row.
                            sqLiteConnection.InsertOrReplace(data, typeof(ReceivedParchuran));
                        }
                        // The existence check and the write share one transaction and run under
                        // collisionLock, so no other call in this file can insert the same guid
                        // between the check and the write.
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns every ReceivedParchuran row with the given LivePOrderGuid. It returns an empty
        /// list when nothing matches or when the query throws.
        /// </summary>
        public List<ReceivedParchuran> GetReceivedParchuranList(string LivePOrderGuid)
        {
            List<ReceivedParchuran> data = new List<ReceivedParchuran>();
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        // Query already returns a list; ToList copies it into the variable that is
                        // returned after the lock is released.
                        data = sqLiteConnection.Query<ReceivedParchuran>("Select * From ReceivedParchuran Where LivePOrderGuid = ?", LivePOrderGuid).ToList();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return data;
        }

        /// <summary>
        /// Works like GetReceivedParchuranList but filters on OrderGuid, so it gathers all records
        /// of one order whatever their LivePOrderGuid values are.
        /// </summary>
        public List<ReceivedParchuran> GetReceivedParchuranListOrderWise(string OrderGuid)
        {
            List<ReceivedParchuran> data = new List<ReceivedParchuran>();
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        data = sqLiteConnection.Query<ReceivedParchuran>("Select * From ReceivedParchuran Where OrderGuid = ?", OrderGuid).ToList();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return data;
        }

        /// <summary>
        /// Counts rows by LivePOrderGuid, not by OrderGuid. It returns 0 both when nothing matches
        /// and when the query throws.
        /// </summary>
        public int GetCountReceivedParchuranListOrderWise(string LivePOrderGuid)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        int result = sqLiteConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM ReceivedParchuran WHERE LivePOrderGuid = ?", LivePOrderGuid);
                        sqLiteConnection.Commit();
                        
                        // Returning inside the using still disposes the connection, and the commit
                        // has already run by this point.
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {

            }
            // Reached only after an exception has been swallowed.
            return 0;
        }

        /// <summary>
        /// Deletes every ReceivedParchuran row for one OrderGuid. A null OrderGuid binds as NULL,
        /// and in SQL "OrderGuid = NULL" matches no row.
        /// </summary>
        public void RemoveReceivedParchuranList(string OrderGuid)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.Execute("DELETE FROM ReceivedParchuran WHERE OrderGuid = ?", OrderGuid);
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        
        /// <summary>
        /// Empties the whole ReceivedParchuran table in one transaction; the table itself remains.
        /// </summary>
        public void ClearReceivedParchuranList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.DeleteAll<ReceivedParchuran>();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Reports whether any row has this LivePOrderGuid. False is also returned when the query
        /// fails, so false does not prove that the row is absent.
        /// </summary>
        public bool IsReceivedParchuranExists(string LivePOrderGuid)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        int data = sqLiteConnection.ExecuteScalar<int>("Select Count(1) from ReceivedParchuran Where LivePOrderGuid = ?", LivePOrderGuid);
                        sqLiteConnection.Commit();
                        // For example, a count of 3 gives true and a count of 0 gives false.
                        if (data > 0)
                            return true;
                        else
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Upserts ExhibitionOrder rows one at a time, each inside its own catch. Unlike the list
        /// form of SaveExOrderDetail, a row that fails does not stop the other rows from being
        /// committed.
        /// </summary>
        public void SaveExhibitionOrder(List<ExhibitionOrder> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        foreach (var item in data)
                        {
                            try
                            {
                                // With no type argument, InsertOrReplace maps the row by the
                                // runtime type of item.
                                sqLiteConnection.InsertOrReplace(item);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Makes data the only ExhibitionOrder row by emptying the table and inserting data in one
        /// transaction. For example, 3 rows before the call become 1 after it. If the Insert
        /// throws, the delete is never committed and all 3 rows remain.
        /// </summary>
        public void SaveExhibitionOrder(ExhibitionOrder data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.DeleteAll<ExhibitionOrder>();
                        // Plain Insert does not meet an existing key here, because the table was
                        // emptied just above within the same transaction.
                        sqLiteConnection.Insert(data, typeof(ExhibitionOrder));
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns a list of at most one ExhibitionOrder because of LIMIT 1, whatever ID is passed.
        /// The query has no ORDER BY, so SQLite decides which row comes first.
        /// </summary>
        public List<ExhibitionOrder> GetExhibitionOrder(int ID = -1)
        {
            List<ExhibitionOrder> EmployeeList = new List<ExhibitionOrder>();
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        EmployeeList = sqLiteConnection.Query<ExhibitionOrder>("SELECT * FROM ExhibitionOrder LIMIT 1").ToList();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            // An empty list means either that the table is empty or that the query failed.
            return EmployeeList;
        }

        /// <summary>
        /// Deletes the ExhibitionOrder whose primary key equals ID. With the default of -1, only a
        /// row keyed -1 would be removed, and a key that is not found deletes nothing.
        /// </summary>
        public void RemoveExhibitionOrder(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.Delete<ExhibitionOrder>(ID);
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Empties the ExhibitionOrder table in one transaction.
        /// </summary>
        public void ClearExhibitionOrder()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.DeleteAll<ExhibitionOrder>();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Saves ExOrderDetail rows with no per-row catch. The first row that fails throws out of
        /// the loop, Commit is skipped, and the whole batch is rolled back.
        /// </summary>
        public void SaveExOrderDetail(List<ExOrderDetail> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        foreach (var item in data)
                        {
                            // An OrderDetailID below 1, such as 0, takes plain Insert. A value of
                            // 1 or more takes InsertOrReplace, which replaces a stored row it
                            // conflicts with.
                            if (item.OrderDetailID < 1)
                            {
                                sqLiteConnection.Insert(item, typeof(ExOrderDetail));
                            }
                            else
                            {
                                 sqLiteConnection.InsertOrReplace(item, typeof(ExOrderDetail));
                            }
                        }
                        // Reached only when every row in the list succeeded.
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Replaces the table in the same way as the single-object SaveExhibitionOrder. Afterwards
        /// ExOrderDetail holds only data, or it keeps its old rows if the insert fails.
        /// </summary>
        public void SaveExOrderDetail(ExOrderDetail data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.DeleteAll<ExOrderDetail>();
                        sqLiteConnection.Insert(data, typeof(ExOrderDetail));
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns a list of at most one ExOrderDetail row because of LIMIT 1; any ID passed does
        /// not narrow the query.
        /// </summary>
        public List<ExOrderDetail> GetExOrderDetail(int ID = -1)
        {
            List<ExOrderDetail> EmployeeList = new List<ExOrderDetail>();
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        EmployeeList = sqLiteConnection.Query<ExOrderDetail>("SELECT * FROM ExOrderDetail LIMIT 1").ToList();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return EmployeeList;
        }

        /// <summary>
        /// Deletes the ExOrderDetail whose primary key equals ID. A key that is not found deletes
        /// nothing.
        /// </summary>
        public void RemoveExOrderDetail(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.Delete<ExOrderDetail>(ID);
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Empties the ExOrderDetail table in one transaction.
        /// </summary>
        public void ClearExOrderDetail()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.DeleteAll<ExOrderDetail>();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Uses the same Insert and InsertOrReplace split as SaveExOrderDetail, keyed on ID. One
        /// failing item rolls back the whole list.
        /// </summary>
        public void SaveOExhItem(List<OExhItem> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        foreach (var item in data)
                        {
                            // For example, with IDs [0, 7], the first item goes through Insert.
                            // The second replaces a stored row that conflicts with key 7, or is
                            // added if there is none.
                            if (item.ID < 1)
                            {
                                sqLiteConnection.Insert(item, typeof(OExhItem));
                            }
                            else
                            {
                                sqLiteConnection.InsertOrReplace(item, typeof(OExhItem));
                            }
                        }
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The single-item form uses the same split on ID. Unlike SaveExOrderDetail(ExOrderDetail),
        /// it does not clear the table first, so existing items stay.
        /// </summary>
        public void SaveOExhItem(OExhItem data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        if (data.ID < 1)
                        {
                            sqLiteConnection.Insert(data, typeof(OExhItem));
                        }
                        else
                        {
                            sqLiteConnection.InsertOrReplace(data, typeof(OExhItem));
                        }
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns every OExhItem row in SQLite's order, whatever ID is passed.
        /// </summary>
        public List<OExhItem> GetOExhItem(int ID = -1)
        {
            List<OExhItem> EmployeeList = new List<OExhItem>();
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        EmployeeList = sqLiteConnection.Query<OExhItem>("SELECT * FROM OExhItem").ToList();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return EmployeeList;
        }

        /// <summary>
        /// Deletes the OExhItem whose primary key equals ID. The default of -1 only matches a row
        /// keyed -1.
        /// </summary>
        public void RemoveOExhItem(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.Delete<OExhItem>(ID);
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Empties the OExhItem table in one transaction.
        /// </summary>
        public void ClearOExhItem()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.DeleteAll<OExhItem>();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Applies the same split on ID as SaveOExhItem to image rows, in one transaction that
        /// commits all the rows or none of them.
        /// </summary>
        public void SaveOExhImages(List<OExhImages> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        foreach (var item in data)
                        {
                            if (item.ID < 1)
                            {
                                sqLiteConnection.Insert(item, typeof(OExhImages));
                            }
                            else
                            {
                                sqLiteConnection.InsertOrReplace(item, typeof(OExhImages));
                            }
                        }
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Saves a single image row. An ID below 1 inserts a new row, and an ID of 1 or more
        /// replaces a conflicting stored row; other images are left untouched.
        /// </summary>
        public void SaveOExhImages(OExhImages data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        if (data.ID < 1)
                        {
                            sqLiteConnection.Insert(data, typeof(OExhImages));
                        }
                        else
                        {
                            sqLiteConnection.InsertOrReplace(data, typeof(OExhImages));
                        }
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns every OExhImages row, whatever ID is passed.
        /// </summary>
        public List<OExhImages> GetOExhImages(int ID = -1)
        {
            List<OExhImages> EmployeeList = new List<OExhImages>();
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        EmployeeList = sqLiteConnection.Query<OExhImages>("SELECT * FROM OExhImages").ToList();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return EmployeeList;
        }

        /// <summary>
        /// Deletes the OExhImages row whose primary key equals ID. A key that is not found deletes
        /// nothing.
        /// </summary>
        public void RemoveOExhImages(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.Delete<OExhImages>(ID);
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Empties the OExhImages table in one transaction.
        /// </summary>
        public void ClearOExhImages()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.DeleteAll<OExhImages>();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Returns one OProductGPList object per distinct BrandID among rows with IsActive 1,
        /// ForApp 1, A 1, OrnamentCategoryTypeID 3 and a BrandID other than 2.
        /// </summary>
        public List<OProductGPList> Testing()
        {
            List<OProductGPList> PList = new List<OProductGPList>();
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        // Only BrandID is selected, so every other property of the returned
                        // objects keeps its default value.
                        PList = sqLiteConnection.Query<OProductGPList>("Select Distinct BrandID from OProductGPList Where BrandID != 2 And OrnamentCategoryTypeID = 3 And ForApp = 1 And A = 1 And IsActive = 1 Order By UpdatedDate DESC");
                        sqLiteConnection.ExecuteScalar<int>("Select Count(1) from OProductGPList Where BrandID != 2 And OrnamentCategoryTypeID = 3 And ForApp = 1 And A = 1 And IsActive = 1 Order By UpdatedDate DESC");
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return PList;
        }

        /// <summary>
        /// Returns every OProductGPList row through Table&lt;T&gt;, with all of its mapped columns
        /// filled in.
        /// </summary>
        public List<OProductGPList> Testing1()
        {
            List<OProductGPList> PList = new List<OProductGPList>();
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }

                        PList = sqLiteConnection.Table<OProductGPList>().ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                
            }
            return PList;
        }

        /// <summary>
        /// Upserts TestDataApp records one at a time, each under its own catch, so one bad record
        /// does not stop the others from committing.
        /// </summary>
        public void SaveTestAppUser(List<TestDataApp> data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    var asyncDB = new SQLiteAsyncConnection(DBpath, true);

                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        foreach (var item in data)
                        {
                            try
                            {
                                sqLiteConnection.InsertOrReplace(item);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Upserts a single TestDataApp record. A stored row that conflicts with it is replaced
        /// with all of its fields.
        /// </summary>
        public void SaveTestAppUser(TestDataApp data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.InsertOrReplace(data, typeof(TestDataApp));
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// An ID above 0 returns the rows whose UserID equals ID; for example, 5 gives "Where
        /// UserID = 5". An ID of 0, or the default of -1, returns every row.
        /// </summary>
        public List<TestDataApp> GetTestAppUser(int ID = -1)
        {
            List<TestDataApp> data = new List<TestDataApp>();
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        if (ID > 0)
                            data = sqLiteConnection.Query<TestDataApp>(string.Format("Select * From TestDataApp Where UserID = {0}", ID)).ToList();
                        else
                            data = sqLiteConnection.Query<TestDataApp>("Select * From TestDataApp").ToList();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return data;
        }

        /// <summary>
        /// Deletes the TestDataApp whose primary key equals ID. With the default of -1, nothing is
        /// deleted unless a row is keyed -1.
        /// </summary>
        public void RemoveTestAppUser(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.Delete<TestDataApp>(ID);
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Empties the TestDataApp table in one transaction.
        /// </summary>
        public void ClearTestAppUser()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.DeleteAll<TestDataApp>();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Upserts FailedImages records, each under its own catch. With no type argument,
        /// InsertOrReplace maps each record by its runtime type.
        /// </summary>
        public void SaveFailedImages(List<FailedImages> data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        foreach (var item in data)
                        {
                            try
                            {
                                sqLiteConnection.InsertOrReplace(item);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Upserts a single FailedImages record, replacing a stored row that conflicts with it.
        /// </summary>
        public void SaveFailedImages(FailedImages data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.InsertOrReplace(data, typeof(FailedImages));
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns every FailedImages row for any ID, because both branches run the same query.
        /// </summary>
        public List<FailedImages> GetFailedImages(int ID = -1)
        {
            List<FailedImages> data = new List<FailedImages>();
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        if (ID > 0)
                            data = sqLiteConnection.Query<FailedImages>("Select * From FailedImages").ToList();
                        else
                            data = sqLiteConnection.Query<FailedImages>("Select * From FailedImages").ToList();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return data;
        }

        /// <summary>
        /// Delete&lt;T&gt; compares ImageName with the primary key of FailedImages. When no row has
        /// that key, nothing happens.
        /// </summary>
        public void RemoveFailedImages(string ImageName)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.Delete<FailedImages>(ImageName);
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Empties the FailedImages table in one transaction.
        /// </summary>
        public void ClearFailedImages()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var sqLiteConnection = new SQLiteConnection(DBpath, true))
                    {
                        if (!sqLiteConnection.IsInTransaction)
                        {
                            sqLiteConnection.BeginTransaction();
                        }
                        sqLiteConnection.DeleteAll<FailedImages>();
                        sqLiteConnection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
