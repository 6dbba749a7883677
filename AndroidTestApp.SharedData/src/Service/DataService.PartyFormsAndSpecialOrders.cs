/*
 * Reads and writes several local SQLite tables: customer party forms, Parchuran orders, contact
 * and about-us text, news items, favourites, recent items and Parchuran party names. Every method
 * takes the shared collisionLock and opens its own SQLiteConnection on DBpath, with DateTime
 * values stored as ticks. It then wraps its work in a transaction and commits before the
 * connection is disposed, so calls made through this lock run one at a time and no connection is
 * held between calls. Each method catches its own exceptions. On failure, writers return without
 * committing, and readers return whatever they had set, usually an empty list or null. The only
 * call order is that a row must be saved before it is read, updated or removed.
 */
namespace AndroidTestApp.SharedData.Service
{
    #region Using Directives

    using AndroidTestApp.SharedData.Models;
    using AndroidTestApp.SharedData.Models.Response;
    using SQLite;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    public partial class DataService
    {
        #region Public Methods
        #region Customer Order

        /// <summary>
        /// Re-keys party forms by rewriting the UniqueGuid column. Every row whose UniqueGuid
        /// equals OldFormID gets NewFormID, and if no row matches, nothing changes. Both values are
        /// bound as parameters, so quotes inside them are not read as SQL.
        /// </summary>
        public void UpdateOCustomerPartyForm(string OldFormID, string NewFormID)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        // A connection opened just above has no transaction yet, so this begins
                        // one. The same check appears in every method below.
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }

                        db.Execute("UPDATE OCustomerPartyForm SET UniqueGuid = ? Where UniqueGuid = ?", NewFormID, OldFormID);

