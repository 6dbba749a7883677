/*
 * Exercises DataService's save, replace, remove, clear and query methods against a real SQLite
 * file, with one fresh database per test. The constructor points GlobalVariable.commanRequest at
 * user 7 and creates the database, and Dispose deletes the folder, so no rows carry over between
 * tests. SaveProducts seeds eight products, and the product tests read them back through Ids,
 * which keeps the result order so sorting is checked as well as membership. The brand limit comes
 * from the AppUser row saved for user 7, and some tests save that row midway to switch the limit
 * on.
 */
namespace AndroidTestApp.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using AndroidTestApp.SharedData;
    using AndroidTestApp.SharedData.Models;
    using AndroidTestApp.SharedData.Models.Request;
    using AndroidTestApp.SharedData.Models.Response;
    using AndroidTestApp.SharedData.Service;
    using Xunit;

    /// <summary>
    /// DataService on a real SQLite file in a fresh temp folder per test. The current user is
    /// UserID 7; without an AppUser row for it the product lists are not limited by brand.
    /// </summary>
    [Collection("GlobalVariable")]
    public class DataServiceTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance, since xUnit builds a new instance for every test; it holds the
        /// database file and is removed whole in Dispose.
        /// </summary>
        readonly string folder;
        readonly string path;
        /// <summary>
        /// Later calls take no path, so they rely on the database that CreateDatabase set up in the
        /// constructor.
        /// </summary>
        readonly DataService dataService = new DataService();

        public DataServiceTests()
        {
            // The "N" format gives 32 hex digits without dashes, so each test gets its own folder
            // and never shares a database file with another run.
            folder = Path.Combine(Path.GetTempPath(), "DataServiceTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            path = Path.Combine(folder, "app.db3");
            // GlobalVariable is static and shared by the whole process, which is why the class
            // sits in the "GlobalVariable" collection; xUnit runs the tests of one collection one
            // at a time, so no other test changes the user mid-run.
            GlobalVariable.commanRequest = new CommanRequest { UserID = 7 };
            // CreateDatabase reports its outcome as a string; checking it here fails the test at
            // setup rather than later on a missing table.
            Assert.Equal("Database created", dataService.CreateDatabase(path));
        }

        public void Dispose()
        {
            // The recursive delete removes the database file and anything else written beside it;
            // it runs after each test.
            Directory.Delete(folder, true);
        }

        static OProductGPList Product(int id, int brand, int category, string designNo, double weight, int day)
        {
            // The day argument sets UpdatedDate to that day of January 2024, so day 1 sorts before
            // day 3; the three flags start true, and callers switch one off to make a row miss a
            // condition.
            return new OProductGPList { ID = id, BrandID = brand, OrnamentCategoryTypeID = category, DesignNo = designNo, Weight = weight, UpdatedDate = new DateTime(2024, 1, day), ForApp = true, IsActive = true, A = true };
        }

        static int[] Ids(List<OProductGPList> list)
        {
            // Keeps the order the service returned, so comparing arrays checks the sorting too.
            return list.Select(x => x.ID).ToArray();
        }

        /// <summary>
        /// Products 1-3 are brand 1, category 10, in another order by date (1, 2, 3), weight (2, 3, 1)
        /// and design number (3, 1, 2); the others each miss one condition of the list.
        /// </summary>
        void SaveProducts()
        {
            var other = Product(4, 1, 11, "D4", 4, 4);
            var otherBrand = Product(5, 2, 10, "D5", 5, 5);
            var notForApp = Product(6, 1, 10, "D6", 6, 6);
            notForApp.ForApp = false;
            var inactive = Product(7, 1, 10, "D7", 7, 7);
            inactive.IsActive = false;
            var otherCategoryFlag = Product(8, 1, 10, "D8", 8, 8);
            otherCategoryFlag.A = false;
            // All eight rows are saved in one call; the filter tests expect only IDs 1-3 back, so
            // any ID from 4 to 8 in a result points at the condition its row was built to miss.
            dataService.SaveOProductGPList(new List<OProductGPList> { Product(1, 1, 10, "D2", 3, 1), Product(2, 1, 10, "D3", 1, 2), Product(3, 1, 10, "D1", 2, 3), other, otherBrand, notForApp, inactive, otherCategoryFlag });
        }

        [Fact]
        public void Catalogue_rows_are_saved_replaced_removed_and_cleared()
        {
            // There are two types, so the lookup by type name below has to leave out Oval, which
            // belongs to Shape.
            dataService.SaveOMasterDataTypeList(new List<OMasterDataTypeList> { new OMasterDataTypeList { ID = 1, MasterDataTypeName = "Tone", IsActive = true }, new OMasterDataTypeList { ID = 2, MasterDataTypeName = "Shape", IsActive = true } });
            dataService.SaveOMasterDataList(new List<OMasterDataList>
            {
                new OMasterDataList { ID = 10, MasterDataTypeID = 1, Name = "Rose", IsActive = true },
                new OMasterDataList { ID = 11, MasterDataTypeID = 1, Name = "Dual", IsActive = true },
                new OMasterDataList { ID = 12, MasterDataTypeID = 1, Name = "Antique", IsActive = false },
                new OMasterDataList { ID = 13, MasterDataTypeID = 2, Name = "Oval", IsActive = true }
            });
            // Dual comes before Rose because the list is sorted by name; Antique is left out as
            // inactive, and Oval because its type is Shape.
            Assert.Equal(new[] { "Dual", "Rose" }, dataService.GetMasterDataList("Tone").Select(x => x.Name));

            // A single save with an existing ID replaces that row: Rose becomes Yellow, and the
            // name order now puts it after Dual.
            dataService.SaveOMasterDataList(new OMasterDataList { ID = 10, MasterDataTypeID = 1, Name = "Yellow", IsActive = true });
            Assert.Equal(new[] { "Dual", "Yellow" }, dataService.GetMasterDataList("Tone").Select(x => x.Name));

            // Removal is by ID, so only Dual (11) goes.
            dataService.RemoveOMasterDataList(11);
            Assert.Equal(new[] { "Yellow" }, dataService.GetMasterDataList("Tone").Select(x => x.Name));

            // Checked through GetOMasterDataList, which takes no type name, so the Shape row must
            // be gone as well.
            dataService.ClearOMasterDataList();
            Assert.Empty(dataService.GetOMasterDataList());
        }

        [Fact]
        public void Brands_are_active_sorted_by_name_and_limited_to_the_users_brands()
        {
            // Gamma is inactive, so only three names come back, sorted Alpha, Beta, Zeta instead
            // of the saved order Zeta, Alpha, Beta.
            dataService.SaveOBrandCollectionTypeList(new List<OBrandCollectionTypeList>
            {
                new OBrandCollectionTypeList { ID = 1, Name = "Zeta", IsActive = true },
                new OBrandCollectionTypeList { ID = 2, Name = "Alpha", IsActive = true },
                new OBrandCollectionTypeList { ID = 3, Name = "Beta", IsActive = true },
                new OBrandCollectionTypeList { ID = 4, Name = "Gamma", IsActive = false }
            });
            Assert.Equal(new[] { "Alpha", "Beta", "Zeta" }, dataService.GetOBrandCollectionTypeList().Select(x => x.Name));

            // Extra3 "1, 3" allows brand IDs 1 and 3 only, even with the space after the comma:
            // Zeta (1) and Beta (3) stay, Alpha (2) drops out, and the name sort gives Beta, Zeta.
            dataService.SaveAppUser(new AppUser { UserID = 7, Extra3 = "1, 3" });
            Assert.Equal(new[] { "Beta", "Zeta" }, dataService.GetOBrandCollectionTypeList().Select(x => x.Name));
        }

        [Fact]
        public void Categories_merge_by_code_brand_and_catalogue()
        {
            var rings = new OOrnamentCategoryTypeList { Code = "R", BrandID = 1, CatalogueCollectionTypeID = 2, Name = "Rings", ImageName = "a.jpg", IsActive = true };
            dataService.SaveOOrnamentCategoryTypeList(new List<OOrnamentCategoryTypeList> { rings }, true);

            var changed = new OOrnamentCategoryTypeList { Code = "R", BrandID = 1, CatalogueCollectionTypeID = 2, Name = "Other", ImageName = "b.jpg", IsActive = true };
            var bangles = new OOrnamentCategoryTypeList { Code = "B", BrandID = 1, CatalogueCollectionTypeID = 2, Name = "Bangles", IsActive = true };
            // changed carries the same Code, BrandID and CatalogueCollectionTypeID as rings, so it
            // is merged into that row instead of added; bangles has Code B and is new.
            dataService.SaveOOrnamentCategoryTypeList(new List<OOrnamentCategoryTypeList> { changed, bangles });

            var list = dataService.GetOCatTypeCatalogWise(2, 1);
            // Two rows rather than three shows the merge; the name stays Rings, not Other, while
            // the next line shows the image did change to b.jpg.
            Assert.Equal(new[] { "Bangles", "Rings" }, list.Select(x => x.Name));
            Assert.Equal("b.jpg", list.Single(x => x.Code == "R").ImageName);
        }

        [Fact]
        public void Contact_and_about_pages_are_kept_in_one_row()
        {
            // Single quotes and tags are stored as given and read back unchanged.
            dataService.ChangeContactDetail("<p>Call 'us'</p>");
            Assert.Equal("<p>Call 'us'</p>", dataService.GetContactDetail().ContactUs);
            // Saving the contact text creates the shared row with an empty About text, not null.
            Assert.Equal("", dataService.GetAboutDetail().AboutUs);

            // Each change writes only its own text, so the about text survives the later contact
            // change.
            dataService.ChangeAboutUsDetail("<p>About</p>");
            dataService.ChangeContactDetail("<p>Call again</p>");

            Assert.Equal("<p>Call again</p>", dataService.GetContactDetail().ContactUs);
            Assert.Equal("<p>About</p>", dataService.GetAboutDetail().AboutUs);
        }

        [Fact]
        public void Cart_items_are_inserted_updated_removed_and_cleared()
        {
            var first = new CartItem { FSID = 100, Qty1 = 1, Weight = 1.5, Comment = "gift" };
            var second = new CartItem { FSID = 200, Qty1 = 2, Weight2 = 2.5 };
            // The list save writes each generated CartItemID back onto its object, increasing in
            // list order, so first gets the smaller one.
            dataService.SaveCartItemList(new List<CartItem> { first, second });
            Assert.True(first.CartItemID > 0 && second.CartItemID > first.CartItemID);

            first.Qty1 = 5;
            // With its CartItemID set, the single save updates the existing row; the count of 2
            // below shows that no row was added, and Comment is kept.
            dataService.SaveCartItemList(first);
            // The lookup is by FSID, the product ID the item was saved with.
            var stored = dataService.GetCartItemFromPID(100).Single();
            Assert.Equal(5, stored.Qty1);
            Assert.Equal("gift", stored.Comment);
            Assert.Equal(2.5, dataService.GetCartItemFromPID(200).Single().Weight2);
            Assert.Equal(2, dataService.GetCartItemList().Count);

            // Removal is by CartItemID, which leaves only the item with FSID 100.
            dataService.RemoveCartItemList(second.CartItemID);
            Assert.Equal(new[] { 100 }, dataService.GetCartItemList().Select(x => x.FSID));

            dataService.ClearCartItemList();
            Assert.Empty(dataService.GetCartItemList());
        }

        [Fact]
        public void Orders_are_listed_by_state_moved_to_cart_and_removed()
        {
            // Status 0 without the draft flag makes an offline order; 19 and 21 make online ones.
            var offline = new Order { OrderGuid = "offline", OrderStatusId = 0 };
            var draft = new Order { OrderGuid = "draft", IsDraft = true };
            var sent = new Order { OrderGuid = "sent", OrderStatusId = 19 };
            var casting = new Order { OrderGuid = "casting", OrderStatusId = 21 };
            dataService.SaveOrderList(new List<Order> { offline, draft, sent, casting });
            // Items and details are tied to their order only through OrderGuid.
            dataService.SaveOrderItemList(new List<OrderItem> { new OrderItem { OrderGuid = "draft", FSID = 100, Qty1 = 1 }, new OrderItem { OrderGuid = "offline", FSID = 200, Qty1 = 2 } });
            dataService.SaveOrderDetailList(new OrderDetail { OrderGuid = "draft", PartyCode = "P1" });

            Assert.Equal("offline", dataService.GetOfflineOrderList().Single().OrderGuid);
            Assert.Equal("draft", dataService.GetDraftOrderList().Single().OrderGuid);
            Assert.Equal(new[] { "casting", "sent" }, dataService.GetOnlineOrderList().Select(x => x.OrderGuid).OrderBy(x => x));
            // The count is 1 although the online list holds two orders, so the count applies its
            // own condition.
            Assert.Equal(1, dataService.GetOnlineOrderCount());

            // Moving the draft to the cart takes it off the draft list, puts it on the
            // draft-to-cart list and deletes its items and details, as the next four asserts
            // check.
            dataService.UpdateOrderDraft2Cart(draft, 1);
            Assert.Empty(dataService.GetDraftOrderList());
            Assert.Equal("draft", dataService.GetDraft2CartOrderList().Single().OrderGuid);
            Assert.Empty(dataService.GetOrderItemListOrderWise("draft"));
            Assert.Empty(dataService.GetOrderDetailListOrderWise("draft"));

            // Removing an order by its guid also deletes its items.
            dataService.RemoveOrderList("offline");
            Assert.Empty(dataService.GetOfflineOrderList());
            Assert.Empty(dataService.GetOrderItemListOrderWise("offline"));

            dataService.ClearOrderList();
            Assert.Empty(dataService.GetOnlineOrderList());
        }

        [Fact]
        public void Special_orders_and_party_forms_are_found_by_their_guids()
        {
            dataService.SavePCOrderList(new PCOrder { OrderGuid = "pc1" });
            // Both lines point at pc1 through LivePOrderGuid while their own OrderGuid values
            // differ, and the lookup by pc1 finds both.
            dataService.SavePCOrderItemList(new List<PCOrderItem> { new PCOrderItem { OrderGuid = "line1", LivePOrderGuid = "pc1" }, new PCOrderItem { OrderGuid = "line2", LivePOrderGuid = "pc1" } });
            Assert.Equal(2, dataService.GetPCOrderItemListOrderWise("pc1").Count);

            dataService.SaveOCustomerPartyForm(new OCustomerPartyForm { CustomerPartyFormGUID = "old", PartyCode = "P1" });
            // The form is found by PartyCode, not by its guid.
            Assert.Equal("old", dataService.GetOCustomerPartyForm("P1").CustomerPartyFormGUID);

            dataService.SaveParchuranOrderList(new List<ParchuranOrder> { new ParchuranOrder { UniqueGUID = "g1", Kt = "22" }, new ParchuranOrder { UniqueGUID = "g2", Kt = "18" } });
            // The orders come back in the reverse of the saved order, g2 first.
            Assert.Equal(new[] { "g2", "g1" }, dataService.GetParchuranOrderList().Select(x => x.UniqueGUID));
            // Only g1 is flagged, yet after DeleteOnlineParchuranOrder the list is empty while g1
            // can still be read by its guid, so the list and the lookup by guid apply different
            // conditions.
            dataService.UpdateIsDeletedOnlineParchuranOrder("g1");
            dataService.DeleteOnlineParchuranOrder();
            Assert.Empty(dataService.GetParchuranOrderList());
            Assert.Single(dataService.GetParchuranOrder("g1"));

            dataService.SaveReceivedParchuran(new ReceivedParchuran { OrderGuid = "pc1", LivePOrderGuid = "live1", ReceivedDate = "5-3-2021" });
            // Same OrderGuid as the first record but another LivePOrderGuid, so both are kept and
            // the lookup by live2 returns only this one.
            dataService.SaveReceivedParchuran(new ReceivedParchuran { OrderGuid = "pc1", LivePOrderGuid = "live2", ReceivedDate = "6-3-2021" });
            Assert.Equal("6-3-2021", dataService.GetReceivedParchuranList("live2").Single().ReceivedDate);
        }

        [Theory]
        [InlineData(0, new[] { 1, 2, 3 })]
        [InlineData(1, new[] { 3, 2, 1 })]
        [InlineData(2, new[] { 2, 3, 1 })]
        [InlineData(3, new[] { 1, 3, 2 })]
        [InlineData(4, new[] { 3, 1, 2 })]
        [InlineData(5, new[] { 2, 1, 3 })]
        public void Brand_category_products_are_filtered_and_sorted(int sortOrder, int[] expected)
        {
            SaveProducts();
            // Each sort order gives its own result: for IDs 1-3 dates run 1, 2, 3, weights 3, 1, 2
            // and design numbers D2, D3, D1, so 0 and 1 are date up and down, 2 and 3 weight up
            // (2, 3, 1) and down, and 4 and 5 design number up (3, 1, 2) and down.
            Assert.Equal(expected, Ids(dataService.GetOProductGPListBrandCategoryTypeWise(10, 1, 0, false, false, sortOrder)));
        }

        [Fact]
        public void Product_fields_replace_the_sort_order()
        {
            SaveProducts();
            dataService.SaveOProductGPList(new List<OProductGPList>
            {
                new OProductGPList { ID = 20, BrandID = 1, OrnamentCategoryTypeID = 10, DesignNo = "F1", IsFeatured = true, OrderNo = 2, Extra1 = "B", ForApp = true, IsActive = true, A = true },
                new OProductGPList { ID = 21, BrandID = 1, OrnamentCategoryTypeID = 10, DesignNo = "F2", IsFeatured = true, OrderNo = 1, Extra1 = "A", ForApp = true, IsActive = true, A = true },
                new OProductGPList { ID = 22, BrandID = 1, OrnamentCategoryTypeID = 10, DesignNo = "F3", MostPopular = true, OrderNo = 3, ForApp = true, IsActive = true, A = true }
            });

            // Sort order 4 would put F1 (ID 20) first, yet 21 comes first; OrderNo 1 and Extra1 A
            // both rank 21 ahead, so the field's own order replaces the sort order. Only the
            // featured rows appear.
            Assert.Equal(new[] { 21, 20 }, Ids(dataService.GetOProductGPListBrandCategoryTypeWise(10, 1, 78, false, false, 4)));
            // With category and brand 0 no such filter applies, and 70 returns the MostPopular
            // row, 22, alone.
            Assert.Equal(new[] { 22 }, Ids(dataService.GetOProductGPListBrandCategoryTypeWise(0, 0, 70, false, false, 4)));
            // 999 gives the same featured pair as 78.
            Assert.Equal(new[] { 21, 20 }, Ids(dataService.GetOProductGPListBrandCategoryTypeWise(0, 0, 999, false, false, 4)));
            Assert.Equal(new[] { 21, 20 }, Ids(dataService.GetProductFieldWiseGPList(78, 5)));
            // The third argument narrows the featured pair to 21 alone.
            Assert.Equal(new[] { 21 }, Ids(dataService.GetProductFieldWiseGPList(78, 5, 1)));
        }

        [Fact]
        public void The_users_brand_list_keeps_only_numbers()
        {
            SaveProducts();
            var featured = new OProductGPList { ID = 30, BrandID = 12, CatalogueCollectionID = 9, IsFeatured = true, ForApp = true, IsActive = true, A = true };
            // ID 30 is featured, in brand 12 and in catalogue collection 9; none of the seeded
            // products is featured.
            dataService.SaveOProductGPList(featured);

            // The leading space and the "x" entry are ignored, which leaves brands 2 and 12;
            // product 5 is brand 2 but not featured, so 30 is the only featured product left.
            dataService.SaveAppUser(new AppUser { UserID = 7, Extra3 = " 2, x,12" });
            Assert.Equal(new[] { 30 }, Ids(dataService.GetProductFieldWiseGPList(78, 0)));
            Assert.Equal(new[] { 30 }, Ids(dataService.GetOProductGPListCatalogueCollectionID(9, 0)));
            // Design codes are found by product ID whatever the brand limit is: IDs 1 and 3 give
            // D2 and D1, with the x again ignored; the descending sort keeps the check independent
            // of the service's order.
            Assert.Equal(new[] { "D2", "D1" }, dataService.GetOProductGPDesignCodeList("1, x, 3").OrderByDescending(x => x));
            // A string with no plain number in it matches no rows rather than all of them.
            Assert.Empty(dataService.GetOProductGPDesignCodeList("1) OR (1=1"));

            // The brand limit behaves the same way: with no usable brand ID the featured list is
            // empty, not unlimited.
            dataService.SaveAppUser(new AppUser { UserID = 7, Extra3 = "12) OR (1=1" });
            Assert.Empty(dataService.GetProductFieldWiseGPList(78, 0));
        }

        [Fact]
        public void Favourites_and_recent_products_follow_their_flags()
        {
            SaveProducts();
            // Only the ID and the two flags are set; the update calls find saved product 2 by its
            // ID.
            var product = new OProductGPList { ID = 2, IsFavorite = true, IsRecent = true };
            dataService.UpdateIsFavoriteOProductGPList(product);
            dataService.UpdateIsRecentOProductGPList(product);

            Assert.Equal(new[] { 2 }, dataService.GetFavouriteData().Select(x => x.ProductID));
            // true in the first flag position limits the list to favourites, and in the second
            // position to recent products.
            Assert.Equal(new[] { 2 }, Ids(dataService.GetOProductGPListBrandCategoryTypeWise(10, 1, 0, true, false, 4)));
            Assert.Equal(new[] { 2 }, Ids(dataService.GetOProductGPListBrandCategoryTypeWise(10, 1, 0, false, true, 4)));
            // Field 0 with sort order 4 lists IDs 1-3 by design number as 3, 1, 2, so only the
            // last one, product 2, is a favourite.
            Assert.Equal(new[] { false, false, true }, dataService.GetProductFieldWiseGPList(0, 4).Where(x => x.ID <= 3).Select(x => x.IsFavorite));
            Assert.True(dataService.GetOProductGP(2).IsFavorite);

            product.IsFavorite = false;
            // Clearing the flag takes product 2 off both the favourites data and the
            // favourite-filtered list.
            dataService.UpdateIsFavoriteOProductGPList(product);
            Assert.Empty(dataService.GetFavouriteData());
            Assert.Empty(dataService.GetOProductGPListBrandCategoryTypeWise(10, 1, 0, true, false, 4));
        }

        [Fact]
        public void TruncateTables_empties_every_table_but_TestDataApp()
        {
            dataService.SaveAppUser(new AppUser { UserID = 7 });
            dataService.SaveCartItemList(new CartItem { FSID = 100 });
            dataService.SaveTestAppUser(new TestDataApp { UserID = 7 });

            // Called with the same path the constructor used to create the database.
            dataService.TruncateTables(path);

            Assert.Empty(dataService.GetAppUser());
            Assert.Empty(dataService.GetCartItemList());
            Assert.Equal(new[] { 7 }, dataService.GetTestAppUser().Select(x => x.UserID));
            // The cart table still accepts rows after truncation, so the tables are emptied, not
            // dropped.
            dataService.SaveCartItemList(new CartItem { FSID = 200 });
            Assert.Single(dataService.GetCartItemList());
        }
    }
}
