/*
 * Loads, saves and resets app settings. The AppSettings model is kept in local storage and
 * mirrored onto the AppConfig singleton resolved from the MvvmCross container. Reading falls back
 * to a new AppSettings when nothing is stored. The reset methods clear cached data held by several
 * services. ResetAllData also wipes saved user items and writes default settings, which in turn
 * restarts the session timeout.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.Settings;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.Services.Settings;

public class AppSettingsService : IAppSettingsService
{
    private readonly ILocalDataService _localDataService;
    private readonly IProviderSearchService _providerService;
    private readonly IClaimsService _claimsService;
    private readonly IRecentSearchService _recentSearchService;
    private readonly Interfaces.Services.IIdCardService _idCardService;



    public AppSettingsService(ILocalDataService localDataService, 
                              IProviderSearchService providerService, 
                              IClaimsService claimsService, 
                              IRecentSearchService recentSearchService, 
                              Interfaces.Services.IIdCardService idCardService)
    {
        _localDataService = localDataService;
        _providerService = providerService;
        _claimsService = claimsService;
        _recentSearchService = recentSearchService;
        _idCardService = idCardService;
    }
    /// <summary>
    /// Does the same load and fallback as InititalizeAppSettings, then passes the resulting model
    /// to successAction synchronously before returning.
    /// </summary>
    public void GetAppSettings(Action<AppSettings> successAction, Action<Exception> errorAction)
    {
        var settings = Mvx.IoCProvider.Resolve<AppConfig>();

        var appSettings = _localDataService.GetData<AppSettings>(AppSettings.FileName, true);
        if (appSettings == null)
            appSettings = new AppSettings();

        settings.SettingsModel = appSettings;
        successAction.Invoke(appSettings);

    }

    public void InititalizeAppSettings()
    {
        var settings = Mvx.IoCProvider.Resolve<AppConfig>();

        var settingsModel = _localDataService.GetData<AppSettings>(AppSettings.FileName, true);
        if (settingsModel == null)
        { 
            settings.SettingsModel = new AppSettings();
        }
        else
        {
            settings.SettingsModel = settingsModel;
        }
    }

    /// <summary>
    /// Persists first, then points AppConfig at the new model, then restarts the session-timeout
    /// service once the new settings are in place.
    /// </summary>
    public void SetAppSettings(AppSettings appSettingsModel)
    {
        _localDataService.WriteData(AppSettings.FileName, appSettingsModel);
        var settings = Mvx.IoCProvider.Resolve<AppConfig>();

        settings.SettingsModel = appSettingsModel;

        var timeoutService = Mvx.IoCProvider.Resolve<ISessionTimeoutService>();
        timeoutService.Restart();
    }

    /// <summary>
    /// Clears cached provider networks, specialties and current plan, help, contact-us and
    /// promotion data, and both saved-item prompt flags. It then writes false to TermsAndConditions
    /// and an empty CurrentVersion. Saved doctors, claims, ID cards and recent searches are left
    /// untouched.
    /// </summary>
    public void ResetAppSettings(bool showMessage = true)
    {
        _providerService.ClearNetwork();
        _providerService.ClearSpecialties();
        _providerService.ClearCurrentNetwork();
        _providerService.ClearPromptUserForSavedDoctors();
        _claimsService.ClearPromptUserForSavedClaims();

        Mvx.IoCProvider.Resolve<IHelpService>().ClearData();
        Mvx.IoCProvider.Resolve<IContactUsService>().ClearData();
        Mvx.IoCProvider.Resolve<Interfaces.Services.IPromotionService>().ClearPromotionsData();

        var localDataService = Mvx.IoCProvider.Resolve<ILocalDataService>();
        localDataService.WriteBoolData("TermsAndConditions", false);
        localDataService.WriteStringData("CurrentVersion",String.Empty);

        if (showMessage)
        {
            ("The app settings have been refreshed").LogAlert();
        }
    }

    public void ResetAllData()
    {
        // Passing false suppresses the settings alert, so only the single all-data alert below is
        // shown.
        ResetAppSettings(false);
        _providerService.ClearSavedDoctors();
        _claimsService.ClearAllSavedClaims();
        _idCardService.ClearAllIdCards();
        _recentSearchService.ClearAllSearches();

        var settings = new AppSettings();
        // Routing through SetAppSettings persists the defaults, updates AppConfig and restarts the
        // session timeout in one step.
        SetAppSettings(settings);

        "All Data has been reset.".LogAlert();
    }

    public void ClearSavedDoctors()
    {
        _providerService.ClearSavedDoctors();
        "Your saved doctors have been removed.".LogAlert();
    }

    public void ClearSavedClaims()
    {
        _claimsService.ClearAllSavedClaims();
        "Your saved claims have been removed.".LogAlert();
    }
}
