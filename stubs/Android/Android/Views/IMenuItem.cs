// Stand-in for Android.Views.IMenuItem.
using Android.Graphics.Drawables;

namespace Android.Views
{
    public interface IMenuItem
    {
        int ItemId { get; }

        Java.Lang.ICharSequence TitleFormatted { get; }

        IMenuItem SetIcon(int iconRes);

        IMenuItem SetIcon(Drawable icon);

        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener listener);

        IMenuItem SetActionProvider(ActionProvider actionProvider);
    }
}
