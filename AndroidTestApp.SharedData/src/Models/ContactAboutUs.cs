using SQLite;

namespace AndroidTestApp.SharedData.Models
{
    /// <summary>
    /// The saved copy of the contact and about-us pages (HTML), shown offline. The table holds one
    /// row and has no key. Its INSERTs give the values by position, so ContactUs must stay the
    /// first column and AboutUs the second, with no other column.
    /// </summary>
    [Table("ContactAboutUs")]
    public class ContactAboutUs
    {
        public string ContactUs { get; set; } = string.Empty;
        public string AboutUs { get; set; } = string.Empty;
    }
}
