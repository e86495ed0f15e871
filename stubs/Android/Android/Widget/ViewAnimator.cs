// Stand-in for Android.Widget.ViewAnimator: shows one of its children at a time.
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Views.Animations;

namespace Android.Widget
{
    public class ViewAnimator : FrameLayout
    {
        private int _displayed;

        public ViewAnimator(Context context)
            : base(context)
        {
        }

        public ViewAnimator(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public int DisplayedChild
        {
            get => _displayed;
            set => _displayed = value >= ChildCount ? 0 : value < 0 ? Math.Max(0, ChildCount - 1) : value;
        }

        /// <summary>
        /// Both animations are stored but never run; the displayed child changes at once.
        /// </summary>
        public Animation InAnimation { get; set; }

        public Animation OutAnimation { get; set; }

        internal override IEnumerable<View> ScreenChildren => ChildCount == 0 ? Enumerable.Empty<View>() : new[] { GetChildAt(_displayed) };

        public void ShowNext() => DisplayedChild = _displayed + 1;
    }
}
