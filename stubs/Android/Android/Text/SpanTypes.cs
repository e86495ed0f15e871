// Stand-in for Android.Text.SpanTypes.
namespace Android.Text
{
    [Flags]
    public enum SpanTypes
    {
        ExclusiveExclusive = 33
    }
}
