// Stand-in for Android.Widget.ProgressBar.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ProgressBar : View
    {
        public ProgressBar(Context context)
            : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        /// <summary>
        /// Stores any value as it is, where Android keeps Progress between its minimum and Max.
        /// </summary>
        public int Progress { get; set; }

        internal override string ScreenText => Progress == 0 ? null : Progress + "%";
    }
}
