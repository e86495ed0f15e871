// Stand-in for Android.Views.ISubMenu.
namespace Android.Views
{
    public interface ISubMenu : IMenu
    {
    }
}
