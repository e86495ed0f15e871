// Stand-in for Android.Widget.EditText: a text field the host types into (AndroidHost.Device.Type).
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class EditText : TextView
    {
        public EditText(Context context)
            : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        internal override string ScreenText => "[" + Text + "]" + (Text.Length == 0 && !string.IsNullOrEmpty(Hint) ? " hint " + AndroidHost.ScreenText.Quote(Hint) : string.Empty);
    }
}
