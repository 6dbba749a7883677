/*
 * Runs read queries over the local SQLite product table OProductGPList, plus reads and writes on
 * the ImageFile table, for the partial DataService class. Every public method opens its own
 * SQLiteConnection on DBpath, begins a transaction, runs its statement while holding the shared
 * collisionLock, and commits before the connection is disposed. Any exception is swallowed, so
 * callers get the method's starting value: an empty list, a fresh object, or nothing for void
 * methods. Listing queries add favourite and recent flags through LEFT JOINs. They also limit rows
 * to the brands stored in the current app user's Extra3 text, which ToSafeIdList reduces to plain
 * integers before it is placed in SQL.
 */
using AndroidTestApp.SharedData.Models;
using AndroidTestApp.SharedData.Models.Response;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AndroidTestApp.SharedData.Service
{
    public partial class DataService
    {
        /// <summary>
        /// Turns a comma-separated id string into a list of integers that is safe to paste into an
        /// SQL IN clause. Tokens that do not parse as int are dropped, and kept ones are
        /// re-rendered from the parsed value. For example " 3, x,05" becomes "3,5". A null or empty
        /// input, or one with no valid token, returns an empty string, so callers then build "IN
        /// ()", which SQLite accepts and which matches no row.
        /// </summary>
        private static string ToSafeIdList(string ids)
        {
            // Returning here avoids calling Split on null; an empty string would otherwise yield
            // one empty token that TryParse rejects anyway.
            if (string.IsNullOrEmpty(ids))
                return string.Empty;

            List<string> values = new List<string>();
            foreach (string part in ids.Split(','))
            {
                int value;
                // Trim lets ids written with spaces after commas still parse. Signed values such
                // as "-2" also pass and are kept.
                if (int.TryParse(part.Trim(), out value))
                {
                    // Writing the parsed int back out, instead of the raw token, means only digits
                    // and an optional sign reach the query text.
                    values.Add(value.ToString());
                }
            }
            return string.Join(",", values);
        }

        /// <summary>
        /// Lists active, app-visible products in the currently selected category, shaped for a
        /// grid, with IsFavorite and IsRecent set from whether a matching FavouriteData or
        /// RecentData row exists. ProductField picks a special subset and its own ordering, and
        /// sortOrder picks the ordering otherwise. LimitNo caps the row count only when positive.
        /// On any failure the empty list created here is returned.
        /// </summary>
        public List<OProductGPList> GetProductFieldWiseGPList(int ProductField, int sortOrder, int LimitNo = -1)
        {
            List<OProductGPList> list = new List<OProductGPList>();

            try
            {
                // Here the connection is opened before collisionLock is taken, so only the query
                // building and the query itself run under the lock.
                using (var conn = new SQLiteConnection(DBpath))
                {
                    if (!conn.IsInTransaction)
                    {
                        conn.BeginTransaction();
                    }

                    lock (collisionLock)
                    {
                        string sortOrderQuery = "";
                        // Values 0 to 5 select ascending or descending order on UpdatedDate,
                        // Weight or DesignNo. Any other value leaves the string empty, so no ORDER
                        // BY is added and SQLite returns rows in no set order unless a
                        // ProductField branch below sets one.
                        switch (sortOrder)
                        {
                            case 0:
                                sortOrderQuery = " Order By UpdatedDate ";
                                break;
                            case 1:
                                sortOrderQuery = " Order By UpdatedDate DESC ";
                                break;
                            case 2:
                                sortOrderQuery = " Order By Weight ";
                                break;
                            case 3:
                                sortOrderQuery = " Order By Weight DESC ";
                                break;
                            case 4:
                                sortOrderQuery = " Order By DesignNo ";
                                break;
                            case 5:
                                sortOrderQuery = " Order By DesignNo DESC ";
                                break;
                        }

                        string fieldQuery = string.Empty;
                        // These checks compare against distinct values, so at most one branch
                        // runs. Each branch replaces whatever sortOrder chose, so the caller's
                        // sort is ignored for these fields. For example ProductField 70 with
                        // sortOrder 3 still orders by OrderNo, not by Weight DESC.
                        if (ProductField == 78) // Featured
                        {
                            sortOrderQuery = " ORDER BY OrderNo ";
                            fieldQuery += " AND IsFeatured = 1 ";
                        }
                        if (ProductField == 70) // MostPopular
                        {
                            sortOrderQuery = " ORDER BY OrderNo ";
                            fieldQuery += " AND MostPopular = 1 ";
                        }
                        if (ProductField == 69) // NewArrival
                        {
                            sortOrderQuery = " ORDER BY OrderNo ";
                            fieldQuery += " AND NewArrival = 1 ";
                        }
                        // For 999 the subset is products whose Extra1 is not an empty string,
                        // ordered by Extra1. A NULL Extra1 fails the != test in SQL, so those rows
                        // are left out as well.
                        if (ProductField == 999)
                        {
                            sortOrderQuery = " ORDER BY Extra1 ";
                            fieldQuery += " AND Extra1 != '' ";
                        }


                        //appuserQuery
                        AppUser user = GetAppUser(GlobalVariable.commanRequest.UserID).FirstOrDefault();
                        string appuserQuery = string.Empty;
                        // With no app user found, no brand restriction is added and all brands in
                        // the category are listed. With a user, only BrandID values parsed from
                        // Extra3 pass. For example, an Extra3 of "2,5" adds "AND BrandID IN
                        // (2,5)".
                        if (user != null)
                        {
                            fieldQuery += " AND BrandID IN (" + ToSafeIdList(user.Extra3) + ") ";
                        }

                        string limitQuery = string.Empty;
                        // With the default of -1, or with 0, the query has no LIMIT and returns
                        // every matching row.
                        if (LimitNo > 0)
                        {
                            limitQuery = string.Format(" Limit {0} ", LimitNo);
                        }

                        // GlobalVariable.SelectedCategory is inserted as a column name that must
                        // equal 1, so it has to name an existing flag column of OProductGPList, or
                        // the query fails and the empty list is returned. A product with several
                        // FavouriteData or RecentData rows comes back once per matching join row.
                        list = conn.Query<OProductGPList>("Select " +
                                                        "OProductGPList.ID, " +
                                                        "WDC, DesignNo, Rating, " +
                                                        "ImageName, Size, InchAaniName, " +
                                                        "Weight, Weight2, Weight3, " +
                                                        "CASE WHEN FavouriteData.ProductID IS NULL THEN 0 ELSE 1 END AS IsFavorite, " +
                                                        "CASE WHEN RecentData.ProductID IS NULL THEN 0 ELSE 1 END AS IsRecent, " +
                                                        "DesignCode, ToneID,UpdatedDate,SpecialRemark " +
                                                        "From OProductGPList " +
                                                        "LEFT JOIN FavouriteData ON FavouriteData.ProductID = OProductGPList.ID " +
                                                        "LEFT JOIN RecentData ON RecentData.ProductID = OProductGPList.ID " +
                                                        "WHERE ForApp = 1 And OProductGPList.IsActive = 1 And " + GlobalVariable.SelectedCategory + " = 1 " + fieldQuery + " " + sortOrderQuery + " " + limitQuery);
                    }
                    // The commit ends the transaction begun above; the work is read-only, so it
                    // only releases it.
                    conn.Commit();
                }
            }
            catch (Exception)
            {
            }
            return list;
        }

        /// <summary>
        /// Lists active, app-visible products in the selected category that belong to one catalogue
        /// collection, with the same columns, favourite and recent flags, and brand restriction as
        /// the field-wise listing. The rows are ordered by OrderNo. LimitNo caps the result only
        /// when positive, and any failure yields the empty list.
        /// </summary>
        public List<OProductGPList> GetOProductGPListCatalogueCollectionID(int CatalogueCollectionID, int sortOrder, int LimitNo = -1)
        {
            List<OProductGPList> list = new List<OProductGPList>();

            try
            {
                using (var conn = new SQLiteConnection(DBpath))
                {
                    if (!conn.IsInTransaction)
                    {
                        conn.BeginTransaction();
                    }

                    lock (collisionLock)
                    {
                        string sortOrderQuery = "";
                        switch (sortOrder)
                        {
                            case 0:
                                sortOrderQuery = " Order By UpdatedDate ";
                                break;
                            case 1:
                                sortOrderQuery = " Order By UpdatedDate DESC ";
                                break;
                            case 2:
                                sortOrderQuery = " Order By Weight ";
                                break;
                            case 3:
                                sortOrderQuery = " Order By Weight DESC ";
                                break;
                            case 4:
                                sortOrderQuery = " Order By DesignNo ";
                                break;
                            case 5:
                                sortOrderQuery = " Order By DesignNo DESC ";
                                break;
                        }

                        // This assignment replaces the result of the switch above, so every call
                        // orders by OrderNo, whatever sortOrder is passed.
                        sortOrderQuery = " ORDER BY OrderNo ";

                        string fieldQuery = string.Empty;

                        // CatalogueCollectionID is an int, so formatting it into the text can only
                        // produce a number.
                        fieldQuery += string.Format(" AND CatalogueCollectionID = {0} ", CatalogueCollectionID);

                        //appuserQuery
                        AppUser user = GetAppUser(GlobalVariable.commanRequest.UserID).FirstOrDefault();
                        string appuserQuery = string.Empty;
                        // As in the field-wise listing, a missing app user means no brand filter,
                        // and a user whose Extra3 has no valid ids gets "IN ()" and thus no rows.
                        if (user != null)
                        {
                            fieldQuery += " AND BrandID IN (" + ToSafeIdList(user.Extra3) + ") ";
                        }

                        string limitQuery = string.Empty;
                        if (LimitNo > 0)
                        {
                            limitQuery = string.Format(" Limit {0} ", LimitNo);
                        }

                        list = conn.Query<OProductGPList>("Select " +
                                                        "OProductGPList.ID, " +
                                                        "WDC, DesignNo, Rating, " +
                                                        "ImageName, Size, InchAaniName, " +
                                                        "Weight, Weight2, Weight3, " +
                                                        "CASE WHEN FavouriteData.ProductID IS NULL THEN 0 ELSE 1 END AS IsFavorite, " +
                                                        "CASE WHEN RecentData.ProductID IS NULL THEN 0 ELSE 1 END AS IsRecent, " +
                                                        "DesignCode, ToneID,UpdatedDate,SpecialRemark " +
                                                        "From OProductGPList " +
                                                        "LEFT JOIN FavouriteData ON FavouriteData.ProductID = OProductGPList.ID " +
                                                        "LEFT JOIN RecentData ON RecentData.ProductID = OProductGPList.ID " +
                                                        "WHERE ForApp = 1 And OProductGPList.IsActive = 1 And " + GlobalVariable.SelectedCategory + " = 1 " + fieldQuery + " " + sortOrderQuery + " " + limitQuery);
                    }
                    conn.Commit();
                }
            }
            catch (Exception)
            {
            }
            return list;
        }

        /// <summary>
        /// Returns full OProductGPList rows, reading every column with Select *. A positive ID
        /// returns a list of at most one row for that key. Zero, a negative value or the default of
        /// -1 returns the whole table. Unlike the listing methods there is no ForApp, IsActive,
        /// category or brand filter here.
        /// </summary>
        public List<OProductGPList> GetOProductGPList(int ID = -1)
        {
            List<OProductGPList> list = new List<OProductGPList>();

            try
            {
                // From here on, methods take collisionLock before opening the connection, so
                // opening, querying and committing all happen under the lock.
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }

                        if (ID > 0)
                        {
                            list = conn.Query<OProductGPList>(string.Format("Select * From OProductGPList WHERE ID = {0} Limit 1", ID));
                        }
                        else
                        {
                            list = conn.Query<OProductGPList>("Select * From OProductGPList");
                        }
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
            return list;
        }

        /// <summary>
        /// Loads the detail view of one product by ID, including names for tone, stone, metal
        /// colour, brand, category and designer, plus IsFavorite. The column list names
        /// ReferenceImageName twice. With an ID of zero or less, or on an exception, the blank
        /// OProductGPList created here is returned; with a positive ID that matches no row,
        /// FirstOrDefault gives null. Callers therefore have to handle both a blank object and
        /// null.
        /// </summary>
        public OProductGPList GetOProductGP(int ID)
        {
            OProductGPList result = new OProductGPList();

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
                        if (ID > 0)
                        {
                            result = conn.Query<OProductGPList>(string.Format("Select " +
                                                                                        "OProductGPList.ID, " +
                                                                                        "DesignNo, " +
                                                                                        "DesignCode, " +
                                                                                        "Weight, " +
                                                                                        "WDC, " +
                                                                                        "Weight2, " +
                                                                                        "Weight3, " +
                                                                                        "Size, " +
                                                                                        "Kt, " +
                                                                                        "ToneName, " +
                                                                                        "CenterStoneName, " +
                                                                                        "MetalColorName, " +
                                                                                        "ImageName, " +
                                                                                        "Remark, " +
                                                                                        "ReferenceImageName, " +
                                                                                        "CCTN, " +
                                                                                        "BrandName, " +
                                                                                        "OrnamentCategoryName, " +
                                                                                        "OCTN, " +
                                                                                        "OCLSName, " +
                                                                                        "CASE WHEN FavouriteData.ProductID IS NULL THEN 0 ELSE 1 END AS IsFavorite, " +
                                                                                        "DesignerName, " +
                                                                                        "InchAaniName, " +
                                                                                        "ToneID," +
                                                                                        "ReferenceImageName," +
                                                                                        "SpecialRemark, " +
                                                                                        "SettingTypeName, " +
                                                                                        "ShapeName " +
                                                                                        "From OProductGPList " +
                                                                                        "LEFT JOIN FavouriteData ON FavouriteData.ProductID = OProductGPList.ID " +
                                                                                        "WHERE OProductGPList.ID = {0} ", ID)).FirstOrDefault();
                        }
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Looks up a product by design number, reading only ID and the three weights. The value is
        /// passed as a bound ? parameter after being upper-cased, so stored design numbers are
        /// compared against the upper-case form. A null DesignNo throws inside the try and leaves
        /// the blank object in place.
        /// </summary>
        public OProductGPList IsOProductGPDesignNo(string DesignNo)
        {
            OProductGPList result = new OProductGPList();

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

                        result = conn.Query<OProductGPList>("SELECT ID, Weight, Weight2, Weight3, DesignNo FROM OProductGPList WHERE DesignNo = ?", DesignNo.ToUpper()).FirstOrDefault();
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            // FirstOrDefault returns null when no row matches. Swapping that for a blank object
            // means this method never returns null, so callers test for a miss by reading the
            // blank object's fields, such as its ID.
            if (result == null)
            {
                result = new OProductGPList();
            }

            return result;
        }


        /// <summary>
        /// Reads DesignNo and the three weights for one product ID. There is no ID &gt; 0 guard, so
        /// any ID is queried. A miss returns null from FirstOrDefault, while an exception leaves
        /// the blank object created here.
        /// </summary>
        public OProductGPList GetOProductGPDesignNo(int ID)
        {
            OProductGPList result = new OProductGPList();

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

                        result = conn.Query<OProductGPList>(string.Format("Select " +
                                                                                            "DesignNo, " +
                                                                                            "Weight, " +
                                                                                            "Weight2, " +
                                                                                            "Weight3 " +
                                                                                            "From OProductGPList WHERE ID = {0}", ID)).FirstOrDefault();
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Runs a distinct select of OrnamentCollectionTypeID over products with BrandID 3 and
        /// OrnamentCategoryTypeID 3, returned as a list of int. It applies no IsActive, ForApp or
        /// user brand filter, and any failure leaves the empty list.
        /// </summary>
        public List<int> GetOProductGPDesignNoTemp()
        {
            List<int> result = new List<int>();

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

                        result = conn.Query<int>("Select Distinct OrnamentCollectionTypeID " +
                                                        "From OProductGPList " +
                                                        "WHERE BrandID = 3 AND OrnamentCategoryTypeID = 3");
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Lists the ornament collection types, read as full OOrnamentCollectionTypeList rows, that
        /// have at least one active, app-visible product with the given brand and category. The
        /// list is sorted by collection-type name. The INNER JOIN drops types with no such product,
        /// and DISTINCT folds the one-row-per-product join back to one row per type.
        /// </summary>
        public List<OOrnamentCollectionTypeList> GetOrnamentSubCategory(int BrandCollectionTypeID, int CategoryTypeID)
        {
            List<OOrnamentCollectionTypeList> result = new List<OOrnamentCollectionTypeList>();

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

                        //appuserQuery
                        AppUser user = GetAppUser(GlobalVariable.commanRequest.UserID).FirstOrDefault();
                        string appuserQuery = string.Empty;
                        // The user's brand list is added on top of the BrandID equality. If
                        // BrandCollectionTypeID is not in that list, the two conditions cannot
                        // both hold and the result is empty.
                        if (user != null)
                        {
                            appuserQuery += " AND BrandID IN (" + ToSafeIdList(user.Extra3) + ") ";
                        }

                        // BrandCollectionTypeID and CategoryTypeID are ints, so concatenating them
                        // only ever adds numbers to the statement.
                        result = conn.Query<OOrnamentCollectionTypeList>("Select Distinct OOrnamentCollectionTypeList.* " +
                                                                                    "From OOrnamentCollectionTypeList " +
                                                                                    " INNER JOIN OProductGPList ON OProductGPList.OrnamentCollectionTypeID = OOrnamentCollectionTypeList.ID " +
                                                                                    "WHERE BrandID = " + BrandCollectionTypeID + " AND OrnamentCategoryTypeID = " + CategoryTypeID + " " +
                                                                                    "AND ForApp = 1 And OProductGPList.IsActive = 1 " + appuserQuery + " ORDER BY OOrnamentCollectionTypeList.Name");
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Loads detail rows, with the same columns as GetOProductGP, for a set of product IDs.
        /// Each product comes back once, however often its ID repeats: [5, 5, 9] gives rows for 5
        /// and 9. The order follows DesignNo only when isSorted is true and is otherwise
        /// unspecified. An empty list skips the query, and a null list throws and returns the empty
        /// list.
        /// </summary>
        public List<OProductGPList> GetOProductGPExList(List<int> ID, bool isSorted = false)
        {
            List<OProductGPList> list = new List<OProductGPList>();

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
                        if (ID.Count > 0)
                        {
                            // The IDs are ints, so joining them gives a plain numeric IN list such
                            // as "5,5,9" with no quoting needed.
                            string IDData = string.Join(",", ID);
                            string Sorted = string.Empty;
                            if (isSorted)
                            {
                                Sorted = " ORDER BY DesignNo ";
                            }

                            list = conn.Query<OProductGPList>("Select " +
                                                                        "OProductGPList.ID, " +
                                                                        "DesignNo, " +
                                                                        "DesignCode, " +
                                                                        "Weight, " +
                                                                        "WDC, " +
                                                                        "Weight2, " +
                                                                        "Weight3, " +
                                                                        "Size, " +
                                                                        "Kt, " +
                                                                        "ToneName, " +
                                                                        "CenterStoneName, " +
                                                                        "MetalColorName, " +
                                                                        "ImageName, " +
                                                                        "Remark, " +
                                                                        "ReferenceImageName, " +
                                                                        "CCTN, " +
                                                                        "BrandName, " +
                                                                        "OrnamentCategoryName, " +
                                                                        "OCTN, " +
                                                                        "OCLSName, " +
                                                                        "CASE WHEN FavouriteData.ProductID IS NULL THEN 0 ELSE 1 END AS IsFavorite, " +
                                                                        "DesignerName, " +
                                                                        "InchAaniName, " +
                                                                        "ToneID, " +
                                                                        "ReferenceImageName, " +
                                                                        "SpecialRemark, " +
                                                                        "SettingTypeName, " +
                                                                        "ShapeName " +
                                                                        "From OProductGPList " +
                                                                        "LEFT JOIN FavouriteData ON FavouriteData.ProductID = OProductGPList.ID " +
                                                                        "WHERE OProductGPList.ID IN (" + IDData + ") " + Sorted + " ");

                        }
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            return list;
        }

        /// <summary>
        /// Returns only ID and DesignNo for the given product IDs; the other fields of each
        /// OProductGPList keep their default values. An empty ID list returns an empty list without
        /// querying.
        /// </summary>
        public List<OProductGPList> GetOProductGPDesignList(List<int> ID)
        {
            List<OProductGPList> list = new List<OProductGPList>();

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
                        if (ID.Count > 0)
                        {
                            string IDData = string.Join(",", ID);

                            list = conn.Query<OProductGPList>("Select " +
                                                                        "OProductGPList.ID, " +
                                                                        "DesignNo " +
                                                                        "From OProductGPList " +
                                                                        "WHERE OProductGPList.ID IN (" + IDData + ")");

                        }
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            return list;
        }

        /// <summary>
        /// Fetches rows for the given IDs using either the standard detail column set or a
        /// caller-chosen one. An empty ID list returns an empty list without querying.
        /// </summary>
        public List<OProductGPList> GetOProductGPFieldsSpecificList(List<int> ID, string Fields)
        {
            List<OProductGPList> list = new List<OProductGPList>();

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
                        if (ID.Count > 0)
                        {
                            string IDData = string.Join(",", ID);
                            // A null or empty Fields gives the same columns and favourite join as
                            // GetOProductGPExList(List<int>).
                            if (string.IsNullOrEmpty(Fields))
                            {
                                list = conn.Query<OProductGPList>("Select " +
                                                                            "OProductGPList.ID, " +
                                                                            "DesignNo, " +
                                                                            "DesignCode, " +
                                                                            "Weight, " +
                                                                            "WDC, " +
                                                                            "Weight2, " +
                                                                            "Weight3, " +
                                                                            "Size, " +
                                                                            "Kt, " +
                                                                            "ToneName, " +
                                                                            "CenterStoneName, " +
                                                                            "MetalColorName, " +
                                                                            "ImageName, " +
                                                                            "Remark, " +
                                                                            "ReferenceImageName, " +
                                                                            "CCTN, " +
                                                                            "BrandName, " +
                                                                            "OrnamentCategoryName, " +
                                                                            "OCTN, " +
                                                                            "OCLSName, " +
                                                                            "CASE WHEN FavouriteData.ProductID IS NULL THEN 0 ELSE 1 END AS IsFavorite, " +
                                                                            "DesignerName, " +
                                                                            "InchAaniName, " +
                                                                            "ToneID, " +
                                                                            "ReferenceImageName, " +
                                                                            "SpecialRemark, " +
                                                                            "SettingTypeName, " +
                                                                            "ShapeName " +
                                                                            "From OProductGPList " +
                                                                            "LEFT JOIN FavouriteData ON FavouriteData.ProductID = OProductGPList.ID " +
                                                                            "WHERE OProductGPList.ID IN (" + IDData + ")");
                            }
                            else
                            {
                                // Fields is placed as-is between Select and From, so it must be a
                                // valid comma-separated column list of OProductGPList, for example
                                // "ID, DesignNo". There is no FavouriteData join on this path, so
                                // IsFavorite is filled only if Fields produces such a column.
                                // Property names that match no returned column keep their
                                // defaults.
                                list = conn.Query<OProductGPList>("Select " +
                                                             Fields +
                                                            " From OProductGPList " +
                                                            "WHERE ID IN (" + IDData + ")");
                            }
                        }
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            return list;
        }

        /// <summary>
        /// Maps a comma-separated product-id string to the design numbers of those products. The
        /// string passes through ToSafeIdList, so "12,abc,7" queries IDs 12 and 7 only. The result
        /// follows the order SQLite returns and holds one entry per matching row, not per input
        /// token. A null or empty string skips the query and returns an empty list.
        /// </summary>
        public List<string> GetOProductGPDesignCodeList(string ID)
        {
            List<string> list = new List<string>();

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
                        if (!string.IsNullOrEmpty(ID))
                        {
                            List<OProductGPList> list2 = conn.Query<OProductGPList>("Select " +
                                                                        "DesignNo " +
                                                                        "From OProductGPList " +
                                                                        "WHERE OProductGPList.ID IN (" + ToSafeIdList(ID) + ")");
                            // The null check guards the projection below; with a missing table or
                            // bad SQL the query throws instead, which the outer catch turns into
                            // an empty list.
                            if (list2 != null)
                            {
                                list = list2.Select(x => x.DesignNo).ToList();
                            }
                        }
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            return list;
        }


        /// <summary>
        /// Returns the distinct BrandID values of the products named in a comma-separated id
        /// string. The projection uses the same ToSafeIdList cleanup as the design-code lookup.
        /// Distinct runs in memory after the query, so three products of brands 2, 2 and 4 give [2,
        /// 4], with order following first appearance.
        /// </summary>
        public List<int> GetOProductGPBrandList(string ID)
        {
            List<int> list = new List<int>();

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
                        if (!string.IsNullOrEmpty(ID))
                        {
                            List<OProductGPList> list2 = conn.Query<OProductGPList>("Select " +
                                                                        "BrandID " +
                                                                        "From OProductGPList " +
                                                                        "WHERE OProductGPList.ID IN (" + ToSafeIdList(ID) + ")");
                            if (list2 != null)
                            {
                                list = list2.Select(x => x.BrandID).Distinct().ToList();
                            }
                        }
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            return list;
        }

        /// <summary>
        /// Loads detail rows matched by design number rather than by ID, with a shorter column set
        /// ending at ToneID; SpecialRemark, SettingTypeName and ShapeName stay unset. An empty list
        /// returns an empty result without querying, and a null list throws and yields the empty
        /// list.
        /// </summary>
        public List<OProductGPList> GetOProductGPExList(List<string> IDs)
        {
            List<OProductGPList> list = new List<OProductGPList>();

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
                        if (IDs.Count > 0)
                        {
                            // Each design number is wrapped in single quotes with any embedded
                            // quote doubled, and a null entry becomes ''. For example ["ab12",
                            // "o'k"] gives "'ab12','o''k'".
                            string IDData = "'" + string.Join("','", IDs.Select(x => (x ?? string.Empty).Replace("'", "''"))) + "'";

                            // ToUpper is applied to the whole quoted list when it is inserted into
                            // the query. It changes only letters, so the quoting stays intact, and
                            // the lookup uses upper-case design numbers in the same way as
                            // IsOProductGPDesignNo.
                            string query = "Select " +
                                                    "OProductGPList.ID, " +
                                                    "DesignNo, " +
                                                    "DesignCode, " +
                                                    "Weight, " +
                                                    "WDC, " +
                                                    "Weight2, " +
                                                    "Weight3, " +
                                                    "Size, " +
                                                    "Kt, " +
                                                    "ToneName, " +
                                                    "CenterStoneName, " +
                                                    "MetalColorName, " +
                                                    "ImageName, " +
                                                    "Remark, " +
                                                    "ReferenceImageName, " +
                                                    "CCTN, " +
                                                    "BrandName, " +
                                                    "OrnamentCategoryName, " +
                                                    "OCTN, " +
                                                    "OCLSName, " +
                                                    "CASE WHEN FavouriteData.ProductID IS NULL THEN 0 ELSE 1 END AS IsFavorite, " +
                                                    "DesignerName, " +
                                                    "InchAaniName, " +
                                                    "ToneID " +
                                                    "From OProductGPList " +
                                                    "LEFT JOIN FavouriteData ON FavouriteData.ProductID = OProductGPList.ID " +
                                                    "WHERE OProductGPList.DesignNo IN (" + IDData.ToUpper() + ")";

                            list = conn.Query<OProductGPList>(query);
                        }
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            return list;
        }

        /// <summary>
        /// Reads DesignCode, WDC and the three weights for one product ID. An ID of zero or less,
        /// or an exception, returns the blank object created here. A positive ID with no matching
        /// row returns null from FirstOrDefault.
        /// </summary>
        public OProductGPList GetOProductGPDesignCodeWDC(int ID)
        {
            OProductGPList result = new OProductGPList();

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
                        if (ID > 0)
                        {
                            result = conn.Query<OProductGPList>(string.Format("Select " +
                                                                                        "DesignCode, " +
                                                                                        "Weight, " +
                                                                                        "WDC, " +
                                                                                        "Weight2, " +
                                                                                        "Weight3 " +
                                                                                        "From OProductGPList " +
                                                                                        "WHERE OProductGPList.ID = {0} Limit 1", ID)).FirstOrDefault();
                        }
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Builds the list of distinct Kt values among active products, as strings. The SQL has no
        /// ORDER BY; sorting happens in memory on the Kt values themselves before ToString. The
        /// order therefore follows Kt's own type rather than text order.
        /// </summary>
        public List<string> GetKTList()
        {
            List<string> list = new List<string>();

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

                        list = conn.Query<OProductGPList>("Select Distinct " +
                                                        "Kt " +
                                                        "From OProductGPList Where IsActive = 1")
                                                        .OrderBy(x => x.Kt)
                                                        .Select(x => x.Kt.ToString())
                                                        .ToList();

                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            return list;
        }

        /// <summary>
        /// Upserts a batch of ImageFile rows in one transaction. InsertOrReplace overwrites any
        /// existing row with the same primary key. A null list returns at once, and an empty list
        /// just opens and commits an empty transaction.
        /// </summary>
        public void SaveImageFiles(List<ImageFile> data, bool IsFirstTime = false)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }

                        foreach (var report in data)
                        {
                            // The inner catch means a row that fails is skipped while the rest of
                            // the batch is still written and committed together. The caller is not
                            // told which rows were dropped.
                            try
                            {
                                conn.InsertOrReplace(report);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Upserts a single ImageFile, replacing any row with the same primary key; a null argument
        /// does nothing.
        /// </summary>
        public void SaveImageFiles(ImageFile data)
        {
            try
            {
                if (data == null)
                    return;
                lock (collisionLock)
                {
                    using (var conn = new SQLiteConnection(DBpath))
                    {
                        if (!conn.IsInTransaction)
                        {
                            conn.BeginTransaction();
                        }

                        // Passing typeof(ImageFile) makes the ImageFile table mapping explicit for
                        // the upsert, instead of relying on the runtime type of data.
                        conn.InsertOrReplace(data, typeof(ImageFile));

                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds the cached image record whose ImageName equals fileName, using a bound parameter.
        /// A null fileName is searched as an empty string. No match returns null from
        /// FirstOrDefault, while an exception returns the blank ImageFile created here. Callers can
        /// therefore see either null or a blank object when no record is available.
        /// </summary>
        public ImageFile GetImageFiles(string fileName)
        {
            ImageFile result = new ImageFile();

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

                        result = conn.Query<ImageFile>("Select * From ImageFile Where ImageName = ?", fileName ?? string.Empty).FirstOrDefault();
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Deletes the ImageFile row whose primary key equals ID. With the default of -1 only a row
        /// keyed -1 would be removed. A key with no row deletes nothing, and any error is
        /// swallowed.
        /// </summary>
        public void RemoveImageFiles(int ID = -1)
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
                        conn.Delete<ImageFile>(ID);
                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes every row from the ImageFile table in one transaction, leaving the table itself
        /// in place. Any error is swallowed, so the caller cannot tell whether the table was
        /// cleared.
        /// </summary>
        public void ClearImageFiles()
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

                        conn.DeleteAll<ImageFile>();

                        conn.Commit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
