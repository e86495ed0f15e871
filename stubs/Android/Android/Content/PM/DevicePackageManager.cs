// Stand-in for the package manager of this machine's device.
namespace Android.Content.PM
{
    internal sealed class DevicePackageManager : PackageManager
    {
        public static DevicePackageManager Instance { get; } = new DevicePackageManager();

        public override PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != AndroidHost.Device.PackageName)
            {
                throw new NameNotFoundException(packageName);
            }

            return new PackageInfo(packageName, Microsoft.Maui.ApplicationModel.VersionTracking.CurrentVersion);
        }
    }
}
