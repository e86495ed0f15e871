// Stand-in for Android.Content.ActivityFlags (intent flags).
namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x8000,
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000,
        NoHistory = 0x40000000
    }
}
