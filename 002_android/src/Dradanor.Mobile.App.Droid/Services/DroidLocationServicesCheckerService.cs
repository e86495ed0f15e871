using Dradanor.Mobile.App.Core.Services.Location;
using Microsoft.Maui.Devices.Sensors;

namespace Dradanor.Mobile.App.Droid.Services
{
    public class DroidLocationServicesCheckerService : LocationServicesCheckerService
    {
        public override bool AreLocationServicesEnabled(object context)
        {
            return AreLocationServicesEnabled();
        }

        public override bool AreLocationServicesEnabled()
        {
            return Geolocation.GetLastKnownLocationAsync().GetAwaiter().GetResult() != null;
        }
    }
}
