/*
 * Enumerates seventeen app screens, from order lists and forms to profile, setup, support and
 * feedback pages.
 */
namespace AndroidTestApp.Views
{
    public enum PageType
    {
        SinglePcs,
        SentOrder,
        ParchuranList,
        Draft,
        Offline,
        Profile,
        ChangePassword,
        OrderForm,
        Setup,
        Favorite,
        Exhibitions,
        AboutUs,
        Support,
        Feedback,
        OrderDetail,
        CompanyDetail,
        PersonalDetail
    }
}
