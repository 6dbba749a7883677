/*
 * Stores and reads local SQLite rows for PC orders and their items, order details, order images,
 * image listing entries and OCBSizeData through sqlite-net. Each method opens its own connection
 * to DBpath, starts a transaction, runs its statements and commits. A method's writes therefore
 * land together, or are dropped when the connection is disposed if an exception escapes before
 * Commit. Every method that writes, and most reads, serialize on the shared collisionLock, so such
 * calls on this instance run one at a time. An exception reaching a method's outer catch is
 * discarded: reads return the value they started with, and writes leave the database as it was
 * before the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using AndroidTestApp.SharedData.Models;

namespace AndroidTestApp.SharedData.Service
{
	public partial class DataService
	{
		#region PCOrder

		/// <summary>
		/// Empties both PC order tables in one transaction, items first and then orders. Either
		/// both deletes commit, or an exception skips Commit and SQLite discards both when the
		/// connection is disposed.
		/// </summary>
		public void RemovePCOrderList()
		{
			try
			{
				lock (collisionLock)
				{
					// The true argument is sqlite-net's storeDateTimeAsTicks flag, so DateTime
					// values are stored as ticks; every method here opens the connection the same
					// way, which keeps that format consistent across reads and writes.
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						// A freshly opened connection is never already in a transaction, so
						// BeginTransaction always runs; most methods here repeat this guard.
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.Execute("Delete From PCOrderItem");
						conn.Execute("Delete From PCOrder");
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Same two deletes as the overload above, limited to one order's GUID. The value is bound
		/// as a parameter, so a null GUID matches no rows, because SQL equality with NULL is never
		/// true.
		/// </summary>
		public void RemovePCOrderList(string OrderGuid)
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.Execute("Delete From PCOrderItem Where OrderGuid = ?", OrderGuid);
						conn.Execute("Delete From PCOrder Where OrderGuid = ?", OrderGuid);
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Clears only the PCOrder table; PCOrderItem rows stay, unlike the parameterless
		/// RemovePCOrderList, which empties both.
		/// </summary>
		public void ClearPCOrderList()
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.DeleteAll<PCOrder>();
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Upserts each item by primary key. The per-item try lets a failing item be skipped while
		/// the rest still commit. A null list returns before any connection is opened, and an empty
		/// list commits an empty transaction.
		/// </summary>
		public void SavePCOrderItemList(List<PCOrderItem> data)
		{
			try
			{
				if (data == null) return;
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						foreach (PCOrderItem item in data)
						{
							try
							{
								conn.InsertOrReplace(item);
							}
							catch (Exception ex) { }
						}
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Single-item form of the list save; here a failing InsertOrReplace skips Commit, so
		/// nothing is written.
		/// </summary>
		public void SavePCOrderItemList(PCOrderItem data)
		{
			try
			{
				if (data == null) return;
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.InsertOrReplace(data);
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// The argument is matched against the OrderGuid column and returns every item of that
		/// order. With no match, or on an exception, the result is the empty list created first.
		/// </summary>
		public List<PCOrderItem> GetPCOrderItemList(string OrderItemGuid)
		{
			List<PCOrderItem> list = new List<PCOrderItem>();
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						list = (from x in conn.Query<PCOrderItem>("Select * From PCOrderItem Where OrderGuid = ?", OrderItemGuid) select x).ToList();
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
			return list;
		}

		/// <summary>
		/// Same as GetPCOrderItemList but filtered on the LivePOrderGuid column.
		/// </summary>
		public List<PCOrderItem> GetPCOrderItemListOrderWise(string LivePOrderGuid)
		{
			List<PCOrderItem> list = new List<PCOrderItem>();
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						list = (from x in conn.Query<PCOrderItem>("Select * From PCOrderItem Where LivePOrderGuid = ?", LivePOrderGuid) select x).ToList();
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
			return list;
		}

		/// <summary>
		/// Delete&lt;T&gt; takes a primary-key value, so this removes the PCOrderItem whose key
		/// equals the given string. RemovePCOrderList(string) is the method that deletes by the
		/// OrderGuid column.
		/// </summary>
		public void RemovePCOrderItemList(string OrderGuid)
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.Delete<PCOrderItem>(OrderGuid);
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Empties PCOrderItem alone, leaving PCOrder rows in place.
		/// </summary>
		public void ClearPCOrderItemList()
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.DeleteAll<PCOrderItem>();
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		#endregion

		#region OrderDetail

		/// <summary>
		/// An OrderDetailID below 1 means the row has no stored key yet, so it goes through plain
		/// Insert; any other ID is upserted, overwriting the row with that key. Example: IDs [0, 7]
		/// insert the first as a new row and replace or create row 7. There is no per-item catch,
		/// so one failing row stops the loop and leaves the whole batch uncommitted.
		/// </summary>
		public void SaveOrderDetailList(List<OrderDetail> data)
		{
			try
			{
				if (data == null) return;
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						foreach (OrderDetail item in data)
						{
							if (item.OrderDetailID < 1)
							{
								conn.Insert(item);
							}
							else
							{
								conn.InsertOrReplace(item);
							}
						}
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Moves all order details from one order GUID to another. It rewrites each matching row
		/// with the new GUID and saves it back under the same insert-or-upsert rule as
		/// SaveOrderDetailList.
		/// </summary>
		public void UpdateOrderDetailList(string OldOrderGuid, string NewOrderGuid)
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
                        // Both sides are lowercased, so "ABC" and "abc" count as the same GUID.
                        // The matching rows are fully loaded into a list before any write, so
                        // saving them inside the loop does not disturb the query.
                        List<OrderDetail> list = conn.Table<OrderDetail>().Where(x => x.OrderGuid.ToLower() == OldOrderGuid.ToLower()).ToList();
						foreach (OrderDetail item in list)
						{
							item.OrderGuid = NewOrderGuid;
							// Rows read from the table carry their stored IDs, so they normally
							// take the InsertOrReplace branch and are overwritten in place rather
							// than duplicated.
							if (item.OrderDetailID < 1)
							{
								conn.Insert(item);
							}
							else
							{
								conn.InsertOrReplace(item);
							}
						}
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Single-row form of SaveOrderDetailList, using the same ID test.
		/// </summary>
		public void SaveOrderDetailList(OrderDetail data)
		{
			try
			{
				if (data == null) return;
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						if (data.OrderDetailID < 1)
						{
							conn.Insert(data);
						}
						else
						{
							conn.InsertOrReplace(data);
						}
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Any ID above 0 selects that one row; 0, negatives and the default -1 all return the
		/// whole table. The ID is formatted into the SQL as a positive int, so only digits reach
		/// the statement.
		/// </summary>
		public List<OrderDetail> GetOrderDetailList(int OrderDetailID = -1)
		{
			List<OrderDetail> list = new List<OrderDetail>();
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						if (OrderDetailID > 0)
						{
							list = (from x in conn.Query<OrderDetail>(string.Format("Select * From OrderDetail Where OrderDetailID = {0}", OrderDetailID)) select x).ToList();
						}
						else
						{
							list = (from x in conn.Query<OrderDetail>("Select * From OrderDetail") select x).ToList();
						}
						conn.Commit();
					}
				}
			}
			catch (Exception ex)
			{
			}
			return list;
		}

		/// <summary>
		/// Returns every detail row for one order, in whatever order SQLite yields them, since no
		/// ORDER BY is given.
		/// </summary>
		public List<OrderDetail> GetOrderDetailListOrderWise(string OrderGuid)
		{
			List<OrderDetail> list = new List<OrderDetail>();
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						list = (from x in conn.Query<OrderDetail>("Select * From OrderDetail Where OrderGuid = ?", OrderGuid) select x).ToList();
						conn.Commit();
					}
				}
			}
			catch (Exception ex)
			{
			}
			return list;
		}

        /// <summary>
        /// Selects only the PartyCode column, so each returned OrderDetail has PartyCode filled and
        /// every other property left at its default. The list holds one entry per matching row,
        /// duplicates included.
        /// </summary>
        public List<OrderDetail> GetPartyCodeOrderDetailListOrderWise(string OrderGuid)
        {
            List<OrderDetail> list = new List<OrderDetail>();
            try
            {
                lock (collisionLock)
                {
                    using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }
                        list = (from x in conn.Query<OrderDetail>("Select PartyCode From OrderDetail Where OrderGuid = ?", OrderGuid) select x).ToList();
                        conn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return list;
        }

		/// <summary>
		/// Deletes the OrderDetail whose primary key equals the ID; with the default -1, nothing is
		/// removed unless a row is keyed -1.
		/// </summary>
		public void RemoveOrderDetailList(int OrderDetailID = -1)
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.Delete<OrderDetail>(OrderDetailID);
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Empties the OrderDetail table in a single committed delete.
		/// </summary>
		public void ClearOrderDetailList()
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.DeleteAll<OrderDetail>();
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		#endregion

		#region OrderImages

		/// <summary>
		/// Same save rule as SaveOrderDetailList, keyed on ID: values below 1 insert and others
		/// upsert. One failing row leaves the whole batch uncommitted.
		/// </summary>
		public void SaveOrderImages(List<OrderImages> data, bool IsFirstTime = false)
		{
			try
			{
				if (data == null) return;
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						foreach (OrderImages item in data)
						{
							if (item.ID < 1)
							{
								conn.Insert(item);
							}
							else
							{
								conn.InsertOrReplace(item);
							}
						}
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Single-row form of SaveOrderImages, using the same ID test.
		/// </summary>
		public void SaveOrderImages(OrderImages data)
		{
			try
			{
				if (data == null) return;
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						if (data.ID < 1)
						{
							conn.Insert(data);
						}
						else
						{
							conn.InsertOrReplace(data);
						}
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Returns all image rows of one order, or an empty list when none match.
		/// </summary>
		public List<OrderImages> GetOrderImages(string OrderGuid)
		{
			List<OrderImages> list = new List<OrderImages>();
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						list = (from x in conn.Query<OrderImages>("SELECT * FROM OrderImages WHERE OrderGuid = ?", OrderGuid) select x).ToList();
						conn.Commit();
					}
				}
			}
			catch (Exception ex)
			{
			}
			return list;
		}

		/// <summary>
		/// Deletes the OrderImages row whose primary key equals the ID; the default -1 removes
		/// nothing unless such a key exists.
		/// </summary>
		public void RemoveOrderImages(int ID = -1)
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.Delete<OrderImages>(ID);
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Empties the OrderImages table.
		/// </summary>
		public void ClearOrderImages()
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.DeleteAll<OrderImages>();
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		#endregion

		#region Image Listing

		/// <summary>
		/// Upserts each listing entry by primary key, skipping entries that throw so the others
		/// still commit.
		/// </summary>
		public void SaveImageLists(List<ImageList> data, bool IsFirstTime = false)
		{
			try
			{
				if (data == null) return;
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}

						foreach (ImageList item in data)
						{
							try
							{
								conn.InsertOrReplace(item);
							}
							catch (Exception ex) { }
						}
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Sets the download flag on every ImageList row whose ImageActualName equals the URL. The
		/// flag is written as the literal 1 or 0 because SQLite stores booleans as integers, while
		/// the URL is bound as a parameter. A null or empty URL returns without touching the
		/// database.
		/// </summary>
		public void UpdateImageState(string ImageURL, bool IsDownloaded)
		{
			try
			{
				if (string.IsNullOrEmpty(ImageURL)) return;
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						string isDowload = IsDownloaded ? "1" : "0";
						conn.Execute("UPDATE ImageList SET IsDownloaded = " + isDowload + " WHERE ImageActualName = ?", ImageURL);
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Unlike UpdateImageState, this matches names ignoring case, changes only the first
		/// matching row and writes the whole row back. If no row matches, nothing is added.
		/// </summary>
		public void SaveImageListing(string ImageURL, bool IsDownloaded)
		{
			try
			{
				if (string.IsNullOrEmpty(ImageURL)) return;
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}

                        ImageList imgList = conn.Table<ImageList>().Where(x => x.ImageActualName.ToLower() == ImageURL.ToLower()).FirstOrDefault();
						if (imgList != null)
						{
							imgList.IsDownloaded = IsDownloaded;
							conn.InsertOrReplace(imgList);
						}
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// FirstOrDefault replaces the initial empty object, so a name with no match returns null;
		/// only an exception returns the fresh, empty ImageList.
		/// </summary>
		public ImageList GetImageListing(string fileName)
		{
			ImageList img = new ImageList();
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
                        img = (from x in conn.Query<ImageList>("Select * From ImageList Where ImageActualName = ?", fileName) select x).FirstOrDefault();
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
			return img;
		}

		/// <summary>
		/// Lists entries not yet marked downloaded, with only ImageActualName filled. A row whose
		/// IsDownloaded is NULL is left out too, because NULL != 1 is not true in SQL.
		/// </summary>
		public List<ImageList> GetRemaingingImageList()
		{
			List<ImageList> img = new List<ImageList>();
			try
			{
				using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
				{
					img = (from x in conn.Query<ImageList>("Select ImageActualName From ImageList Where IsDownloaded != 1") select x).ToList();
				}
			}
			catch (Exception ex) { }
			return img;
		}

		public List<ImageList> GetAllImageList()
		{
            List<ImageList> img = new List<ImageList>();
			try
			{
				using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
				{
					if (!conn.IsInTransaction)
					{
						conn.BeginTransaction();
					}
                    // REPLACE strips every occurrence of GlobalVariable.ImageURL from the stored
                    // name, and a row is dropped if what remains equals an ImageName of an
                    // inactive product. Example: with prefix P/, a row named P/a.jpg becomes a.jpg
                    // and is excluded when OProductGPList has a.jpg with IsActive = 0. If any
                    // inactive product's ImageName is NULL, NOT IN yields no rows at all.
                    img = (from x in conn.Query<ImageList>("Select * From ImageList WHERE REPLACE(ImageActualName, ?, '') NOT IN (SELECT ImageName FROM OProductGPList WHERE IsActive = 0)", GlobalVariable.ImageURL)
                                                            select x).ToList();
					conn.Commit();
				}
			}
			catch (Exception ex) { }
			return img;
		}

		/// <summary>
		/// Counts rows flagged as downloaded. Together with GetRemaingingImageList this splits
		/// entries by the flag, except rows whose flag is NULL, which neither one includes. Returns
		/// 0 if the query fails.
		/// </summary>
		public int GetDownloadedImageCount()
		{
			int count = 0;
			try
			{
				using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
				{
					if (!conn.IsInTransaction)
					{
						conn.BeginTransaction();
					}
					count = conn.ExecuteScalar<int>("Select Count(*) from ImageList Where IsDownloaded = 1");
					conn.Commit();
				}
			}
			catch (Exception ex) { }
			return count;
		}


		/// <summary>
		/// Counts active rows in OProductGPList, not ImageList entries, and returns 0 if the query
		/// fails.
		/// </summary>
		public int GetProductCount()
		{
			int count = 0;
			try
			{
				using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
				{
					if (!conn.IsInTransaction)
					{
						conn.BeginTransaction();
					}
					count = conn.ExecuteScalar<int>("Select Count(*) from OProductGPList Where IsActive = 1");
					conn.Commit();
				}
			}
			catch (Exception ex) { }
			return count;
		}

		/// <summary>
		/// Deletes the ImageList row whose primary key equals the ID; the default -1 matches only a
		/// row keyed -1.
		/// </summary>
		public void RemoveImageList(int ID = -1)
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.Delete<ImageList>(ID);
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Empties the ImageList table.
		/// </summary>
		public void ClearImageList()
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.DeleteAll<ImageList>();
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Keeps only entries whose name starts with the fixed prefix in the pattern and deletes
		/// all others. The trailing % matches any ID suffix, and SQLite's LIKE ignores ASCII letter
		/// case, so names differing from the prefix only in letter case are kept as well.
		/// </summary>
		public void DeleteExcludingProductImage()
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.Execute("DELETE FROM ImageList Where ImageActualName Not Like 'http://shop.example/Services/AndrdDocumentDownload.ashx?websiteid=1&id=%'");
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		#endregion

		#region OCBSizeData

		/// <summary>
		/// Upserts each size row by primary key, skipping rows that throw so the others still
		/// commit.
		/// </summary>
		public void SaveOCBSizeData(List<OCBSizeData> data, bool IsFirstTime = false)
		{
			try
			{
				if (data == null) return;
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}

						foreach (OCBSizeData item in data)
						{
							try
							{
								conn.InsertOrReplace(item);
							}
							catch (Exception ex) { }
						}
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Single-row form of SaveOCBSizeData; a failure here skips Commit, so nothing is written.
		/// </summary>
		public void SaveOCBSizeData(OCBSizeData data)
		{
			try
			{
				if (data == null) return;
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.InsertOrReplace(data);
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Builds the filter from whichever IDs are positive. Both give BrandID = b And
		/// OrnamentCategoryID = c, one gives that column alone, and neither gives the whole table.
		/// Example: BrandID 3 and OCategoryID 0 produce " Where BrandID = 3". Both values are
		/// positive ints when used, so only digits reach the SQL.
		/// </summary>
		public List<OCBSizeData> GetOCBSizeData(int BrandID, int OCategoryID)
		{
			List<OCBSizeData> list = new List<OCBSizeData>();
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
                        string whereClause = "";
                        if (BrandID > 0 && OCategoryID > 0) { whereClause = string.Format(" Where BrandID = {0} And OrnamentCategoryID = {1}", BrandID, OCategoryID); }
                        else if (BrandID > 0) { whereClause = string.Format(" Where BrandID = {0}", BrandID); }
                        else if (OCategoryID > 0) { whereClause = string.Format(" Where OrnamentCategoryID = {0}", OCategoryID); }
                        // The leading space in whereClause and the trailing space after the table
                        // name keep the pieces apart. An empty clause leaves a plain select of
                        // every row.
                        list = (from x in conn.Query<OCBSizeData>("Select * From OCBSizeData " + whereClause) select x).ToList();
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
			return list;
		}

		/// <summary>
		/// Deletes the OCBSizeData row whose primary key equals the ID; the default -1 matches only
		/// a row keyed -1.
		/// </summary>
		public void RemoveOCBSizeData(int ID = -1)
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.Delete<OCBSizeData>(ID);
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		/// <summary>
		/// Empties the OCBSizeData table.
		/// </summary>
		public void ClearOCBSizeData()
		{
			try
			{
				lock (collisionLock)
				{
					using (SQLiteConnection conn = new SQLiteConnection(DBpath, true))
					{
						if (!conn.IsInTransaction)
						{
							conn.BeginTransaction();
						}
						conn.DeleteAll<OCBSizeData>();
						conn.Commit();
					}
				}
			}
			catch (Exception ex) { }
		}

		#endregion
	}
}
