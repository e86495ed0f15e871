/*
 * Checks whether location services are enabled, with or without a context object. It returns the
 * current location asynchronously, or a default location and a default city.
 */
using Microsoft.Maui.Devices.Sensors;

namespace Dradanor.Mobile.App.Core.Interfaces.Services
{
    public interface ILocationServicesCheckerService
    {
        bool AreLocationServicesEnabled(object context);
        bool AreLocationServicesEnabled();
        Task<Location> GetCurrentLocation();
        Location GetDefaultLocation();
        string GetDefaultCity();
    }
}