                        // Commit is reached only when the update succeeds. An exception jumps to
                        // the outer catch, and the connection is disposed with the change
                        // uncommitted.
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Upserts each form with InsertOrReplace, which replaces an existing row that has the same
        /// primary key instead of failing. A null list returns before the lock is taken, and an
        /// empty list commits an empty transaction.
        /// </summary>
        public void SaveOCustomerPartyForm(List<OCustomerPartyForm> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        foreach (var item in data)
                        {
                            // A form that fails to save is skipped, so the remaining forms are
                            // still written and committed together.
                            try
                            {
                                db.InsertOrReplace(item);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces a single form by first deleting any row with the same CustomerPartyFormGUID and
        /// then inserting the new one, both in one transaction. If the insert throws, Commit is
        /// never reached, so the delete is not committed either and the old row is kept.
        /// </summary>
        public void SaveOCustomerPartyForm(OCustomerPartyForm data)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.Execute("DELETE FROM OCustomerPartyForm Where CustomerPartyFormGUID = ?", data.CustomerPartyFormGUID);
                        // Plain Insert is used because any matching row was just removed. A row
                        // that still clashes on the primary key makes Insert throw, and the whole
                        // save is then left uncommitted.
                        db.Insert(data, typeof(OCustomerPartyForm));
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns every stored form, or an empty list if the query throws.
        /// </summary>
        public List<OCustomerPartyForm> GetOCustomerPartyForm()
        {
            List<OCustomerPartyForm> data = new List<OCustomerPartyForm>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        data =
                            db.Query<OCustomerPartyForm>("SELECT * FROM OCustomerPartyForm").ToList();
                        // Commit here only ends the read transaction, since nothing was written.
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return data;
        }
        /// <summary>
        /// Looks up a form by PartyCode. LIMIT 1 reads at most one row, and among duplicates it
        /// returns whichever row SQLite yields first. Returns null when nothing matches or the
        /// query fails.
        /// </summary>
        public OCustomerPartyForm GetOCustomerPartyForm(string PartyCode)
        {
            OCustomerPartyForm data = null;
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        data = db.Query<OCustomerPartyForm>("SELECT * FROM OCustomerPartyForm WHERE PartyCode = ? LIMIT 1", PartyCode).ToList().FirstOrDefault();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            { }
            return data;
        }
        /// <summary>
        /// Returns all forms for one customer. CustomerID is an int, so the formatted SQL reads as
        /// a plain number, for example WHERE CustomerID = 42.
        /// </summary>
        public List<OCustomerPartyForm> GetOCustomerPartyFormCustomerWise(int CustomerID)
        {
            List<OCustomerPartyForm> data = new List<OCustomerPartyForm>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        data = db.Query<OCustomerPartyForm>(string.Format("SELECT * FROM OCustomerPartyForm WHERE CustomerID = {0}", CustomerID)).ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return data;
        }

        /// <summary>
        /// Uses the same customer filter as GetOCustomerPartyFormCustomerWise but selects only
        /// PartyCode. Each returned object therefore has PartyCode filled and its other properties
        /// left at their defaults.
        /// </summary>
        public List<OCustomerPartyForm> GetOCustomerPartyFormCustomerWiseForParchuranOrder(int CustomerID)
        {
            List<OCustomerPartyForm> data = new List<OCustomerPartyForm>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        data = db.Query<OCustomerPartyForm>(string.Format("SELECT PartyCode FROM OCustomerPartyForm WHERE CustomerID = {0}", CustomerID)).ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return data;
        }

        /// <summary>
        /// Deletes by CustomerPartyFormGUID, the column the single-item save deletes by. It does
        /// not match the UniqueGuid column that UpdateOCustomerPartyForm rewrites.
        /// </summary>
        public void RemoveOCustomerPartyForm(string UniqueGuid)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.Execute("DELETE FROM OCustomerPartyForm Where CustomerPartyFormGUID = ?", UniqueGuid);
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Empties the OCustomerPartyForm table with DeleteAll in one committed transaction.
        /// </summary>
        public void ClearOCustomerPartyForm()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.DeleteAll<OCustomerPartyForm>();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        //Parchuran Order
        #region Parchuran Order

        public void SaveParchuranOrderList(List<ParchuranOrder> data)
        {
            // Upserts each order with InsertOrReplace, passing the type explicitly so the
            // ParchuranOrder mapping is used for every item. A null list returns before any
            // database work.
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        foreach (var item in data)
                        {
                            // As in the other list saves, a failing item is skipped and the
                            // rest are still committed.
                            try
                            {
                                db.InsertOrReplace(item, typeof(ParchuranOrder));
                            }
                            catch (Exception)
                            {
                            }
                        }

                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Single-order upsert: a row with the same primary key is replaced, otherwise a new row is
        /// added.
        /// </summary>
        public void SaveParchuranOrderList(ParchuranOrder data)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.InsertOrReplace(data, typeof(ParchuranOrder));
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns every order row with the given UniqueGUID. No IsDeleted filter is applied, so
        /// this includes rows already flagged IsDeleted = 1.
        /// </summary>
        public List<ParchuranOrder> GetParchuranOrder(string UniqueGUID)
        {
            List<ParchuranOrder> data = new List<ParchuranOrder>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        data = db.Query<ParchuranOrder>("Select * From [ParchuranOrder] Where UniqueGUID = ?", UniqueGUID).ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            { }
            return data;
        }

        /// <summary>
        /// Returns only rows with IsDeleted = 0, in ascending KT order. Orders flagged by
        /// UpdateIsDeletedOnlineParchuranOrder are therefore hidden here.
        /// </summary>
        public List<ParchuranOrder> GetParchuranOrderList()
        {
            List<ParchuranOrder> data = new List<ParchuranOrder>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        data = db.Query<ParchuranOrder>("Select * From [ParchuranOrder] Where IsDeleted = 0 ORDER BY KT").ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            { }
            return data;
        }
        /// <summary>
        /// Runs the same UniqueGUID query as GetParchuranOrder, and likewise ignores IsDeleted.
        /// </summary>
        public List<ParchuranOrder> GetParchuranOrderList(string UniqueGUID)
        {
            List<ParchuranOrder> data = new List<ParchuranOrder>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        data = db.Query<ParchuranOrder>("Select * From [ParchuranOrder] Where UniqueGUID = ?", UniqueGUID).ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            { }
            return data;
        }
        /// <summary>
        /// Hard-deletes every order row carrying the given UniqueGUID, whatever its IsDeleted
        /// value.
        /// </summary>
        public void RemoveParchuranOrderList(string UniqueGUID)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }

                        db.Execute("Delete From ParchuranOrder Where UniqueGUID = ?", UniqueGUID);
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Deletes every row still at IsDeleted = 0 and keeps rows flagged 1. Example: with rows A
        /// (0), B (1) and C (0), only B remains. GetParchuranOrderList then returns nothing,
        /// because it shows only IsDeleted = 0 rows.
        /// </summary>
        public void DeleteOnlineParchuranOrder()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.Execute("Delete From ParchuranOrder Where IsDeleted = 0");
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Soft-deletes by setting IsDeleted = 1 on all rows with the given UniqueGUID. Those rows
        /// drop out of GetParchuranOrderList and survive DeleteOnlineParchuranOrder.
        /// RemoveParchuranOrderList and ClearParchuranOrderList still remove them.
        /// </summary>
        public void UpdateIsDeletedOnlineParchuranOrder(string UniqueGUID)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.Execute("UPDATE ParchuranOrder SET IsDeleted = 1 Where UniqueGUID = ?", UniqueGUID);
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes every order row, flagged or not.
        /// </summary>
        public void ClearParchuranOrderList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }

                        db.DeleteAll<ParchuranOrder>();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        //for news
        #region Web News

        public void ChangeContactDetail(string html)
        {
            // Stores html as the contact text of the ContactAboutUs record. If any row exists,
            // ContactUs is overwritten on every row, because the UPDATE has no WHERE clause.
            // Otherwise one row is inserted with the about text set to an empty string.
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }

                        // The text is built into the SQL with each single quote doubled so it
                        // stays inside the string literal; for example It's becomes 'It''s'. A
                        // null html makes Replace throw, and the catch below leaves the table
                        // unchanged.
                        if (db.ExecuteScalar<int>("SELECT COUNT(1) FROM ContactAboutUs") > 0) {
                            db.Execute("Update ContactAboutUs SET ContactUs = '" + html.Replace("'", "''") + "'");
                        }
                        else
                        {
                            // The first value receives html here, and the second receives html in
                            // ChangeAboutUsDetail. Both methods therefore assume the table's first
                            // column holds the contact text and its second the about text.
                            db.Execute("INSERT INTO ContactAboutUs VALUES('" + html.Replace("'", "''") + "', '')");
                        }

                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirrors ChangeContactDetail for the AboutUs column. It updates AboutUs on existing rows,
        /// or inserts a row with empty contact text, escaping quotes the same way.
        /// </summary>
        public void ChangeAboutUsDetail(string html)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }

                        if (db.ExecuteScalar<int>("SELECT COUNT(1) FROM ContactAboutUs") > 0)
                        {
                            db.Execute("Update ContactAboutUs SET AboutUs = '" + html.Replace("'", "''") + "'");
                        }
                        else
                        {
                            db.Execute("INSERT INTO ContactAboutUs VALUES('', '" + html.Replace("'", "''") + "')");
                        }

                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads only the AboutUs column of the first row, so the returned object has AboutUs set
        /// and its other properties at their defaults. Returns null when the table is empty or the
        /// query throws.
        /// </summary>
        public ContactAboutUs GetAboutDetail()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        var data = db.Query<ContactAboutUs>("Select AboutUs FROM ContactAboutUs").FirstOrDefault();
                        db.Commit();
                        // Commit runs before the return, so the transaction ends while the
                        // connection is still open. The using block and the lock are released as
                        // the method returns.
                        return data;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Counterpart of GetAboutDetail that fills only ContactUs. Returns null on an empty table
        /// or failure.
        /// </summary>
        public ContactAboutUs GetContactDetail()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        var data = db.Query<ContactAboutUs>("Select ContactUs FROM ContactAboutUs").FirstOrDefault();
                        db.Commit();
                        return data;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Upserts each news item with InsertOrReplace, skipping items that throw so the rest still
        /// commit. A null list returns immediately.
        /// </summary>
        public void SaveWebNews(List<WebNews> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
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
                            catch (Exception)
                            {
                            }
                        }

                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves one news item. When IsWebNews is false, any row with the same UniqueGUID is
        /// deleted first, so re-saving that item replaces its old copy. For a web item no delete
        /// runs and Insert alone decides the outcome; if it throws, nothing is committed.
        /// </summary>
        public void SaveWebNews(WebNews data)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        if (!data.IsWebNews)
                        {
                            // ExecuteScalar here only runs the DELETE, and its result is
                            // discarded.
                            db.ExecuteScalar<int>("DELETE FROM WebNews WHERE UniqueGUID = ?", data.UniqueGUID);
                        }
                        db.Insert(data, typeof(WebNews));
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the news list in memory from all rows. Non-web items are kept only if inserted
        /// within the last 48 hours, web items are kept regardless of age, and the combined list is
        /// sorted newest first.
        /// </summary>
        public List<WebNews> GetWebNews()
        {
            List<WebNews> data = new List<WebNews>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        var data1 = db.Query<WebNews>("SELECT * FROM WebNews").ToList();
                        // Example: at noon, a non-web item inserted 47 hours earlier is kept and
                        // one inserted 49 hours earlier is left out. The older row stays in the
                        // table, because this method only filters what it returns.
                        data = data1.Where(x => x.InsertedTime > DateTime.Now.AddHours(-48) && !x.IsWebNews).ToList();
                        data.AddRange(data1.Where(x => x.IsWebNews).ToList());
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            // Sorting happens outside the try, so after a failure an empty list is still returned
            // rather than null.
            return data.OrderByDescending(x => x.InsertedTime).ToList();
        }

        /// <summary>
        /// Deletes only web items (IsWebNews = 1); locally saved non-web items stay.
        /// </summary>
        public void RemoveWebNews()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }

