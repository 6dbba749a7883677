/*
 * Declares a load-more callback taking an integer and a flag.
 */
namespace AndroidTestApp.Fragments
{
    public interface LoadItems
    {
        void OnLoadMore(int i,bool value);
    }
}
