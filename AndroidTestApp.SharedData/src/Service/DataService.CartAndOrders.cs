/*
 * Stores and reads cart items, orders, order items and PCOrder rows in a local SQLite database
 * through sqlite-net, plus one lookup in ImageFile. Every method follows one pattern: take
 * collisionLock, open a new connection on DBpath, begin a transaction, run its statements, commit,
 * and let the using block close the connection. Any exception is swallowed. Reads then return an
 * empty list, counts return 0 and ExistsImage returns false, so callers cannot tell a failure from
 * an empty result. Order rows link to OrderItem, OrderDetail and OrderImages through OrderGuid,
 * and the delete and rekey methods keep those tables in step.
 */
using System;
using System.Collections.Generic;
using SQLite;
using AndroidTestApp.SharedData.Models;
using System.Linq;

namespace AndroidTestApp.SharedData.Service
{
    public partial class DataService
    {
        #region SaveDatainImageFile
        /// <summary>
        /// Returns true when at least one ImageFile row has ImageName equal to fileName. A database
        /// error also gives false, so "missing" and "could not check" look the same to the caller.
        /// </summary>
        public bool ExistsImage(string fileName)
        {
            bool response = false;
            try
            {
                lock (collisionLock)
                {
                    // A new connection is opened for each call and closed by using, so no
                    // connection state carries over between calls. The second argument is the
                    // sqlite-net storeDateTimeAsTicks flag, and it is true in every method, so
                    // DateTime columns are written and read in one format.
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        // On a freshly opened connection no transaction can be open yet, so this
                        // check always passes and a transaction always starts here.
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();



                        // The name is passed as a ? parameter, so quotes or other SQL characters
                        // in fileName are matched literally.
                        response = cnn.ExecuteScalar<int>("Select Count(1) from ImageFile Where ImageName = ?", fileName) > 0 ? true : false;
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
                // Every failure inside the try block lands here and reads as "not present".
                response = false;
            }

            return response;
        }
        #endregion

        #region CartItem

        /// <summary>
        /// Writes each item in one transaction. If any row throws, Commit is never reached and
        /// closing the connection rolls back the earlier rows of the same call. A null list returns
        /// before the lock is taken.
        /// </summary>
        public void SaveCartItemList(List<CartItem> data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        foreach (CartItem item in data)
                        {
                            // An ID below 1 is treated as new and inserted. Any other ID is
                            // updated by primary key, and if no row has that key, Update changes
                            // nothing and does not insert.
                            if (item.CartItemID < 1)
                                cnn.Insert(item, typeof(CartItem));
                            else
                                cnn.Update(item, typeof(CartItem));
                        }
                        // Commit happens only after the whole loop succeeds, which makes the list
                        // all-or-nothing.
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Single-item form of the list overload, with the same insert-or-update choice on
        /// CartItemID.
        /// </summary>
        public void SaveCartItemList(CartItem data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        if (data.CartItemID < 1)
                            cnn.Insert(data, typeof(CartItem));
                        else
                            cnn.Update(data, typeof(CartItem));
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns every CartItem row with no filter or ordering, or an empty list on error.
        /// </summary>
        public List<CartItem> GetCartItemList()
        {
            List<CartItem> response = new List<CartItem>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        response = cnn.Query<CartItem>("Select * From CartItem").ToList();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Loads cart rows for syncing, but only the five columns named in the query.
        /// </summary>
        public List<CartItem> GetCartItemListToSync()
        {
            List<CartItem> response = new List<CartItem>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        // Only these five columns are mapped. Every other CartItem property,
                        // including CartItemID, keeps whatever value a new CartItem starts with.
                        response = cnn.Query<CartItem>("Select Qty1, Qty2, Qty3, FSID, Comment From CartItem").ToList();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Despite the parameter name, the filter is on the FSID column, so every cart row whose
        /// FSID equals ProductID is returned.
        /// </summary>
        public List<CartItem> GetCartItemFromPID(int ProductID)
        {
            List<CartItem> response = new List<CartItem>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        // The value is formatted into the SQL text instead of bound as a
                        // parameter. Because ProductID is an int, the text can only be a number.
                        response = cnn.Query<CartItem>(string.Format("Select * From CartItem Where FSID = {0}", ProductID)).ToList();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Deletes by primary key. The default of -1 matches a row only if one has key -1, so
        /// calling with no argument normally deletes nothing.
        /// </summary>
        public void RemoveCartItemList(int CartItemID = -1)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        cnn.Delete<CartItem>(CartItemID);
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Empties the CartItem table in a single transaction.
        /// </summary>
        public void ClearCartItemList()
        {

            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        cnn.DeleteAll<CartItem>();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion CartItem

        #region Order

        /// <summary>
        /// Upserts each order by primary key within one transaction. A failure part way rolls back
        /// the whole batch on close.
        /// </summary>
        public void SaveOrderList(List<Order> data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        foreach (var item in data)
                        {
                            // InsertOrReplace replaces a row with the same primary key as a whole.
                            // Columns are not merged, so stored values are overwritten by whatever
                            // the object holds.
                            cnn.InsertOrReplace(item, typeof(Order));
                        }
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Single-order form of SaveOrderList with the same replace-on-conflict behaviour.
        /// </summary>
        public void SaveOrderList(Order data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        cnn.InsertOrReplace(data, typeof(Order));
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the orders with this OrderGuid whose IsDeleted is -1, newest OrderDate first.
        /// Unlike the offline and online lists, drafts are included.
        /// </summary>
        public List<Order> GetOrderList(string OrderGuid)
        {
            List<Order> response = new List<Order>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        // Order is bracketed because ORDER is an SQL keyword. Without the brackets
                        // the statement would not parse.
                        response = cnn.Query<Order>("Select * From [Order] Where OrderGuid = ? And IsDeleted = -1 ORDER BY OrderDate DESC", OrderGuid).ToList();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Selects orders with OrderStatusId below 1, newest first. This is wider than
        /// GetOfflineOrderList: negative statuses and drafts are also returned.
        /// </summary>
        public List<Order> SendOrderToLive()
        {
            List<Order> response = new List<Order>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        // Reads only. No rows are marked as sent here, so calling it twice returns
                        // the same orders.
                        response = cnn.Query<Order>("Select * From [Order] Where OrderStatusId < 1 And IsDeleted = -1 Order By OrderDate DESC").ToList();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Offline orders are those with OrderStatusId exactly 0, IsDraft not 1 and IsDeleted -1.
        /// GetOfflineOrderCount uses the same filter, so the count matches this list's length.
        /// </summary>
        public List<Order> GetOfflineOrderList()
        {
            List<Order> response = new List<Order>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        // In SQL, NULL != 1 is not true, so a row whose IsDraft is NULL is left
                        // out as well as real drafts.
                        response = cnn.Query<Order>("Select * From [Order] Where OrderStatusId = 0 And IsDeleted = -1 AND IsDraft != 1 Order By OrderDate DESC").ToList();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Same filter as the parameterless overload, narrowed to one OrderGuid.
        /// </summary>
        public List<Order> GetOfflineOrderList(string OrderGuid)
        {
            List<Order> response = new List<Order>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        response = cnn.Query<Order>("Select * From [Order] Where OrderGuid = ? And OrderStatusId = 0 And IsDeleted = -1 AND IsDraft != 1 Order By OrderDate DESC", OrderGuid).ToList();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Online orders are those whose OrderStatusId is one of the listed values, excluding
        /// drafts and rows whose IsDeleted is not -1.
        /// </summary>
        public List<Order> GetOnlineOrderList()
        {
            List<Order> response = new List<Order>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        // This list includes status 21, which the paged overload and
                        // GetOnlineOrderCount do not. Its length can therefore differ from
                        // GetOnlineOrderCount.
                        response = cnn.Query<Order>("Select * From [Order] Where OrderStatusId in (18, 19, 20, 21, 94) And IsDraft != 1 And IsDeleted = -1 Order By OrderDate DESC").ToList();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response.ToList();
        }

        /// <summary>
        /// Pages the online orders for one OrderGuid. The query loads every match, and paging is
        /// done in memory afterwards.
        /// </summary>
        public List<Order> GetOnlineOrderList(int PageSize, int PageIndex, string OrderGuid)
        {
            List<Order> response = new List<Order>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        response = cnn.Query<Order>("Select * From [Order] Where OrderGuid = ? And OrderStatusId in (18, 19, 20, 94) And IsDraft != 1 And IsDeleted = -1 Order By OrderDate DESC", OrderGuid).ToList();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            // PageIndex is zero-based. For example, PageSize 10 and PageIndex 2 skip 20 rows and
            // return rows 21 to 30. A PageSize of 0 returns an empty list, and a page past the end
            // is also empty.
            return response.Skip((PageIndex) * PageSize).Take(PageSize).ToList();
        }

        /// <summary>
        /// Counts online orders over the status set without 21 and without any OrderGuid filter.
        /// Returns 0 on error as well as on an empty result.
        /// </summary>
        public int GetOnlineOrderCount()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        // The count is captured first, so it can be returned after Commit while
                        // the connection and lock are still held.
                        var count = cnn.ExecuteScalar<int>(@"SELECT COUNT(*) FROM [Order] Where OrderStatusId in (18, 19, 20, 94) And IsDraft != 1 And IsDeleted = -1");
                        cnn.Commit();

                        return count;
                    }
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Counts rows with IsDraft 1 and IsDeleted -1, matching the filter of GetDraftOrderList.
        /// </summary>
        public int GetDraftOrderCount()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        var count = cnn.ExecuteScalar<int>(@"SELECT COUNT(*) FROM [Order] WHERE IsDraft = 1 And IsDeleted = -1");
                        cnn.Commit();

                        return count;
                    }
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Counts the same rows that GetOfflineOrderList returns.
        /// </summary>
        public int GetOfflineOrderCount()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        var count = cnn.ExecuteScalar<int>(@"SELECT COUNT(*) FROM [Order] WHERE OrderStatusId = 0 AND IsDraft != 1 AND IsDeleted = -1");
                        cnn.Commit();

                        return count;
                    }
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Lists draft orders still flagged IsDeleted -1, newest first.
        /// </summary>
        public List<Order> GetDraftOrderList()
        {
            List<Order> response = new List<Order>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        response = cnn.Query<Order>("Select * From [Order] Where IsDraft = 1 And IsDeleted = -1 Order By OrderDate DESC").ToList();

                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Same as GetDraftOrderList, limited to one OrderGuid.
        /// </summary>
        public List<Order> GetDraftOrderList(string OrderGuid)
        {
            List<Order> response = new List<Order>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        response = cnn.Query<Order>("Select * From [Order] Where OrderGuid = ? And IsDraft = 1 And IsDeleted = -1 Order By OrderDate DESC", OrderGuid).ToList();

                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Lists drafts that UpdateOrderDraft2Cart has already processed, since that method sets
        /// IsDeleted to 1 on the draft row.
        /// </summary>
        public List<Order> GetDraft2CartOrderList()
        {
            List<Order> response = new List<Order>();

            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        // IsDeleted = 1 here, not -1, selects exactly the rows that the other
                        // order queries hide.
                        response = cnn.Query<Order>("Select * From [Order] Where IsDraft = 1 And IsDeleted = 1 Order By OrderDate DESC").ToList();

                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Turns a draft into a cart: the order's images, details and items are deleted, and the
        /// Order row itself is kept but hidden with IsDeleted = 1. A null order still commits an
        /// empty transaction.
        /// </summary>
        public void UpdateOrderDraft2Cart(Order order, int status)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        if (order != null)
                        {
                            // Only the passed object gets status. The UPDATE below always writes
                            // the literal 1 to the database, whatever status is.
                            order.IsDeleted = status;
                            // Child rows are removed in the same transaction as the flag update,
                            // so a failure leaves both the children and the flag as they were.
                            cnn.Execute("DELETE FROM OrderImages WHERE OrderGuid = ?", order.OrderGuid);
                            cnn.Execute("Delete From OrderDetail Where OrderGuid = ?", order.OrderGuid);
                            cnn.Execute("Delete From OrderItem Where OrderGuid = ?", order.OrderGuid);

                            // Keeping the Order row rather than deleting it lets
                            // GetDraft2CartOrderList find it afterwards.
                            cnn.Execute("UPDATE [Order] SET IsDeleted = 1 WHERE OrderGuid = ?", order.OrderGuid);
                        }

                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Deletes one order and all its OrderImages, OrderDetail and OrderItem rows in one
        /// transaction, children before the parent.
        /// </summary>
        public void RemoveOrderList(string OrderGuid)
        {

            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        cnn.Execute("DELETE FROM OrderImages WHERE OrderGuid = ?", OrderGuid);
                        cnn.Execute("DELETE FROM OrderDetail Where OrderGuid = ?", OrderGuid);
                        cnn.Execute("DELETE FROM OrderItem Where OrderGuid = ?", OrderGuid);
                        cnn.Execute("DELETE FROM [Order] Where OrderGuid = ?", OrderGuid);
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Deletes every Order row only. OrderItem, OrderDetail and OrderImages rows are left in
        /// place.
        /// </summary>
        public void ClearOrderList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        cnn.DeleteAll<Order>();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same four deletes as RemoveOrderList in a different child order. Because all four run in
        /// one transaction, the result is the same.
        /// </summary>
        public void RemoveOrderListGuID(string OrderGuid)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        cnn.Execute("Delete From OrderDetail Where OrderGuid = ?", OrderGuid);
                        cnn.Execute("Delete From OrderImages Where OrderGuid = ?", OrderGuid);
                        cnn.Execute("Delete From OrderItem Where OrderGuid = ?", OrderGuid);
                        cnn.Execute("Delete From [Order] Where OrderGuid = ?", OrderGuid);
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion Order

        #region OrderItem

        /// <summary>
        /// Inserts items with OrderItemID below 1. Others are upserted by primary key, so unlike
        /// the cart save, a positive ID with no stored row is inserted instead of skipped.
        /// </summary>
        public void SaveOrderItemList(List<OrderItem> data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();


                        foreach (OrderItem item in data)
                        {
                            // The whole list is committed together, so one failing item discards
                            // the rest on close.
                            if (item.OrderItemID < 1)
                                cnn.Insert(item, typeof(OrderItem));
                            else
                                cnn.InsertOrReplace(item, typeof(OrderItem));
                        }
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Moves one order's rows from OldOrderGuid to NewOrder.OrderGuid and copies NewOrder's
        /// status and OrderNo onto the Order row. A null NewOrder throws on first use and is
        /// swallowed, leaving nothing changed.
        /// </summary>
        public void UpdateOrderItemList(string OldOrderGuid, Order NewOrder)
        {
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        // Child tables are rekeyed first and the parent last, all in one
                        // transaction, so the link by OrderGuid holds once the commit succeeds.
                        cnn.Execute("UPDATE OrderDetail SET OrderGuid = ? Where OrderGuid = ?", NewOrder.OrderGuid, OldOrderGuid);
                        cnn.Execute("UPDATE OrderItem SET OrderGuid = ? Where OrderGuid = ?", NewOrder.OrderGuid, OldOrderGuid);
                        cnn.Execute("UPDATE OrderImages SET OrderGuid = ? Where OrderGuid = ?", NewOrder.OrderGuid, OldOrderGuid);

                        // Only OrderGuid, OrderStatusId and OrderNo are copied from NewOrder. Its
                        // other properties are ignored.
                        cnn.Execute("UPDATE [Order] SET OrderGuid = ?, OrderStatusId = ?, OrderNo = ? Where OrderGuid = ?", NewOrder.OrderGuid, NewOrder.OrderStatusId, NewOrder.OrderNo, OldOrderGuid);

                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Single-item form of SaveOrderItemList with the same insert-or-upsert choice on
        /// OrderItemID.
        /// </summary>
        public void SaveOrderItemList(OrderItem data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        if (data.OrderItemID < 1)
                            cnn.Insert(data, typeof(OrderItem));
                        else
                            cnn.InsertOrReplace(data, typeof(OrderItem));
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Returns the one item with this ID when OrderItemID is above 0. With the default -1, or
        /// with 0, it returns every OrderItem row.
        /// </summary>
        public List<OrderItem> GetOrderItemList(int OrderItemID = -1)
        {

            var response = new List<OrderItem>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        // The ID is formatted into the SQL, which can only produce a number
                        // because it is an int.
                        if (OrderItemID > 0)
                            response = cnn.Query<OrderItem>(string.Format("Select * From OrderItem Where OrderItemID = {0}", OrderItemID)).ToList();
                        else
                            response = cnn.Query<OrderItem>("Select * From OrderItem").ToList();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Returns all items linked to one order through OrderGuid, in the order SQLite yields
        /// them.
        /// </summary>
        public List<OrderItem> GetOrderItemListOrderWise(string OrderGuid)
        {

            var response = new List<OrderItem>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();

                        response = cnn.Query<OrderItem>("Select * From OrderItem Where OrderGuid = ?", OrderGuid).ToList();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Deletes one OrderItem by primary key. The default -1 normally matches no row.
        /// </summary>
        public void RemoveOrderItemList(int OrderItemID = -1)
        {

            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        cnn.Delete<OrderItem>(OrderItemID);
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Empties OrderItem for every order at once.
        /// </summary>
        public void ClearOrderItemList()
        {
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        cnn.DeleteAll<OrderItem>();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion OrderItem

        #region PCOrder

        /// <summary>
        /// Upserts each PCOrder by primary key in one transaction, replacing whole rows on
        /// conflict.
        /// </summary>
        public void SavePCOrderList(List<PCOrder> data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        foreach (var item in data)
                        {
                            cnn.InsertOrReplace(item, typeof(PCOrder));
                        }
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Single-row form of SavePCOrderList.
        /// </summary>
        public void SavePCOrderList(PCOrder data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        cnn.InsertOrReplace(data, typeof(PCOrder));
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns PCOrder rows with IsDeleted -1, in no set order.
        /// </summary>
        public List<PCOrder> GetPCOrderList()
        {
            List<PCOrder> response = new List<PCOrder>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        response = cnn.Query<PCOrder>("Select * From [PCOrder] Where IsDeleted = -1").ToList();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// The string is matched against the OrderID column, not an OrderGuid column, so callers
        /// must pass the value stored in OrderID.
        /// </summary>
        public List<PCOrder> GetPCOrderList(string OrderGuid)
        {
            List<PCOrder> response = new List<PCOrder>();
            try
            {
                lock (collisionLock)
                {
                    using (var cnn = new SQLiteConnection(DBpath, true))
                    {
                        if (!cnn.IsInTransaction)
                            cnn.BeginTransaction();
                        response = cnn.Query<PCOrder>("Select * From [PCOrder] Where OrderID = ? And IsDeleted = -1", OrderGuid).ToList();
                        cnn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        #endregion PCOrder
    }
}
