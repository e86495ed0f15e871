// Stand-in for Android.Widget.IAdapter: the rows of a list-like view.
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter
    {
        int Count { get; }

        int ViewTypeCount { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }
}
