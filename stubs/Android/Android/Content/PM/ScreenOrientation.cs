// Stand-in for Android.Content.PM.ScreenOrientation.
namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1
    }
}
