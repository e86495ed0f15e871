// Stand-in for Android's menu implementation: items by title and order, as the options menu shows them.
namespace Android.Views
{
    internal sealed class Menu : Java.Lang.Object, ISubMenu
    {
        private readonly List<MenuItem> _items = new List<MenuItem>();

        public IEnumerable<MenuItem> VisibleItems => _items.Where(i => i.Visible).OrderBy(i => i.Order);

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(itemId, order, title);
            _items.Add(item);
            return item;
        }

        public IMenuItem Add(string title) => Add(0, 0, 0, title);

        public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);

        public void Clear() => _items.Clear();
    }
}
