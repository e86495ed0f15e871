// Stand-in for Maui's BrowserLaunchMode.
namespace Microsoft.Maui.ApplicationModel
{
    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }
}
