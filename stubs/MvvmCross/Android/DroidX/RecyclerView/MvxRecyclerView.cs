// Stand-in for MvvmCross's bindable recycler view (only as a view type layouts may name; its adapters are not used by the app) (MvvmCross is not served here).
using Android.Content;
using Android.Util;

namespace MvvmCross.DroidX.RecyclerView
{
    public class MvxRecyclerView : global::AndroidX.RecyclerView.Widget.RecyclerView
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }
}