                        db.ExecuteScalar<int>("DELETE FROM WebNews WHERE IsWebNews = 1");
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes every news row of both kinds.
        /// </summary>
        public void ClearWebNews()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }

                        db.DeleteAll<WebNews>();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region FavouriteData

        /// <summary>
        /// Upserts each favourite, skipping any that throws so the rest still commit. A null list
        /// returns at once.
        /// </summary>
        public void SaveFavouriteData(List<FavouriteData> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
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
                            catch (Exception)
                            {
                            }
                        }

                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces the favourite that has the same primary key, or adds it if none exists.
        /// </summary>
        public void SaveFavouriteData(FavouriteData data)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.InsertOrReplace(data, typeof(FavouriteData));
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns every favourite row, or an empty list on failure.
        /// </summary>
        public List<FavouriteData> GetFavouriteData()
        {
            List<FavouriteData> data = new List<FavouriteData>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        data = db.Query<FavouriteData>("Select * From FavouriteData").ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return data;
        }

        /// <summary>
        /// Delete&lt;FavouriteData&gt;(ID) removes the row whose primary key equals ID. With the
        /// default of -1, only a row keyed -1 would be affected, so callers pass the real key.
        /// </summary>
        public void RemoveFavouriteData(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.Delete<FavouriteData>(ID);
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Empties the FavouriteData table.
        /// </summary>
        public void ClearFavouriteData()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.DeleteAll<FavouriteData>();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Recent Data

        /// <summary>
        /// IsFirstTime chooses between two modes. When true, the table is emptied and the whole
        /// list inserted with InsertAll, so the table ends up holding exactly this list. When
        /// false, each item is upserted, and existing rows not in the list stay.
        /// </summary>
        public void SaveRecentData(List<RecentData> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }

                        if (IsFirstTime)
                        {
                            db.DeleteAll<RecentData>();
                            // The third argument asks InsertAll to run in a transaction. Since one
                            // is already open here, the inserts still become permanent only with
                            // the Commit below.
                            db.InsertAll(data, typeof(RecentData), true);
                        }
                        else
                        {
                            // Unlike the other list saves, there is no per-item catch here. One
                            // failing item ends the loop and Commit is skipped, so none of the
                            // list is kept; in first-time mode that includes the earlier
                            // DeleteAll.
                            foreach (var item in data)
                            {
                                db.InsertOrReplace(item, typeof(RecentData));
                            }

                        }
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Upserts one recent item by primary key.
        /// </summary>
        public void SaveRecentData(RecentData data)
        {
            try
            {
                if (data == null) return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.InsertOrReplace(data, typeof(RecentData));
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns all recent items in no guaranteed order, since the query has no ORDER BY, or an
        /// empty list on failure.
        /// </summary>
        public List<RecentData> GetRecentData()
        {
            List<RecentData> data = new List<RecentData>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        data = db.Query<RecentData>("Select * From RecentData").ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            { }
            return data;
        }

        /// <summary>
        /// Deletes the recent item whose primary key equals ID. The default of -1 would only remove
        /// a row keyed -1.
        /// </summary>
        public void RemoveRecentData(int ID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.Delete<RecentData>(ID);
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Empties the RecentData table.
        /// </summary>
        public void ClearRecentData()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        db.DeleteAll<RecentData>();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Parchuran Order Party Name
        /// <summary>
        /// Adds a party name only if no row already has the same PartyName and Type, so each name
        /// is stored once per Type. A null or empty PartyName returns without touching the
        /// database. A null argument throws when PartyName is read, and the catch below handles it.
        /// </summary>
        public void AddParchuranOrderPartyName(ParchuranOrderPartyName parchuranOrderValues)
        {
            try
            {
                if (string.IsNullOrEmpty(parchuranOrderValues.PartyName)) return;
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }

                        // The count and the insert run under collisionLock in one transaction.
                        // Callers going through this lock therefore cannot interleave between the
                        // check and the insert and store the same name twice.
                        if (db.ExecuteScalar<int>("Select Count(*) FROM ParchuranOrderPartyName Where PartyName = ? AND Type = ?", parchuranOrderValues.PartyName, parchuranOrderValues.Type) == 0)
                        {
                            // InsertOrReplace is used even though the count was zero; if the
                            // primary key already exists, it replaces that row instead of
                            // throwing.
                            db.InsertOrReplace(parchuranOrderValues, typeof(ParchuranOrderPartyName));
                        }

                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the party names stored for one Type. Type is an int, so the formatted SQL reads
        /// as, for example, WHERE Type = 2.
        /// </summary>
        public List<ParchuranOrderPartyName> GetParchuranOrderPartyName(int Type)
        {
            List<ParchuranOrderPartyName> data = new List<ParchuranOrderPartyName>();
            try
            {
                lock (collisionLock)
                {
                    using (var db = new SQLiteConnection(this.DBpath, true))
                    {
                        if (!db.IsInTransaction)
                        {
                            db.BeginTransaction();
                        }
                        data = db.Query<ParchuranOrderPartyName>(string.Format("Select * From ParchuranOrderPartyName WHERE Type = {0}", Type)).ToList();
                        db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return data;
        }
        #endregion

        #endregion
    }
}
