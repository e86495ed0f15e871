/*
 * Fetches one feature flag from the business service by appending the flag type's name to a fixed
 * path. A failed request yields a disabled flag plus a log entry instead of an exception.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Settings;
using Dradanor.Mobile.App.Core.Models.Settings;
using MvvmCross;
using System;
using System.Collections.Generic;

namespace Dradanor.Mobile.App.Core.Services.Settings;

public class FeatureFlagsService : IFeatureFlagsService
{
    private readonly IHttpClientService _httpClient;

    private const string FeatureFlagBase = "membermobile/v2/featureflags/flags/";

    public FeatureFlagsService(IHttpClientService httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<FeatureFlag> GetFeatureFlag(FeatureFlagType flagType)
    {
        // Returned unchanged when the request throws, so any fetch failure reads as disabled.
        FeatureFlag featureFlag = new FeatureFlag() { FlagIsEnabled = false };

        var settings = Mvx.IoCProvider.Resolve<AppConfig>();

        // The enum interpolates as its member name, so BypassCertificatePinning requests
        // .../featureflags/flags/BypassCertificatePinning.
        var url = $"{AppConfig.BusinessServiceUriBase}{FeatureFlagBase}{flagType}";

        try
        {
            featureFlag = await _httpClient.GetAsync<FeatureFlag>(url);
        }
        catch (Exception ex)
        {
            var dict = new Dictionary<string, string>();
            dict.Add(LogApplicationObject.CLASS, nameof(FeatureFlagsService));
            dict.Add(LogApplicationObject.METHOD, nameof(GetFeatureFlag));
            dict.Add("FlagType", flagType.ToString());
            dict.Add("URL", url);

            // A failure for BypassCertificatePinning is logged at Important level; every other
            // flag type logs at Error.
            Logger.Log(flagType == FeatureFlagType.BypassCertificatePinning ? LogType.Important : LogType.Error, ex, dict);
        }
       
        return featureFlag;
    }
}
