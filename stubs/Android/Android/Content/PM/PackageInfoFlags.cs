// Stand-in for Android.Content.PM.PackageInfoFlags.
namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1
    }
}
