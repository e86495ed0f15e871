/*
 * Supplies device location: platform subclasses report whether location services are on, while the
 * shared code offers a fixed fallback coordinate and city or queries MAUI Geolocation.
 * GetCurrentLocation uses the cached last-known fix first and asks for a fresh medium-accuracy fix
 * only when none is cached. Failures are logged and swallowed, so callers get either a location or
 * null.
 */
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Models.Providers;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using Polly;
using Dradanor.Mobile.App.Core.UserExceptions;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;


namespace Dradanor.Mobile.App.Core.Services.Location;

public abstract class LocationServicesCheckerService : ILocationServicesCheckerService
{
    /// <summary>
    /// Replaced with a new source on each fresh-fix request; GetCurrentLocation itself never
    /// cancels it.
    /// </summary>
    CancellationTokenSource cts;


    private const double dradanorLAT = 30.395399;
    private const double dradanorLONG = -91.080467;

    private Microsoft.Maui.Devices.Sensors.Location _defaultLocation;

    public abstract bool AreLocationServicesEnabled(object context);
    public abstract bool AreLocationServicesEnabled();

    // Gets the city Baton Rouge LA.
    public string GetDefaultCity() => "Baton Rouge LA";

    /// <summary>
    /// Built on the first call from the two coordinate constants and reused after that.
    /// </summary>
    public Microsoft.Maui.Devices.Sensors.Location GetDefaultLocation() => _defaultLocation ??=
        new(dradanorLAT, dradanorLONG);


    public async Task<Microsoft.Maui.Devices.Sensors.Location> GetCurrentLocation()
    {
        Microsoft.Maui.Devices.Sensors.Location location = null;
        // Off the main thread no lookup is attempted and null is returned at once.
        if (MainThread.IsMainThread)
        {

            Exception exn = null;
            try
            {
                location = await Geolocation.GetLastKnownLocationAsync();
                if (location == null)
                {
                    // Medium accuracy with a ten-second timeout bounds how long the main thread
                    // waits for a fresh fix.
                    var request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(10));
                    cts = new CancellationTokenSource();
                    location = await Geolocation.GetLocationAsync(request, cts.Token);
                }
            }
            catch (PermissionException pEx)
            {
                exn = pEx;
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                exn = fnsEx;
            }
            catch (FeatureNotEnabledException fneEx)
            {
                exn = fneEx;
            }
            catch (Exception ex)
            {
                exn = ex;
            }
            finally
            {
                // Whichever catch ran, location is still null here, because both Geolocation calls
                // that can throw run before it is set, so both coordinate entries log "location is
                // null".
                if (exn != null)
                {
                    var dict = new Dictionary<string, string>()
                    {
                        {LogApplicationObject.CLASS, "LocationServicesCheckerService"},{LogApplicationObject.METHOD, "GetCurrentLocation"},
                        {"location.Latitude", location != null ? $"{location.Latitude}" : "location is null"},
                        {"location.Longitude", location != null ? $"{location.Longitude}" : "location is null"}
                    };

                    Logger.Log(LogType.Error, exn, dict);
                }
            }
        }
        return location;
    }
}
