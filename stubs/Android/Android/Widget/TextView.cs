// Stand-in for Android.Widget.TextView: keeps its text and raises the text-changed events when it changes.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using AndroidHost;

namespace Android.Widget
{
    public class TextView : View
    {
        private string _text = string.Empty;
        private Java.Lang.ICharSequence _formatted;

        public TextView(Context context)
            : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            if (attrs != null)
            {
                _text = ResourceValues.Text(Attr(attrs, "text")) ?? string.Empty;
                Hint = ResourceValues.Text(Attr(attrs, "hint"));
            }
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public string Text
        {
            get => _text;
            // Setting text equal to the current text raises no events here. Android's SetText
            // notifies text watchers every time.
            set => Change(value ?? string.Empty, null);
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => _formatted ?? new Java.Lang.String(_text);
            set => Change(value?.ToString() ?? string.Empty, value);
        }

        public string Hint { get; set; }

        internal int TextColor { get; private set; }

        internal ColorStateList HintTextColors { get; private set; }

        internal override string ScreenText => _text.Length == 0 ? null : AndroidHost.ScreenText.Quote(_text) + (Greyed ? " (greyed)" : string.Empty);

        // Text drawn in a grey (equal red, green and blue, neither black nor white) shows as greyed.
        private bool Greyed => (TextColor & 0xFF) is > 0 and < 0xFF && (TextColor & 0xFFFFFF) == (TextColor & 0xFF) * 0x010101;

        public void SetText(int resid) => Text = Context.Resources.GetString(resid);

        /// <summary>
        /// The buffer type is ignored, so the text is stored as a plain string.
        /// </summary>
        public void SetText(string text, BufferType type) => Text = text;

        public void SetTextColor(Color color) => TextColor = color.ToArgb();

        public void SetHintTextColor(ColorStateList colors) => HintTextColors = colors;

        /// <summary>
        /// Android's SetHeight fixes the view's minimum and maximum height. This stub writes
        /// LayoutParameters.Height instead.
        /// </summary>
        public void SetHeight(int pixels) => LayoutParameters.Height = pixels;

        private void Change(string text, Java.Lang.ICharSequence formatted)
        {
            var before = _text;
            _formatted = formatted;
            if (before == text)
            {
                return;
            }

            _text = text;
            OnTextChanged();
            TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before.Length, text.Length));
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
        }

        internal virtual void OnTextChanged()
        {
        }

        public sealed class BufferType : Java.Lang.Object
        {
            private BufferType()
            {
            }

            public static BufferType Normal { get; } = new BufferType();

            public static BufferType Spannable { get; } = new BufferType();

            public static BufferType Editable { get; } = new BufferType();
        }
    }
}
