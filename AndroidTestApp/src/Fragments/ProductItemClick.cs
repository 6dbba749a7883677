/*
 * Declares a callback that receives one integer on a positive click.
 */
namespace AndroidTestApp.Fragments
{
    public interface ProductItemClick
    {
        void OnPositiveClick(int i);
    }
}
