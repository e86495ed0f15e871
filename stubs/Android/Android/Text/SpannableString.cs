// Stand-in for Android.Text.SpannableString: text with styling spans (the screen text shows the text only).
namespace Android.Text
{
    public class SpannableString : Java.Lang.Object, ISpannable
    {
        private readonly string _text;
        private readonly List<(Java.Lang.Object What, int Start, int End)> _spans = new List<(Java.Lang.Object, int, int)>();

        public SpannableString(string source)
        {
            _text = source ?? string.Empty;
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > _text.Length || start > end)
            {
                // Android throws Java's IndexOutOfBoundsException here, and keeps the span flags,
                // which this stub drops.
                throw new IndexOutOfRangeException($"setSpan ({start} ... {end}) ends beyond length {_text.Length}");
            }

            _spans.Add((what, start, end));
        }

        public int Length() => _text.Length;

        public override string ToString() => _text;
    }
}
