/*
 * Reports whether Android location services are on, counting them as enabled when either the GPS
 * provider or the network provider is enabled.
 */
using Android.Content;
using Android.Locations;
using Dradanor.Mobile.App.Core.Services.Location;

namespace Dradanor.Mobile.App.Droid.Services
{
    public class DroidLocationServicesCheckerService : LocationServicesCheckerService
    {
        /// <summary>
        /// The context argument is ignored, and the check always uses the application context.
        /// </summary>
        public override bool AreLocationServicesEnabled(object context)
        {
            return AreLocationServicesEnabled();
        }

        public override bool AreLocationServicesEnabled()
        {
            var locationManager = (LocationManager)Android.App.Application.Context.GetSystemService(Context.LocationService);
            return locationManager.IsProviderEnabled(LocationManager.GpsProvider) || locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
        }
    }
}
