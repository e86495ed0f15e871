// Stand-in for Android.Views.WindowManagerFlags.
namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        Secure = 8192
    }
}
