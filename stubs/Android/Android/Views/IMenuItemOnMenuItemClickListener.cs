// Stand-in for Android.Views.IMenuItemOnMenuItemClickListener.
namespace Android.Views
{
    public interface IMenuItemOnMenuItemClickListener
    {
        bool OnMenuItemClick(IMenuItem item);
    }
}
