// Stand-in for Android.Locations.ILocationListener.
using Android.OS;

namespace Android.Locations
{
    public interface ILocationListener
    {
        void OnLocationChanged(Location location);

        void OnProviderDisabled(string provider);

        void OnProviderEnabled(string provider);

        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }
}
