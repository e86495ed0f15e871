// Stand-in for Android.Widget.RadioGroup: checking one of its radio buttons unchecks the others.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context)
            : base(context)
        {
        }

        public RadioGroup(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        internal void UncheckOthers(RadioButton button)
        {
            foreach (var other in ScreenChildren.OfType<RadioButton>().Where(b => b != button).ToList())
            {
                other.Checked = false;
            }
        }
    }
}
