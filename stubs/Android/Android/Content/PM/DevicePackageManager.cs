// Stand-in for the package manager of this machine's device: the app itself and the packages named in the setting DRADANOR_PACKAGES
// (comma-separated, e.g. com.google.android.apps.walletnfcrel) are installed.
namespace Android.Content.PM
{
    internal sealed class DevicePackageManager : PackageManager
    {
        public static DevicePackageManager Instance { get; } = new DevicePackageManager();

        public override PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var installed = (Environment.GetEnvironmentVariable("DRADANOR_PACKAGES") ?? string.Empty).Split(',', StringSplitOptions.TrimEntries);
            if (packageName != AndroidHost.Device.PackageName && !installed.Contains(packageName))
            {
                throw new NameNotFoundException(packageName);
            }

            return new PackageInfo(packageName, Microsoft.Maui.ApplicationModel.VersionTracking.CurrentVersion);
        }
    }
}
