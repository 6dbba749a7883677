/*
 * Named integer codes for product display categories; the values are explicit, not contiguous and
 * not listed in numeric order.
 */
namespace AndroidTestApp.SharedData.Models
{
    public enum GoldProductDisplayCategory
    {                        
        Public = 68,
        NewArrival = 69,
        MostPopular = 70,
        DisplayCategory = 71,
        WebRegisterUser = 72,
        ForWeb = 76,
        ForApp = 75,
        IsFeatured = 78,
        ShowProductWithGroupNo = 999
    }    
}
