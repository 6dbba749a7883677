namespace AndroidTestApp.Fragments
{
    /// <summary>
    /// Product fields a catalogue row can list by, with the numbers the data service filters on
    /// (78 featured, 70 most popular, 69 new arrival, 999 combined collections).
    /// </summary>
    public enum OProductField
    {
        FeaturedProduct = 78,
        MostPopular = 70,
        NewArrival = 69,
        CombinedCollection = 999
    }
}
