// Stand-in for AndroidX.RecyclerView.Widget.RecyclerView (only as a view type; its adapters are not used by the app).
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public RecyclerView(Context context)
            : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }
}
