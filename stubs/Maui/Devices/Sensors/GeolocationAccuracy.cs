// Stand-in for Maui's GeolocationAccuracy.
namespace Microsoft.Maui.Devices.Sensors
{
    public enum GeolocationAccuracy
    {
        Medium
    }
}
