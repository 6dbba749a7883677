using SQLite;

namespace AndroidTestApp.SharedData.Models
{
    /// <summary>
    /// Test rows of app users, looked up by UserID. TruncateTables does not drop this table, so
    /// its rows survive a data reset.
    /// </summary>
    [Table("TestDataApp")]
    public class TestDataApp
    {
        [PrimaryKey]
        public int UserID { get; set; }
    }
}
