namespace AndroidTestApp.SharedData.Service.Interfaces
{
    /// <summary>
    /// The database of the test screen: TestActivity only declares a field of this type (its
    /// dataService), and nothing is called through it.
    /// </summary>
    public interface TestDB
    {
    }
}
