// Stand-in for Android.Locations.LocationManager: the device's position is the setting DRADANOR_LOCATION (as Maui's Geolocation reads it);
// unset means no fix, so listeners hear nothing; "off" means the device's location services are off: every provider answers disabled, and no fix.
using Android.OS;
using AndroidHost;

namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";

        public const string NetworkProvider = "network";

        private static readonly string[] Providers = { GpsProvider, NetworkProvider, "passive" };

        private readonly List<ILocationListener> _listeners = new List<ILocationListener>();

        private LocationManager()
        {
        }

        internal static LocationManager Instance { get; } = new LocationManager();

        public bool IsProviderEnabled(string provider) => Providers.Contains(provider) && Environment.GetEnvironmentVariable("DRADANOR_LOCATION") != "off";

        /// <summary>
        /// Ignores enabledOnly and which providers are on, so gps or network comes back even when
        /// location is off, whereas Android returns null when enabledOnly is set and no matching
        /// provider is enabled.
        /// </summary>
        public string GetBestProvider(Criteria criteria, bool enabledOnly) => criteria.Accuracy == Accuracy.Fine ? GpsProvider : NetworkProvider;

        public Location GetLastKnownLocation(string provider) => Fix(provider);

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            if (!_listeners.Contains(listener))
            {
                _listeners.Add(listener);
            }

            // Delivers at most one fix, once, and ignores minTime and minDistance, whereas Android
            // keeps sending updates until RemoveUpdates.
            UiLoop.Instance.Post(() =>
            {
                if (_listeners.Contains(listener) && Fix(provider) is Location location)
                {
                    listener.OnLocationChanged(location);
                }
            });
        }

        public void RemoveUpdates(ILocationListener listener) => _listeners.Remove(listener);

        private static Location Fix(string provider)
        {
            var position = Microsoft.Maui.Devices.Sensors.Geolocation.GetLastKnownLocationAsync().Result;
            // Time is set to now, so a last-known fix never looks old, whereas on Android it is
            // the time the fix was taken.
            return position == null ? null : new Location(provider) { Latitude = position.Latitude, Longitude = position.Longitude, Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
        }
    }
}
