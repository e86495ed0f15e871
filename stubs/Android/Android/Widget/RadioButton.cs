// Stand-in for Android.Widget.RadioButton: a tap checks it but never unchecks it; once checked, its radio group unchecks the others.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context)
            : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public override void Toggle()
        {
            if (!Checked)
            {
                Checked = true;
            }
        }

        internal override void OnCheckedChanged()
        {
            if (Checked && ParentGroup is RadioGroup group)
            {
                group.UncheckOthers(this);
            }
        }
    }
}
