/*
 * Builds a Google Geocoding request URL for a free-text address and fetches the JSON reply through
 * the shared HTTP client as a GeoCodeResultModel.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Models.Location;

namespace Dradanor.Mobile.App.Core.Services.Location;

public class GeoCodeService : BaseService, IGeoCodeService
{

    public GeoCodeService(IHttpClientService httpClientService)
        : base(httpClientService)
    {

    }

    public async Task<GeoCodeResultModel> GetAddress(string address)
    {
        var uri = AppConfig.GoogleGeocodeUriBase + "maps/api/geocode/json?address=" + EncodeString(address) + "&key=YOUR_GOOGLE_MAPS_API_KEY&sensor=false";
        return await _httpClientService.GetAsync<GeoCodeResultModel>(uri, true);
    }

    private static string EncodeString(string value)
    {
        // EscapeDataString percent-encodes every reserved character, then %20 becomes +, so "12
        // Main St" becomes "12+Main+St" while a literal + in the input stays %2B.
        return Uri.EscapeDataString(value).Replace("%20", "+");
    }

}
