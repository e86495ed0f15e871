// Stand-in for Android.Text.ISpannable.
namespace Android.Text
{
    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
    }
}
