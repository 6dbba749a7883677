namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// Type of a saved special-order party name. Yes (1) marks the sub-party names kept for reuse
    /// when an order is placed.
    /// </summary>
    public enum enumParchuranOrder
    {
        Yes = 1
    }
}
