/*
 * Drives the catalogue screens through a DeviceSession, on the sample data or on OtherData, a copy
 * of the sample with its brands, catalogue rows, categories, products, volumes and favourites
 * replaced. Each device test logs in through LogIn, walks screens with Run commands and checks the
 * screen text, the app's local data through the static MainApplication.dataService, or the
 * server's rows. The last test instead builds a DataService on its own database file in a
 * temporary folder and calls the category, pin and sub-category queries directly. Static state
 * such as GlobalVariable.commanRequest and Utilities.NoOfColumns is set or read here, and the
 * GlobalVariable collection keeps these tests from running in parallel with the others in it.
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
    using AndroidTestApp.Utils;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>
    /// The catalogue jobs through the device: home, the brand and category lists, product-field rows,
    /// favourites, the catalogue's search, sort, view, filter and pin, volumes and the product
    /// detail; on the sample data or on another data file of the same form.
    /// </summary>
    [Collection("GlobalVariable")]
    public class CatalogueJobTests
    {
        /// <summary>
        /// The sample with other brands, categories, rows, products, volumes and favourites.
        /// </summary>
        static string OtherData(bool volumes)
        {
            // Starts from the parsed sample, so any part not replaced below keeps the sample's
            // values.
            JObject data = JObject.Parse(DeviceSession.SampleData);
            JObject catalogue = (JObject)data["Catalogue"];
            // Two brands, IDs 5 and 6, which the products below use as BrandID.
            catalogue["oBrandCollectionTypeList"] = JArray.Parse("[{ID:5,Name:'Silver Star',ImageName:'brand-silver.png',IsActive:true},{ID:6,Name:'Royal Kundan',ImageName:'brand-kundan.png',IsActive:true}]");
            // Four home rows in OrderNo order; only Most Popular names a ProductField, and Shop by
            // Brand has ShowProduct false.
            catalogue["oCatalogueCollectionTypeList"] = JArray.Parse("[{ID:7,Name:'Festive Picks',ProductField:'',ShowProduct:true,OrderNo:1,IsActive:true},{ID:8,Name:'Most Popular',ProductField:'70',ShowProduct:true,OrderNo:2,IsActive:true},"
                + "{ID:9,Name:'Coming Soon',ProductField:'',ShowProduct:true,OrderNo:3,IsActive:true},{ID:10,Name:'Shop by Brand',ProductField:'',ShowProduct:false,OrderNo:4,IsActive:true}]");
            // Both categories belong to brand 5 and collection type 10 and carry the code 'CZ';
            // their OrnamentCategoryTypeIDs, 14 and 15, match the products below.
            catalogue["oOrnamentCategoryTypeList"] = JArray.Parse("[{ID:11,OrnamentCategoryTypeID:14,Code:'BNG',Name:'Bangles',BrandID:5,CatalogueCollectionTypeID:10,CatalogueCategoryTypeName:'Silver',CatalogueCategoryTypeCode:'CZ',IsActive:true},"
                + "{ID:12,OrnamentCategoryTypeID:15,Code:'PND',Name:'Pendants',BrandID:5,CatalogueCollectionTypeID:10,CatalogueCategoryTypeName:'Silver',CatalogueCategoryTypeCode:'CZ',IsActive:true}]");
            // With volumes, three images of one volume, 'Festive 2025', all sharing a cover;
            // without, an empty list.
            catalogue["oWebCatalogueList"] = volumes ? JArray.Parse("[{ID:5,VolumeName:'Festive 2025',FileActualName:'vol-fest-1.png',CatalogueCoverImage:'vol-fest-cover.png',OrderNo:1,IsActive:true},"
                + "{ID:6,VolumeName:'Festive 2025',FileActualName:'vol-fest-2.png',CatalogueCoverImage:'vol-fest-cover.png',OrderNo:2,IsActive:true},{ID:7,VolumeName:'Festive 2025',FileActualName:'vol-fest-3.png',CatalogueCoverImage:'vol-fest-cover.png',OrderNo:3,IsActive:true}]") : new JArray();
            // Each product is a deep clone of the sample's first product, so fields not set in the
            // loop keep its values and no two products share one JObject.
            JObject template = (JObject)data["Products"][0];
            JArray products = new JArray();
            // Each row gives ID, DesignNo, BrandID, OrnamentCategoryTypeID,
            // OrnamentCollectionTypeID, CatalogueCollectionID, Weight and a 1/0 MostPopular flag;
            // '2004 RK-P-31 6 15 22 7 8.8 0' becomes product 2004 of brand 6 with design code and
            // image RKP31, weight 8.8, not most popular.
            foreach (string row in new[] { "2001 SS-B-11 5 14 21 7 12.5 1", "2002 SS-B-12 5 14 22 7 9.75 0", "2003 SS-P-21 5 15 21 0 6.2 1", "2004 RK-P-31 6 15 22 7 8.8 0", "2005 RK-P-32 6 15 22 0 7.1 1" })
            {
                string[] v = row.Split(' ');
                JObject product = (JObject)template.DeepClone();
                product["ID"] = int.Parse(v[0]);
                product["DesignNo"] = v[1];
                // DesignCode and ImageName both drop the hyphens, which is why screens show images
                // such as SSB11 next to the design number SS-B-11.
                product["DesignCode"] = product["ImageName"] = v[1].Replace("-", "");
                product["BrandID"] = int.Parse(v[2]);
                product["OrnamentCategoryTypeID"] = int.Parse(v[3]);
                product["OrnamentCollectionTypeID"] = int.Parse(v[4]);
                product["CatalogueCollectionID"] = int.Parse(v[5]);
                // InvariantCulture reads the dot as the decimal point whatever the machine's
                // culture.
                product["Weight"] = double.Parse(v[6], System.Globalization.CultureInfo.InvariantCulture);
                product["MostPopular"] = v[7] == "1";
                // NewArrival is cleared on every product so none is carried over from the
                // template.
                product["NewArrival"] = false;
                products.Add(product);
            }
            data["Products"] = products;
            // One favourite for user 1, on product 2004, RK-P-31.
            data["Favourites"] = JArray.Parse("[{UserID:1,ProductID:2004,ProductType:0,ID:1,IsActive:true}]");
            // Every user gets Extra3 '5,6', the two brand IDs above; the last test shows a user
            // with Extra3 '1' getting no sub-categories of brand 2.
            foreach (JObject user in data["Users"])
                user["Extra3"] = "5,6";
            return data.ToString();
        }

        /// <summary>
        /// Runs 'allow', logs in with LogIn's default account and fails the test at once unless
        /// home opens, returning the home text.
        /// </summary>
        static string LogIn(DeviceSession device)
        {
            device.Run("allow");
            string home = device.LogIn();
            Assert.StartsWith("MainActivity  fragment HomeFragment", home);
            return home;
        }

        [Fact]
        public void Home_shows_the_rows_of_the_data_and_its_menus_open_their_screens()
        {
            using (var device = new DeviceSession(OtherData(false)))
            {
                string home = LogIn(device);
                Assert.Contains("0. txtTitleTitle  \"Festive Picks\"  btnMore  \"More\"", home);
                Assert.Contains("0. imgProduct  image SSB11  tvDesignCode  \"D.No: SS-B-11\"", home);
                // In this data the products with CatalogueCollectionID 7, the ID of Festive Picks,
                // are 2001, 2002 and 2004 in that order, so card 2 is RK-P-31, and its favourite
                // gives it the ♥.
                Assert.Contains("2. imgProduct  image RKP31  tvDesignCode  \"D.No: RK-P-31\"  firstRow  tvWeight1  \"W: 8.800\"  tvQty1  \"Q-1\"  llWeight2  llWeight3  tvRemark  \"Remark\"  tvFavorite  \"♥\"", home);
                // No product here has CatalogueCollectionID 9, and the Coming Soon row shows Not
                // available.
                Assert.Contains("2. txtTitleTitle  \"Coming Soon\"  btnMore  \"More\"  txtEmpty  \"Not available\"", home);
                Assert.Contains("1. ivcover  image brand-silver.png  tvRecomandtitle  \"Silver Star\"", home);
                // The volume row is still listed as row 4 with the empty volume list of
                // OtherData(false).
                Assert.Contains("4. txtTitleTitle  \"Volumn Catalogue Collection\"  btnMore  \"More\"", home);
                Assert.DoesNotContain("action_categories", home);

                string menu = device.Run("up");
                // The side menu shows the logged-in user's name from the sample data.
                Assert.Contains("txt_user_name  TextView  \"Asha Mehta\"", menu);
                Assert.Contains("2. txt  \"Favorite\"", menu);
                // Item 3 of the company list opens feedback, and back returns to the main
                // activity.
                Assert.StartsWith("BaseFragmentActivity  fragment FeedbackFragment", device.Run("item ExListCompanyView 3"));
                Assert.StartsWith("MainActivity", device.Run("back"));
                device.Run("up");
                string favourites = device.Run("item ExListProfileView 2");
                // The count comes from the single favourite in OtherData.
                Assert.Contains("jewellery_counter  TextView  \"Favourites (1)\"", favourites);
                Assert.Contains("0. imgJewel  image RKP31  tvDesignCode  \"RK-P-31\"", favourites);
                // Toolbar menu items switch screens: action_sent to online orders, action_home
                // back to home.
                Assert.StartsWith("BaseFragmentActivity  fragment OnlineOrderFragment", device.Run("menu action_sent"));
                Assert.StartsWith("MainActivity  fragment HomeFragment", device.Run("menu action_home"));
            }
        }

        [Fact]
        public void A_brand_then_a_category_lists_the_products_of_both()
        {
            using (var device = new DeviceSession(DeviceSession.SampleData))
            {
                LogIn(device);
                // In the sample data the More button of row 2 opens the brand list.
                string brands = device.Run("tap btnMore 2");
                Assert.StartsWith("BaseFragmentActivity  fragment BrandCollectionFragment", brands);
                Assert.Contains("1. ivcover  image brand-heritage.png  tvRecomandtitle  \"Heritage Gold\"", brands);
                // Item 1 is Heritage Gold, whose name goes into the category screen's toolbar
                // title.
                string categories = device.Run("item groupRecyclerView 1");
                Assert.Contains("toolbar  Toolbar  title \"Heritage Gold Category\"", categories);
                Assert.Contains("jewellery_counter  TextView  \"Type of Jewellery (2)\"", categories);
                Assert.Contains("0. iv_cover  image cat-necklaces.png  tv_title  \"Necklaces\"  tv_sub_title  \"Gold\"", categories);
                // Item 1 of the categories is Rings, listed with both of that brand's rings.
                string products = device.Run("item groupRecyclerView 1");
                Assert.Contains("toolbar  Toolbar  title \"Rings (RNG)\"", products);
                Assert.Contains("jewellery_counter  TextView  \"Rings (RNG)  > Heritage Gold (2)\"", products);
                Assert.Contains("listAllJewellery  RecyclerView  2 items", products);
                Assert.Contains("0. imgJewel  image HGR102  tvDesignCode  \"HG-R-102\"", products);
                Assert.Contains("1. imgJewel  image HGR101  tvDesignCode  \"HG-R-101\"", products);
            }
        }

        [Fact]
        public void A_product_field_row_lists_the_products_with_that_field()
        {
            using (var device = new DeviceSession(OtherData(true)))
            {
                LogIn(device);
                // Row 1 is Most Popular, whose list holds the products with the MostPopular flag,
                // 2001, 2003 and 2005, shown as SSB11, SSP21 and RKP32.
                string list = device.Run("tap btnMore 1");
                Assert.Contains("toolbar  Toolbar  title \"Most Popular\"", list);
                Assert.Contains("jewellery_counter  TextView  \"Most Popular (3)\"", list);
                Assert.Contains("0. imgJewel  image SSB11", list);
                Assert.Contains("1. imgJewel  image SSP21", list);
                Assert.Contains("2. imgJewel  image RKP32", list);
            }
        }

        [Fact]
        public void Favourites_toggle_on_cards_and_the_detail_list_under_Favorite_and_reach_the_server()
        {
            using (var device = new DeviceSession(DeviceSession.SampleData))
            {
                LogIn(device);
                // tvFavorite 1.2 taps the heart of card 2 in row 1, DL-E-301, which then shows ♥.
                Assert.Contains("2. imgProduct  image DLE301  tvDesignCode  \"D.No: DL-E-301\"  firstRow  tvWeight1  \"W: 3.100\"  tvQty1  \"Q-1\"  llWeight2  llWeight3  tvRemark  \"Remark\"  tvFavorite  \"♥\"", device.Run("tap tvFavorite 1.2"));
                device.Run("up");
                string favourites = device.Run("item ExListProfileView 2");
                // The sample's own favourite plus the new one make two, with HG-R-102 listed
                // first.
                Assert.Contains("jewellery_counter  TextView  \"Favourites (2)\"", favourites);
                Assert.Contains("0. imgJewel  image HGR102", favourites);

                // A long press opens the detail and marks the product recent; its star takes it out.
                string detail = device.Run("hold listAllJewellery 0");
                Assert.Contains("addDetailToFav  ImageView  image @drawable/full_star", detail);
                // The star toggles the favourite off at once, from full to empty.
                Assert.Contains("addDetailToFav  ImageView  image @drawable/empty_star", device.Run("tap addDetailToFav"));
                // The call with these arguments returns only product 1002, the one whose detail
                // the long press opened.
                Assert.Equal(new[] { 1002 }, MainApplication.dataService.GetOProductGPListBrandCategoryTypeWise(-1, -1, -1, false, true, 5).Select(x => x.ID));
                device.Run("back");
                device.Run("back");
                device.Run("up");
                // The list now holds only the favourite set on the card.
                Assert.Contains("jewellery_counter  TextView  \"Favourites (1)\"", device.Run("item ExListProfileView 2"));

                // After the alarm command the server's favourites for user 1 are exactly 1005,
                // DL-E-301 from the card, and the one removed in the detail is gone.
                device.Run("alarm");
                Assert.Equal(new[] { 1005 }, device.Server.State.Rows("Favourites").Where(x => (int)x["UserID"] == 1).Select(x => (int)x["ProductID"]));
            }
        }

        [Fact]
        public void The_catalogue_searches_sorts_sets_columns_filters_and_pins()
        {
            using (var device = new DeviceSession(DeviceSession.SampleData))
            {
                LogIn(device);
                // More on row 2, then item 0 and item 1 reach the Diamond Line rings that the
                // counter names at the end.
                device.Run("tap btnMore 2");
                device.Run("item groupRecyclerView 0");
                Assert.Contains("1. imgJewel  image DLR401", device.Run("item groupRecyclerView 1"));

                // Typing into action_search filters the shown list, and only DL-R-402 matches 402.
                string found = device.Run("type action_search 402");
                Assert.Contains("listAllJewellery  RecyclerView  1 item", found);
                Assert.Contains("0. imgJewel  image DLR402", found);
                // Back collapses the search box, whose cleared query lists every item again.
                Assert.Contains("listAllJewellery  RecyclerView  2 items", device.Run("back"));

                // Sort options are a plain list in which index 2 is Weight (Low to High).
                Assert.Contains("2. android:Text1  \"Weight (Low to High)\"", device.Run("tap btnSort"));
                // DL-R-401 comes first, being lighter than DL-R-402, as the weight range at the
                // end also shows.
                Assert.Contains("0. imgJewel  image DLR401", device.Run("press Weight (Low to High)"));
                Assert.Contains("3. android:Text1  \"Four\"", device.Run("tap jewellery_view"));
                device.Run("press Two");
                // The column choice lands in the static Utilities.NoOfColumns.
                Assert.Equal(2, Utilities.NoOfColumns);
                // Carriage returns are dropped so the exact comparison holds whichever line ending
                // the output uses; the second tap toggles the pin off.
                Assert.Equal("toast: Position Pinned\n", device.Run("menu action_pin").Replace("\r", ""));
                Assert.Equal("toast: Position Unpinned\n", device.Run("menu action_pin").Replace("\r", ""));

                Assert.Contains("filter_done  Button  \"Apply\"", device.Run("tap btnFilter"));
                // Item 1 of the filter types lists its values with unchecked boxes, and entry 1 is
                // 22.
                Assert.Contains("1. checkBox  unchecked  txtName  \"22\"", device.Run("item filter_type_list 1"));
                device.Run("tap checkBox 1");
                // Checking 22 leaves no ring in the list.
                Assert.Contains("listAllJewellery  RecyclerView  0 items", device.Run("tap filter_done"));
                device.Run("tap btnFilter");
                // filter_clear drops the 22 choice before the weight range is set, or the empty
                // result would remain.
                device.Run("tap filter_clear");
                device.Run("type rangeBarCart 3.8 4.1");
                string narrowed = device.Run("tap filter_done");
                // Only DL-R-402 weighs between 3.8 and 4.1, so the counter shows one.
                Assert.Contains("jewellery_counter  TextView  \"Rings (RNG)  > Diamond Line (1)\"", narrowed);
                Assert.Contains("0. imgJewel  image DLR402", narrowed);
            }
        }

        [Fact]
        public void A_search_that_puts_a_one_weight_design_in_place_of_a_two_weight_one_shows_one_weight()
        {
            // Each Replace needs this exact span of the sample text; if its spacing or field order
            // changes, nothing is replaced and the case is never set up. DL-R-401 gets one WDC
            // entry, G, and DL-R-402 two, G and S.
            string data = DeviceSession.SampleData.Replace("\"DL-R-401\", \"DesignCode\": \"DL-R-\", \"WDC\": \"\"", "\"DL-R-401\", \"DesignCode\": \"DL-R-\", \"WDC\": \"G\"").Replace("\"DL-R-402\", \"DesignCode\": \"DL-R-\", \"WDC\": \"\"", "\"DL-R-402\", \"DesignCode\": \"DL-R-\", \"WDC\": \"G;S\"");
            using (var device = new DeviceSession(data))
            {
                LogIn(device);
                device.Run("tap btnMore 2");
                device.Run("item groupRecyclerView 0");
                // DL-R-402 at position 0 shows both weights, G and S.
                Assert.Contains("0. imgJewel  image DLR402  tvDesignCode  \"DL-R-402\"  firstRow  tvWeight1  \"G: 4.000\"  tvQty1  \"Q-1\"  llWeight2  tvWeight2  \"S: 4.200\"", device.Run("item groupRecyclerView 1"));
                // Once the search puts DL-R-401 at position 0, the card shows a single W weight
                // and an empty llWeight2, so nothing of DL-R-402's second weight is left on it.
                Assert.Contains("0. imgJewel  image DLR401  tvDesignCode  \"DL-R-401\"  firstRow  tvWeight1  \"W: 3.600\"  tvQty1  \"Q-1\"  llWeight2  llWeight3  tvRemark", device.Run("type action_search 401"));
            }
        }

        [Fact]
        public void A_volume_shows_its_images()
        {
            using (var device = new DeviceSession(OtherData(true)))
            {
                string home = LogIn(device);
                // Card 0 of the volume row shows the shared cover and the volume name.
                Assert.Contains("0. ivVolumn  image vol-fest-cover.png  tvTitle  \"Festive 2025\"", home);
                // Item 4.0 opens card 0 of row 4, the volume, with its three images.
                Assert.Contains("listVolume  RecyclerView  3 items", device.Run("item my_recycler_view 4.0"));
                device.Run("back");
                // More on row 4 opens the volume list.
                Assert.Contains("0. ivVolumn  image vol-fest-cover.png  tvTitle  \"Festive 2025\"", device.Run("tap btnMore 4"));
                string images = device.Run("item listAllVolume 0");
                Assert.Contains("volume_counter  TextView  \"Festive 2025\"", images);
                Assert.Contains("listVolume  RecyclerView  3 items", images);
                // Images are numbered from 1 in OrderNo order, so vol-fest-3.png is #3.
                Assert.Contains("2. imgJewel  image vol-fest-3.png  tvSrNo  \"#3\"", images);
                // A long press on an image opens the large view.
                Assert.Contains("imageViewLarge", device.Run("hold listVolume 1"));
            }
        }

        [Fact]
        public void The_detail_shows_the_product_moves_on_and_adds_updates_and_removes_it_from_the_cart()
        {
            using (var device = new DeviceSession(DeviceSession.SampleData))
            {
                LogIn(device);
                // In the sample data row 1's More list has HG-N-201 at position 1, and the next
                // button moves on to DL-E-301.
                device.Run("tap btnMore 1");
                string detail = device.Run("hold listAllJewellery 1");
                Assert.StartsWith("BaseFragmentActivity  fragment JewelleryDetailFragment", detail);
                Assert.Contains("tvDesignCode  TextView  \"Design No: HG-N-201\"", detail);
                Assert.Contains("tvBrandCollection  TextView  \"Heritage Gold\"", detail);
                Assert.Contains("tvDesignType  TextView  \"Necklaces\"", detail);
                Assert.Contains("tvTypeWeight  TextView  \"24.600 gm\"", detail);
                Assert.Contains("tvDesignCode  TextView  \"Design No: DL-E-301\"", device.Run("tap detailNextBtn"));

                // Adding flips the button to Remove from Cart and raises the toolbar cart counter
                // to 1.
                string added = device.Run("tap btnAddToCart");
                Assert.Contains("btnAddToCart  Button  \"Remove from Cart\"", added);
                Assert.Contains("action_categories \"Cart\" (counter  \"1\")", added);
                device.Run("type etTypeQuantity 3");
                // A changed quantity not yet saved stops the move with the Unsaved Data dialog; No
                // stays on DL-E-301 so Update Cart can store the 3.
                Assert.Contains("dialog \"Unsaved Data\"", device.Run("tap detailPrevBtn"));
                device.Run("press No");
                device.Run("tap btnUpdateCart");
                // The cart line of product 1005, DL-E-301, holds Qty1 3.
                Assert.Equal(3, MainApplication.dataService.GetCartItemFromPID(1005).Single().Qty1);

                Assert.Contains("tvDesignCode  TextView  \"Design No: HG-N-201\"", device.Run("tap detailPrevBtn"));
                // Coming back, the quantity field is filled from the cart.
                Assert.Contains("etTypeQuantity  EditText  \"3\"", device.Run("tap detailNextBtn"));
                // Tapping the button of an item already in the cart asks before removing it.
                string confirm = device.Run("tap btnAddToCart");
                Assert.Contains("dialog \"Confirm remove\"", confirm);
                Assert.Contains("\"Are you sure want to remove DL-E-301?\"", confirm);
                string removed = device.Run("press Remove");
                Assert.Contains("btnAddToCart  Button  \"Add to Cart\"", removed);
                // Removal brings the counter back to 0, and the local cart holds no line for 1005.
                Assert.Contains("action_categories \"Cart\" (counter  \"0\")", removed);
                Assert.Empty(MainApplication.dataService.GetCartItemFromPID(1005));
            }
        }


        [Fact]
        public void Moving_on_from_a_design_with_three_variants_adds_the_next_design_without_their_quantities()
        {
            // Gives HG-N-201, product 1003, three WDC entries; the Replace needs this exact text
            // of the sample.
            string data = DeviceSession.SampleData.Replace("\"ID\": 1003, \"DesignNo\": \"HG-N-201\", \"DesignCode\": \"HG-N-\", \"WDC\": \"\"", "\"ID\": 1003, \"DesignNo\": \"HG-N-201\", \"DesignCode\": \"HG-N-\", \"WDC\": \"N1;N2;N3\"");
            using (var device = new DeviceSession(data))
            {
                LogIn(device);
                device.Run("tap btnMore 1");
                device.Run("hold listAllJewellery 1");
                device.Run("tap btnAddToCart");
                // 2 is typed into etType1Quantity and saved with Update Cart before moving on.
                device.Run("type etType1Quantity 2");
                device.Run("tap btnUpdateCart");
                Assert.Contains("tvDesignCode  TextView  \"Design No: DL-E-301\"", device.Run("tap detailNextBtn"));
                device.Run("tap btnAddToCart");
                // The line added for DL-E-301 has Qty2 0, so nothing typed on the three-variant
                // design carries over.
                Assert.Equal(0, MainApplication.dataService.GetCartItemFromPID(1005).Single().Qty2);
            }
        }

        /// <summary>
        /// The category rules under the catalogue screens: the title and pinned position only on
        /// 'CZ' rows, pin toggling, and sub-categories from the user's active app products of that
        /// brand and category.
        /// </summary>
        [Fact]
        public void Categories_titles_pins_and_sub_categories_follow_the_local_data()
        {
            // A fresh folder per run, named with a GUID, keeps the database file apart from other
            // runs, and the finally block deletes it even when an assert fails.
            string folder = Path.Combine(Path.GetTempPath(), "CatalogueRules-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                DataService data = new DataService();
                // The static request is set before the database is made; its UserID 7 matches the
                // AppUser saved further down, whose Extra3 then changes the sub-category result.
                GlobalVariable.commanRequest = new CommanRequest { UserID = 7 };
                data.CreateDatabase(Path.Combine(folder, "app.db3"));
                // Three categories: 11 of brand 1 with code CZ, 12 of brand 1 with code G, and 11
                // of brand 2 with code CZ.
                data.SaveOOrnamentCategoryTypeList(new List<OOrnamentCategoryTypeList>
                {
                    new OOrnamentCategoryTypeList { OrnamentCategoryTypeID = 11, Code = "RNG", Name = "Rings", BrandID = 1, CatalogueCollectionTypeID = 3, CatalogueCategoryTypeCode = "CZ", IsActive = true },
                    new OOrnamentCategoryTypeList { OrnamentCategoryTypeID = 12, Code = "NCK", Name = "Necklaces", BrandID = 1, CatalogueCollectionTypeID = 3, CatalogueCategoryTypeCode = "G", IsActive = true },
                    new OOrnamentCategoryTypeList { OrnamentCategoryTypeID = 11, Code = "RNG", Name = "Rings", BrandID = 2, CatalogueCollectionTypeID = 3, CatalogueCategoryTypeCode = "CZ", IsActive = true }
                }, true);
                // For collection type 3 and brand 1, category 11 is found by its CZ row, while
                // category 12, coded G, yields nothing.
                Assert.Equal("RNG", data.GetOOrnamentCategoryTypeList(3, 1, 11).Single().Code);
                Assert.Empty(data.GetOOrnamentCategoryTypeList(3, 1, 12));

                // The update toggles: the first call on a CZ row returns 1 and stores 6 for brand
                // 1 only, and a second call returns 0 and clears the position to 0.
                Assert.Equal(1, data.UpdateLastScrollPosition(11, 3, 1, 6));
                Assert.Equal(6, data.GetLastScrollPosition(11, 3, 1));
                Assert.Equal(0, data.GetLastScrollPosition(11, 3, 2));
                Assert.Equal(0, data.UpdateLastScrollPosition(11, 3, 1, 9));
                Assert.Equal(0, data.GetLastScrollPosition(11, 3, 1));
                // On the G row the call still returns 1, yet the stored position reads 0.
                Assert.Equal(1, data.UpdateLastScrollPosition(12, 3, 1, 6));
                Assert.Equal(0, data.GetLastScrollPosition(12, 3, 1));

                data.SaveOOrnamentCollectionTypeList(new List<OOrnamentCollectionTypeList> { new OOrnamentCollectionTypeList { ID = 21, Name = "Temple", IsActive = true }, new OOrnamentCollectionTypeList { ID = 22, Name = "Contemporary", IsActive = true }, new OOrnamentCollectionTypeList { ID = 23, Name = "Antique", IsActive = true } });
                // Brand 1, category 11 has two app products in collection 21 and one in 22 with
                // ForApp false; brand 2 has one in 23.
                data.SaveOProductGPList(new List<OProductGPList>
                {
                    new OProductGPList { ID = 1, BrandID = 1, OrnamentCategoryTypeID = 11, OrnamentCollectionTypeID = 21, ForApp = true, IsActive = true },
                    new OProductGPList { ID = 2, BrandID = 1, OrnamentCategoryTypeID = 11, OrnamentCollectionTypeID = 21, ForApp = true, IsActive = true },
                    new OProductGPList { ID = 3, BrandID = 1, OrnamentCategoryTypeID = 11, OrnamentCollectionTypeID = 22, ForApp = false, IsActive = true },
                    new OProductGPList { ID = 4, BrandID = 2, OrnamentCategoryTypeID = 11, OrnamentCollectionTypeID = 23, ForApp = true, IsActive = true }
                });
                // Temple comes back once though two products use it, and Contemporary is left out
                // since its only product has ForApp false.
                Assert.Equal(new[] { "Temple" }, data.GetOrnamentSubCategory(1, 11).Select(x => x.Name));
                Assert.Equal(new[] { "Antique" }, data.GetOrnamentSubCategory(2, 11).Select(x => x.Name));
                // With no saved user, brand 2 gives Antique; once user 7's Extra3 is '1', the same
                // query gives nothing.
                data.SaveAppUser(new AppUser { UserID = 7, Extra3 = "1" });
                Assert.Empty(data.GetOrnamentSubCategory(2, 11));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
