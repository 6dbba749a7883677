/*
 * Enumerates four kinds of order, one of them a draft order.
 */
namespace AndroidTestApp.Adapters
{
    public enum OrderType
    {
        OfflineOrder,
        StockOrder,
        ParchuranOrder,
        DraftOrder
    }
}
