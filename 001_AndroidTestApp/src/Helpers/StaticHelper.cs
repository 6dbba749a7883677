namespace AndroidTestApp.Helpers
{
    /// <summary>
    /// Holder for static helpers of the list screens; MainFragment names it through an alias and
    /// calls nothing on it.
    /// </summary>
    public static class StaticHelper
    {
    }
}
