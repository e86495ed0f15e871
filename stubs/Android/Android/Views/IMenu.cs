// Stand-in for Android.Views.IMenu (an options menu or submenu).
namespace Android.Views
{
    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);

        IMenuItem Add(string title);

        IMenuItem FindItem(int id);

        void Clear();
    }
}
