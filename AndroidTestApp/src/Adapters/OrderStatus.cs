namespace AndroidTestApp.Adapters
{
    /// <summary>
    /// Server status of a sent order, as carried in OrderStatusId. A pending order is 18; the
    /// other online statuses the data service lists are 19, 20, 21 and 94.
    /// </summary>
    public enum OrderStatus
    {
        Received = 19,
        Hold = 20,
        Sent = 21,
        Casting = 94
    }
}
