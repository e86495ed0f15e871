// Stand-in for Maui's DeviceInfo: the device is an Android phone.
namespace Microsoft.Maui.Devices
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;

        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
    }
}
