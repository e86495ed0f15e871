// Stand-in for Maui's GeolocationRequest.
namespace Microsoft.Maui.Devices.Sensors
{
    /// <summary>
    /// Both values are fixed at construction here; in Maui they are settable properties.
    /// </summary>
    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; }

        public TimeSpan Timeout { get; }
    }
}
