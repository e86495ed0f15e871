// Stand-in for Android.Views.SoftInput.
namespace Android.Views
{
    [Flags]
    public enum SoftInput
    {
        AdjustPan = 32
    }
}
