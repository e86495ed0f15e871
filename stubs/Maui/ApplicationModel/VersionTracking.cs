// Stand-in for Maui's VersionTracking: the host sets the app's version from its manifest.
namespace Microsoft.Maui.ApplicationModel
{
    public static class VersionTracking
    {
        public static string CurrentVersion { get; set; } = "1.0";
    }
}
