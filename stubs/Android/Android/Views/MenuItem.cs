// Stand-in for Android's menu item implementation.
using Android.Graphics.Drawables;
using AndroidHost;

namespace Android.Views
{
    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int itemId, int order, string title)
        {
            ItemId = itemId;
            Order = order;
            Title = title;
        }

        public int ItemId { get; }

        public int Order { get; }

        public string Title { get; }

        public string IconName { get; set; }

        public bool Visible { get; set; } = true;

        public IMenuItemOnMenuItemClickListener Listener { get; private set; }

        public ActionProvider ActionProvider { get; private set; }

        public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.String(Title);

        public IMenuItem SetIcon(int iconRes)
        {
            // Keeps the resource's name as the icon, where Android loads the drawable itself.
            IconName = ResourceMap.NameOf(iconRes);
            return this;
        }

        public IMenuItem SetIcon(Drawable icon)
        {
            // Keeps the drawable's ToString text as the icon's name, where Android keeps the
            // drawable.
            IconName = icon?.ToString();
            return this;
        }

        public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener listener)
        {
            Listener = listener;
            return this;
        }

        public IMenuItem SetActionProvider(ActionProvider actionProvider)
        {
            ActionProvider = actionProvider;
            return this;
        }
    }
}
