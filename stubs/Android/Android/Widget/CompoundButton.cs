// Stand-in for Android.Widget.CompoundButton: a tap toggles Checked.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class CompoundButton : Button
    {
        private bool _checked;

        public CompoundButton(Context context)
            : base(context)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _checked = attrs != null && Attr(attrs, "checked") == "true";
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                {
                    return;
                }

                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        internal override string ScreenText => (_checked ? "[x]" : "[ ]") + (Text.Length == 0 ? string.Empty : " " + AndroidHost.ScreenText.Quote(Text));

        public override bool PerformClick()
        {
            Checked = !Checked;
            return base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }
}
