// Stand-in for Android.Widget.ListView.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class ListView : AbsListView
    {
        public ListView(Context context)
            : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public int DividerHeight { get; set; }
    }
}
