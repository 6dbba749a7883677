// Stand-in for the com.luorrak.urlcachemanager library. The app imports the namespace but uses
// none of it, so its one type here, the manager, has no members.
namespace Com.Luorrak.Urlcachemanager
{
    public class UrlCacheManager : Java.Lang.Object
    {
    }
}
