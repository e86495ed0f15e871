// Stand-in for Android.Content.PM.PackageManager: which packages are installed (see DevicePackageManager).
namespace Android.Content.PM
{
    public abstract class PackageManager : Java.Lang.Object
    {
        public abstract PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags);

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name)
                : base(name)
            {
            }
        }
    }
}
