/*
 * Stores and reads several catalogue lookup tables in a local SQLite database through sqlite-net,
 * with one region per model type. Most regions offer a bulk upsert, a single upsert, a read that
 * is optionally filtered by ID, delete by key and clear-all; the last region offers only the
 * upserts and the read. Each call opens its own SQLiteConnection on DBpath, begins a transaction,
 * does its work and commits, so no connection or transaction outlives a call. Work is serialized
 * on the shared collisionLock, and exceptions are caught and discarded inside each method, so
 * callers never see a failure.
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
		#region OOrnamentCategoryBrandMapping
		/// <summary>
		/// Upserts every non-null list element in one transaction. sqlite-net's InsertOrReplace
		/// replaces any existing row with the same primary key, so calling this again with the same
		/// rows leaves one copy of each.
		/// </summary>
		public void SaveOOrnamentCategoryBrandMappingList(List<OOrnamentCategoryBrandMappingList> data, bool IsFirstTime = false)
		{
			try
			{
				// A null list returns before the database is touched. An empty list still opens
				// the connection and commits an empty transaction.
				if (data == null)
					return;
				// Holding collisionLock for the whole connection lifetime keeps concurrent callers
				// in this class from interleaving their transactions on the same file.
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						// A newly opened connection is not in a transaction, so this guard always
						// begins one here, and everything up to Commit is applied as a unit.
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						foreach (var item in data)
						{
							// The inner catch skips only the failing element. For example, with
							// three items where the second throws, the first and third are still
							// written when Commit runs.
							try
							{
								Db.InsertOrReplace(item);
							}
							catch (Exception)
							{
							}
						}
						// Commit makes all surviving upserts visible at once. If an exception
						// escapes before this line, the using block closes the connection with the
						// transaction still open, and SQLite rolls the pending writes back.
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Single-row upsert wrapped in its own transaction. Unlike the list overload there is no
        /// inner catch, so a failure here leaves nothing written and is swallowed by the outer
        /// catch.
        /// </summary>
        public void SaveOOrnamentCategoryBrandMappingList(OOrnamentCategoryBrandMappingList data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var Db = new SQLiteConnection(DBpath))
                    {
                        if (!Db.IsInTransaction)
                            Db.BeginTransaction();

                        // Passing the type explicitly tells sqlite-net which table mapping to use,
                        // rather than having it inferred from the object.
                        Db.InsertOrReplace(data, typeof(OOrnamentCategoryBrandMappingList));
                       
                        Db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Returns the rows matching ID, or all rows when ID is zero or negative; the default of -1
		/// selects the whole table.
		/// </summary>
		public List<OOrnamentCategoryBrandMappingList> GetOOrnamentCategoryBrandMappingList(int ID = -1)
		{
			// Pre-set to an empty list so that a failed open or query still returns an empty,
			// non-null result.
			var data = new List<OOrnamentCategoryBrandMappingList>();
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						// Only a positive ID adds the WHERE clause. For example, ID 7 returns the
						// row or rows whose ID column is 7, or an empty list if there are none,
						// while ID 0 returns every row.
						if (ID > 0)
							data = Db.Query<OOrnamentCategoryBrandMappingList>(string.Format("Select * From OOrnamentCategoryBrandMappingList WHERE ID = {0}", ID)).ToList();
						else
							data = Db.Query<OOrnamentCategoryBrandMappingList>("Select * From OOrnamentCategoryBrandMappingList").ToList();
						// The read runs inside the same begin/commit pattern as the writes, so it
						// sees a consistent snapshot while the lock is held.
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
			// The result is the list built by Query, fully materialized by ToList before the
			// connection is disposed.
			return data;
		}

		/// <summary>
		/// Deletes the single row whose primary key equals ID. The default of -1 removes a row only
		/// if one actually has that key; otherwise nothing changes.
		/// </summary>
		public void RemoveOOrnamentCategoryBrandMappingList(int ID = -1)
		{
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						// sqlite-net issues a delete by primary key; a key that matches no row
						// affects zero rows and does not throw.
						Db.Delete<OOrnamentCategoryBrandMappingList>(ID);
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Empties the table in one committed transaction; there is no filter.
		/// </summary>
		public void ClearOOrnamentCategoryBrandMappingList()
		{
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						// DeleteAll removes the rows but keeps the table and its schema, so later
						// saves work without recreating it.
						Db.DeleteAll<OOrnamentCategoryBrandMappingList>();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region OOrnamentCategoryMapping
		/// <summary>
		/// Same bulk upsert pattern as the brand mapping list: null returns early, a failing
		/// element is skipped, and the rest commit together.
		/// </summary>
		public void SaveOOrnamentCategoryMappingList(List<OOrnamentCategoryMappingList> data, bool IsFirstTime = false)
		{
			try
			{
				if (data == null)
					return;
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						foreach (var item in data)
						{
							try
							{
								// A row that fails to insert is dropped silently, so the stored
								// table can have fewer rows than the list passed in.
								Db.InsertOrReplace(item);
							}
							catch (Exception)
							{
							}
						}
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}


        /// <summary>
        /// Single-row upsert in its own transaction; the type argument selects the table mapping.
        /// </summary>
        public void SaveOOrnamentCategoryMappingList(OOrnamentCategoryMappingList data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var Db = new SQLiteConnection(DBpath))
                    {
                        if (!Db.IsInTransaction)
                            Db.BeginTransaction();

                        Db.InsertOrReplace(data, typeof(OOrnamentCategoryMappingList));

                        Db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Positive ID filters by the ID column; any other value returns the whole table. There is
		/// no IsActive filter here.
		/// </summary>
		public List<OOrnamentCategoryMappingList> GetOOrnamentCategoryMappingList(int ID = -1)
		{
			var data = new List<OOrnamentCategoryMappingList>();
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						if (ID > 0)
							data = Db.Query<OOrnamentCategoryMappingList>(string.Format("Select * From OOrnamentCategoryMappingList WHERE ID = {0}", ID)).ToList();
						else
							data = Db.Query<OOrnamentCategoryMappingList>("Select * From OOrnamentCategoryMappingList").ToList();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
			return data;
		}

		/// <summary>
		/// Deletes by primary key in its own transaction; an unmatched key leaves the table
		/// unchanged.
		/// </summary>
		public void RemoveOOrnamentCategoryMappingList(int ID = -1)
		{
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						Db.Delete<OOrnamentCategoryMappingList>(ID);
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Removes every row of this table inside one transaction.
		/// </summary>
		public void ClearOOrnamentCategoryMappingList()
		{
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						Db.DeleteAll<OOrnamentCategoryMappingList>();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region OOrnamentCollectionCategoryMapping
		/// <summary>
		/// Bulk upsert for collection-to-category mappings, with per-element failure isolation and
		/// a single commit.
		/// </summary>
		public void SaveOOrnamentCollectionCategoryMappingList(List<OOrnamentCollectionCategoryMappingList> data, bool IsFirstTime = false)
		{
			try
			{
				if (data == null)
					return;
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						foreach (var item in data)
						{
							try
							{
								Db.InsertOrReplace(item);
							}
							catch (Exception)
							{
							}
						}
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Writes one mapping row. It replaces an existing row with the same primary key, so this
        /// works both for adding and for updating.
        /// </summary>
        public void SaveOOrnamentCollectionCategoryMappingList(OOrnamentCollectionCategoryMappingList data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var Db = new SQLiteConnection(DBpath))
                    {
                        if (!Db.IsInTransaction)
                            Db.BeginTransaction();

                        Db.InsertOrReplace(data, typeof(OOrnamentCollectionCategoryMappingList));

                        Db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Unfiltered read when ID is zero or below; with a positive ID, only rows whose ID column
		/// matches are returned.
		/// </summary>
		public List<OOrnamentCollectionCategoryMappingList> GetOOrnamentCollectionCategoryMappingList(int ID = -1)
		{
			var data = new List<OOrnamentCollectionCategoryMappingList>();
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						if (ID > 0)
							data = Db.Query<OOrnamentCollectionCategoryMappingList>(string.Format("Select * From OOrnamentCollectionCategoryMappingList WHERE ID = {0}", ID)).ToList();
						else
							data = Db.Query<OOrnamentCollectionCategoryMappingList>("Select * From OOrnamentCollectionCategoryMappingList").ToList();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
			return data;
		}

		/// <summary>
		/// Removes one row by primary key.
		/// </summary>
		public void RemoveOOrnamentCollectionCategoryMappingList(int ID = -1)
		{
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						Db.Delete<OOrnamentCollectionCategoryMappingList>(ID);
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Clears the whole table; the rows are gone once Commit succeeds.
		/// </summary>
		public void ClearOOrnamentCollectionCategoryMappingList()
		{
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						Db.DeleteAll<OOrnamentCollectionCategoryMappingList>();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region OOrnamentCollectionMapping
		/// <summary>
		/// Bulk upsert for collection mappings, with the same skip-on-failure behaviour per
		/// element.
		/// </summary>
		public void SaveOOrnamentCollectionMappingList(List<OOrnamentCollectionMappingList> data, bool IsFirstTime = false)
		{
			try
			{
				if (data == null)
					return;
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						foreach (var item in data)
						{
							try
							{
								Db.InsertOrReplace(item);
							}
							catch (Exception)
							{
							}
						}
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Single upsert for one collection mapping row.
        /// </summary>
        public void SaveOOrnamentCollectionMappingList(OOrnamentCollectionMappingList data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var Db = new SQLiteConnection(DBpath))
                    {
                        if (!Db.IsInTransaction)
                            Db.BeginTransaction();

                        Db.InsertOrReplace(data, typeof(OOrnamentCollectionMappingList));

                        Db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Returns all collection mapping rows, or those with the given positive ID; on any failure
		/// it returns an empty list.
		/// </summary>
		public List<OOrnamentCollectionMappingList> GetOOrnamentCollectionMappingList(int ID = -1)
		{
			var data = new List<OOrnamentCollectionMappingList>();
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						if (ID > 0)
							data = Db.Query<OOrnamentCollectionMappingList>(string.Format("Select * From OOrnamentCollectionMappingList WHERE ID = {0}", ID)).ToList();
						else
							data = Db.Query<OOrnamentCollectionMappingList>("Select * From OOrnamentCollectionMappingList").ToList();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
			return data;
		}

		/// <summary>
		/// Deletes by primary key; with the default of -1 it normally matches nothing.
		/// </summary>
		public void RemoveOOrnamentCollectionMappingList(int ID = -1)
		{
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						Db.Delete<OOrnamentCollectionMappingList>(ID);
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Deletes all collection mapping rows in one transaction.
		/// </summary>
		public void ClearOOrnamentCollectionMappingList()
		{
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						Db.DeleteAll<OOrnamentCollectionMappingList>();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region OCatalogueCategoryType
		/// <summary>
		/// Bulk upsert for category types. Rows are stored whatever their IsActive value, even
		/// though the read below returns only active ones.
		/// </summary>
		public void SaveOCatalogueCategoryTypeList(List<OCatalogueCategoryTypeList> data, bool IsFirstTime = false)
		{
			try
			{
				if (data == null)
					return;
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						foreach (var item in data)
						{
							try
							{
								Db.InsertOrReplace(item);
							}
							catch (Exception)
							{
							}
						}
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Single upsert for one category type row.
        /// </summary>
        public void SaveOCatalogueCategoryTypeList(OCatalogueCategoryTypeList data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var Db = new SQLiteConnection(DBpath))
                    {
                        if (!Db.IsInTransaction)
                            Db.BeginTransaction();

                        Db.InsertOrReplace(data, typeof(OCatalogueCategoryTypeList));

                        Db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Unlike the mapping reads, both branches here return only rows with IsActive = 1.
		/// </summary>
		public List<OCatalogueCategoryTypeList> GetOCatalogueCategoryTypeList(int ID = -1)
		{
			var data = new List<OCatalogueCategoryTypeList>();
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						if (ID > 0)
						{
							// For example, a stored row with ID 5 and IsActive 0 is not returned
							// for ID 5, giving an empty list even though the row exists.
							data = Db.Query<OCatalogueCategoryTypeList>(string.Format(@"Select * From OCatalogueCategoryTypeList WHERE ID = {0} AND IsActive = 1", ID)).ToList();
						}
						else
							data = Db.Query<OCatalogueCategoryTypeList>("Select * From OCatalogueCategoryTypeList WHERE IsActive = 1").ToList();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
			return data;
		}

		/// <summary>
		/// Deletes by primary key, including inactive rows that the read above would hide.
		/// </summary>
		public void RemoveOCatalogueCategoryTypeList(int ID = -1)
		{
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						Db.Delete<OCatalogueCategoryTypeList>(ID);
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Clears active and inactive rows alike.
		/// </summary>
		public void ClearOCatalogueCategoryTypeList()
		{
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						Db.DeleteAll<OCatalogueCategoryTypeList>();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region OCatalogueCollectionType
		/// <summary>
		/// Bulk upsert for collection types, with each element isolated by its own catch.
		/// </summary>
		public void SaveOCatalogueCollectionTypeList(List<OCatalogueCollectionTypeList> data, bool IsFirstTime = false)
		{
			try
			{
				if (data == null)
					return;
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						foreach (var item in data)
						{
							try
							{
								Db.InsertOrReplace(item);
							}
							catch (Exception)
							{
							}
						}
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Single upsert for one collection type row.
        /// </summary>
        public void SaveOCatalogueCollectionTypeList(OCatalogueCollectionTypeList data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var Db = new SQLiteConnection(DBpath))
                    {
                        if (!Db.IsInTransaction)
                            Db.BeginTransaction();

                        Db.InsertOrReplace(data, typeof(OCatalogueCollectionTypeList)); 

                        Db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Returns only active collection types; a positive ID further narrows the result to that
		/// ID.
		/// </summary>
		public List<OCatalogueCollectionTypeList> GetOCatalogueCollectionTypeList(int ID = -1)
		{
			var data = new List<OCatalogueCollectionTypeList>();
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						// A zero or negative ID skips the ID condition but keeps the IsActive = 1
						// condition.
						if (ID > 0)
							data = Db.Query<OCatalogueCollectionTypeList>(string.Format("Select * From OCatalogueCollectionTypeList WHERE ID = {0} AND IsActive = 1", ID)).ToList();
						else
							data = Db.Query<OCatalogueCollectionTypeList>("Select * From OCatalogueCollectionTypeList WHERE IsActive = 1").ToList();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
			return data;
		}

		/// <summary>
		/// Removes one collection type by primary key, whatever its active state.
		/// </summary>
		public void RemoveOCatalogueCollectionTypeList(int ID = -1)
		{
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						Db.Delete<OCatalogueCollectionTypeList>(ID);
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Removes every collection type row.
		/// </summary>
		public void ClearOCatalogueCollectionTypeList()
		{
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						Db.DeleteAll<OCatalogueCollectionTypeList>();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region ODesignCodeList
		/// <summary>
		/// Bulk upsert for design codes, using the same transaction and per-element catch pattern.
		/// </summary>
		public void SaveODesignCodeList(List<ODesignCodeList> data, bool IsFirstTime = false)
		{
			try
			{
				if (data == null)
					return;
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						foreach (var item in data)
						{
							try
							{
								Db.InsertOrReplace(item);
							}
							catch (Exception)
							{
							}
						}
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}


        /// <summary>
        /// Single upsert for one design code.
        /// </summary>
        public void SaveODesignCodeList(ODesignCodeList data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var Db = new SQLiteConnection(DBpath))
                    {
                        if (!Db.IsInTransaction)
                            Db.BeginTransaction();

                        Db.InsertOrReplace(data, typeof(ODesignCodeList));

                        Db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Reads active design codes, all of them or those with a positive ID.
		/// </summary>
		public List<ODesignCodeList> GetODesignCodeList(int ID = -1)
		{
			var data = new List<ODesignCodeList>();
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						// Both queries require IsActive = 1, so inactive codes are never returned
						// by this method.
						if (ID > 0)
							data = Db.Query<ODesignCodeList>(string.Format("Select * From ODesignCodeList WHERE ID = {0} AND IsActive = 1", ID)).ToList();
						else
							data = Db.Query<ODesignCodeList>("Select * From ODesignCodeList WHERE IsActive = 1").ToList();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
			return data;
		}

		/// <summary>
		/// The order of steps here differs from the other removes: the connection is opened and the
		/// transaction begun before collisionLock is taken.
		/// </summary>
		public void RemoveODesignCodeList(int ID = -1)
		{
			try
			{
				using (var Db = new SQLiteConnection(DBpath))
				{
					if (!Db.IsInTransaction)
						Db.BeginTransaction();
					// Only the delete statement runs under collisionLock; the open, begin and
					// commit happen outside it.
					lock (collisionLock)
					{
						Db.Delete<ODesignCodeList>(ID);
					}
					Db.Commit();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Deletes every design code row under the lock, like the other clears.
		/// </summary>
		public void ClearODesignCodeList()
		{
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						Db.DeleteAll<ODesignCodeList>();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion
	
		#region OMasterDataList
		/// <summary>
		/// Bulk upsert for master data rows. Only save and read are defined for this type, with no
		/// remove or clear.
		/// </summary>
		public void SaveOMasterDataList(List<OMasterDataList> data, bool IsFirstTime = false)
		{
			try
			{
				if (data == null)
					return;
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						foreach (var item in data)
						{
							try
							{
								Db.InsertOrReplace(item);
							}
							catch (Exception)
							{
							}
						}
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Upserts a single master data row.
        /// </summary>
        public void SaveOMasterDataList(OMasterDataList data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var Db = new SQLiteConnection(DBpath))
                    {
                        if (!Db.IsInTransaction)
                            Db.BeginTransaction();

                        Db.InsertOrReplace(data, typeof(OMasterDataList)); 

                        Db.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Returns active master data rows, optionally limited to one ID.
		/// </summary>
		public List<OMasterDataList> GetOMasterDataList(int ID = -1)
		{
			var data = new List<OMasterDataList>();
			try
			{
				lock (collisionLock)
				{
					using (var Db = new SQLiteConnection(DBpath))
					{
						if (!Db.IsInTransaction)
							Db.BeginTransaction();
						// The conditions are written in the opposite order to the other filtered
						// reads, but the result is the same: IsActive = 1 and, when ID is
						// positive, a matching ID.
						if (ID > 0)
							data = Db.Query<OMasterDataList>(string.Format("Select * From OMasterDataList WHERE IsActive = 1 AND ID = {0}", ID)).ToList();
						else
							data = Db.Query<OMasterDataList>("Select * From OMasterDataList WHERE IsActive = 1").ToList();
						Db.Commit();
					}
				}
			}
			catch (Exception)
			{
			}
			return data;
		}
		#endregion
	}
}
