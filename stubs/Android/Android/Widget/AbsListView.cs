// Stand-in for Android.Widget.AbsListView: every row is on the (text) screen, so the last visible row is the last row.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context)
            : base(context)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

        public int LastVisiblePosition => Count - 1;

        public void SmoothScrollToPosition(int position) => SetSelection(position);

        public class ScrollStateChangedEventArgs : EventArgs
        {
        }
    }
}
