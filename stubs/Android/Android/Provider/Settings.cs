// Stand-in for Android.Provider.Settings (the system settings screens, as intent actions).
namespace Android.Provider
{
    public class Settings
    {
        public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";
        public const string ActionWirelessSettings = "android.settings.WIRELESS_SETTINGS";
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }
}
