using System.Runtime.Serialization;
using SQLite;

namespace AndroidTestApp.SharedData.Models.Response
{
    /// <summary>
    /// The logged-in user as the server returns it on log-in, kept in its own table so the app can
    /// start offline. UserID is the server's key, so saving the same user again replaces the row.
    /// </summary>
    [DataContract]
    [Table("AppUser")]
    public class AppUser
    {
        [DataMember, PrimaryKey]
        public int UserID { get; set; }

        [DataMember]
        public string AppUsername { get; set; } = string.Empty;

        [DataMember]
        public string SessionID { get; set; } = string.Empty;

        [DataMember]
        public int CustomerID { get; set; }

        [DataMember]
        public string CustomerName { get; set; } = string.Empty;

        [DataMember]
        public string JewellersName { get; set; } = string.Empty;

        [DataMember]
        public string MobileNo1 { get; set; } = string.Empty;

        [DataMember]
        public string OfficeNo1 { get; set; } = string.Empty;

        [DataMember]
        public string Address { get; set; } = string.Empty;

        [DataMember]
        public int CityID { get; set; }

        [DataMember]
        public int StateID { get; set; }

        [DataMember]
        public bool CanSS { get; set; }

        [DataMember]
        public bool IsStockOrderGrid { get; set; }

        [DataMember]
        public bool IsBlock { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool IsAndroidSessionTimeout { get; set; }

        [DataMember]
        public int AndroidSessionTimeout { get; set; }

        /// <summary>
        /// The brand IDs this user may see, as a comma-separated list such as "3,7,12". The
        /// product queries limit every list to these brands.
        /// </summary>
        [DataMember]
        public string Extra3 { get; set; } = string.Empty;
    }
}
