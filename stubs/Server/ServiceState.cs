// Stand-in for the app's web service: the service's data (users, catalogue tables, products,
// orders, special orders, feedback, news, stored files), kept in memory and loaded from the JSON
// data file named on the command line. See sample-data.json for the shape.
namespace Server
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// The service's state. Rows are kept as JSON objects in the form the data file gives them.
    /// </summary>
    public class ServiceState
    {
        /// <summary>
        /// A blank 1x1 PNG, served for every catalogue image the data file names.
        /// </summary>
        public static readonly byte[] PlaceholderImage = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

        /// <summary>
        /// The lists GetDatabaseUpdate returns, as named in DatabaseUpdateResult; the data file
        /// keeps their rows under "Catalogue".
        /// </summary>
        public static readonly string[] CatalogueLists = new string[]
        {
            "oBrandCatalogueCategoryMappingList", "oBrandCatalogueCollectionMappingList", "oBrandCollectionTypeList",
            "oCatalogueCategoryCollectionMappingList", "oCatalogueCategoryTypeList", "oCatalogueCollectionTypeList",
            "oDesignCodeList", "oMasterDataList", "oMasterDataTypeList", "oOrnamentCategoryBrandMappingList",
            "oOrnamentCategoryMappingList", "oOrnamentCategorySubTypeList", "oOrnamentCategoryTypeList",
            "oOrnamentCollectionCategoryMappingList", "oOrnamentCollectionMappingList", "oOrnamentCollectionSubTypeList",
            "oOrnamentCollectionTypeList", "oWebCatalogueList", "oCBSizeData"
        };

        /// <summary>
        /// Gets the whole state. Requests are answered one at a time, under a lock on this
        /// ServiceState.
        /// </summary>
        public JObject Data { get; private set; }

        /// <summary>
        /// Gets the stored files by name: uploads, written PDFs and catalogue images.
        /// </summary>
        public Dictionary<string, byte[]> Files { get; private set; }

        public ServiceState(JObject data)
        {
            Data = data;
            Files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            JObject files = data["Files"] as JObject;
            if (files != null)
            {
                foreach (JProperty file in files.Properties())
                {
                    Files[file.Name] = Convert.FromBase64String((string)file.Value);
                }
            }
            // Every image a catalogue row names is served as the blank placeholder.
            IEnumerable<JToken> rows = Catalogue.Properties().SelectMany(x => x.Value.Children()).Concat(List("Products"));
            foreach (JObject row in rows.OfType<JObject>())
            {
                foreach (JProperty column in row.Properties())
                {
                    if ((column.Name.Contains("Image") || column.Name == "FileActualName") && column.Value.Type == JTokenType.String)
                    {
                        string name = (string)column.Value;
                        if (name.Length > 0 && !Files.ContainsKey(name))
                        {
                            Files[name] = PlaceholderImage;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the state from a data file.
        /// </summary>
        public static ServiceState Load(string path)
        {
            return Parse(File.ReadAllText(path));
        }

        /// <summary>
        /// Loads the state from the text of a data file.
        /// </summary>
        public static ServiceState Parse(string json)
        {
            var reader = new JsonTextReader(new StringReader(json)) { DateTimeZoneHandling = DateTimeZoneHandling.Local };
            return new ServiceState(JObject.Load(reader));
        }

        /// <summary>
        /// Gets the catalogue tables, by list name.
        /// </summary>
        public JObject Catalogue
        {
            get
            {
                if (!(Data["Catalogue"] is JObject))
                {
                    Data["Catalogue"] = new JObject();
                }
                return (JObject)Data["Catalogue"];
            }
        }

        /// <summary>
        /// Gets a top-level list of the data file ("Users", "Orders" …), made empty when absent.
        /// </summary>
        public JArray List(string name)
        {
            if (!(Data[name] is JArray))
            {
                Data[name] = new JArray();
            }
            return (JArray)Data[name];
        }

        /// <summary>
        /// Gets the rows of a top-level list.
        /// </summary>
        public List<JObject> Rows(string name)
        {
            return List(name).OfType<JObject>().ToList();
        }

        /// <summary>
        /// Gets the user with the given ID, or null.
        /// </summary>
        public JObject FindUser(int userID)
        {
            return Rows("Users").FirstOrDefault(x => (int?)x["UserID"] == userID);
        }

        /// <summary>
        /// Gets the user whose user name or e-mail address is the given text, or null.
        /// </summary>
        public JObject FindUser(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            return Rows("Users").FirstOrDefault(x => string.Equals((string)x["AppUsername"], name, StringComparison.OrdinalIgnoreCase) ||
                                                      string.Equals((string)x["EmailID1"], name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Gets a date column (null when absent or empty).
        /// </summary>
        public static DateTime? Date(JToken value)
        {
            if (value == null || value.Type == JTokenType.Null || (value.Type == JTokenType.String && (string)value == string.Empty))
            {
                return null;
            }
            return (DateTime)value;
        }

        /// <summary>
        /// Tells whether a row changed after the given date: its UpdatedDate, else CreatedDate,
        /// else OrderDate is later. A row with none of them always counts as changed.
        /// </summary>
        public static bool ChangedAfter(JObject row, DateTime? since)
        {
            DateTime? changed = Date(row["UpdatedDate"]) ?? Date(row["CreatedDate"]) ?? Date(row["OrderDate"]);
            return since == null || changed == null || changed.Value > since.Value;
        }

        /// <summary>
        /// Records that a row was deleted, for the deleted references GetDatabaseUpdate returns.
        /// </summary>
        public void AddDeletedRef(string tableName, string id)
        {
            List("DeletedRefs").Add(new JObject { { "TableName", tableName }, { "DeletedID", id }, { "DeletedDate", DateTime.Now } });
        }

        /// <summary>
        /// Gets the next order number.
        /// </summary>
        public string NextOrderNo()
        {
            int number = (int?)Data["NextOrderNo"] ?? 1001;
            Data["NextOrderNo"] = number + 1;
            return number.ToString();
        }
    }
}
