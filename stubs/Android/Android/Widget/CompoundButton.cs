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
                // Listeners hear every change, even one a listener makes during this call, where
                // Android skips that nested broadcast.
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                OnCheckedChanged();
            }
        }

        internal override string ScreenText => (_checked ? "[x]" : "[ ]") + (Text.Length == 0 ? string.Empty : " " + AndroidHost.ScreenText.Quote(Text));

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        // After the app's listeners, as Android tells a radio group last.
        internal virtual void OnCheckedChanged()
        {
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
