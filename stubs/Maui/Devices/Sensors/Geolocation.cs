// Stand-in for Maui's Geolocation: the device's position is the setting DRADANOR_LOCATION ("latitude,longitude"); unset means no fix.
using System.Globalization;

namespace Microsoft.Maui.Devices.Sensors
{
    public static class Geolocation
    {
        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(DeviceLocation());

        /// <summary>
        /// The request and token are ignored, so no accuracy, timeout or cancellation applies here,
        /// unlike Maui.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(DeviceLocation());

        private static Location DeviceLocation()
        {
            var parts = (Environment.GetEnvironmentVariable("DRADANOR_LOCATION") ?? string.Empty).Split(',');
            if (parts.Length == 2
                && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude)
                && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude))
            {
                return new Location(latitude, longitude);
            }

            return null;
        }
    }
}
