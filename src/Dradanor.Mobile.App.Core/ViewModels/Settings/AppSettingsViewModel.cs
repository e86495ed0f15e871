/*
 * Drives the settings screen: loads AppSettings through the settings service and shows the idle
 * timeout as four mutually exclusive flags. Choosing a flag stores the timeout and saves the
 * settings right away. Assigning AppSettings goes through the same UpdateIntervals path, so
 * loading also writes the settings back. Other commands clear saved doctors, reset settings or all
 * data, show the terms as an alert message, and open the privacy policy in the browser.
 */
using Microsoft.Maui.ApplicationModel;

using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Interfaces.ViewModel;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Settings;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.ViewModels.Settings;

public class AppSettingsViewModel : BaseViewModel, ICallbackViewModel
{
    private readonly ILocalDataService _localDataService;
    /// <summary>
    /// Set by DoClose(Action) and run only when CallbackAction is called; when null, CallbackAction
    /// does nothing.
    /// </summary>
    private Action _callbackAction;
    private readonly IAppSettingsService _appSettingsService;
    private MvxCommand _clearSavedDoctorsComamand;
    private MvxCommand _resetAppSettingsCommand;
    private MvxCommand _resetAllDataCommand;
    private MvxCommand _checkForUpdateCommand;
    private MvxCommand _termsCommand;
    private MvxAsyncCommand _privacyPolicyCommand;
    private AppSettings _appSettings;
    private bool _intervalZero;
    private bool _intervalFive;
    private bool _intervalTen;
    private bool _intervalTwenty;
    private string _appVersion;

    public AppSettingsViewModel(IAppSettingsService appSettingsService, IAggregateService aggregateService, ILocalDataService localDataService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth)
        : base(aggregateService, appSession, navigationService, webAuth)
    {
        _localDataService = localDataService;
        _appSettingsService = appSettingsService.ThrowIfNull(nameof(appSettingsService));
    }
    
    public void DoClose()
    {
        NavigationService.Close(this);
    }

    public void DoClose(Action action)
    {
        DoClose();
        // The action is stored, not run, after the close request; a later DoClose(Action) replaces
        // it.
        _callbackAction = action;
    }

    public void CallbackAction()
    {
        _callbackAction?.Invoke();
    }

    public void Get()
    {
        IsBusy = true;
        
        // IsBusy stays true until a callback runs. A null result becomes default settings, and the
        // AppSettings setter then syncs the flags and saves.
        _appSettingsService.GetAppSettings(result =>
        {
            AppSettings = result ?? new AppSettings();
            IsBusy = false;
        }, 
         error =>
         {
             IsBusy = false;
             // Assigns the field directly, so no change notice is raised and the interval flags
             // keep their previous values.
             _appSettings = new AppSettings();
             ExtensionMethods.LogError(error);
         }
        );
    }

    public void Set()
    {
        _appSettingsService.SetAppSettings(AppSettings);
    }

    private void UpdateIntervals(IdleTimeOut timeOut)
    {
        // Clears all four flags before setting one; a timeout outside the four cases leaves all of
        // them false but is still stored.
        _intervalZero = _intervalFive = _intervalTen = _intervalTwenty = false;

        switch (timeOut)
        {
            case IdleTimeOut.Instant:
                _intervalZero = true;
                break;
            case IdleTimeOut.Five:
                _intervalFive = true;
                break;
            case IdleTimeOut.Ten:
                _intervalTen = true;
                break;
            case IdleTimeOut.Twenty:
                _intervalTwenty = true;
                break;
        }

        // Saves the timeout before notifying, and does nothing if AppSettings has not been loaded
        // yet.
        UpdateAppSettingsTimeout(timeOut);

        RaisePropertyChanged(() => IntervalZero);
        RaisePropertyChanged(() => IntervalFive);
        RaisePropertyChanged(() => IntervalTen);
        RaisePropertyChanged(() => IntervalTwenty);
    }

    private void UpdateAppSettingsTimeout(IdleTimeOut timeOut)
    {
        if (AppSettings == null)
        {
            return;
        }

        AppSettings.IdleTimeOut = timeOut;
        Set();
    }

    public ICommand ClearSavedDoctorsCommand
    {
        get { return _clearSavedDoctorsComamand ??= new MvxCommand(DoClearSavedDoctors); }
    }

    private void DoClearSavedDoctors()
    {
        _appSettingsService.ClearSavedDoctors();
    }

    public ICommand ResetAppSettingsCommand
    {
        get { return _resetAppSettingsCommand ??= new MvxCommand(DoResetAppSettings); }
    }

    private void DoResetAppSettings()
    {
        _appSettingsService.ResetAppSettings(true);
    }

    public ICommand ResetAllDataCommand
    {
        get { return _resetAllDataCommand ??= new MvxCommand(DoResetAllData); }
    }

    private void DoResetAllData()
    {
        _appSettingsService.ResetAllData();
        // After the reset, selecting Ten runs UpdateIntervals, which writes that timeout into the
        // current AppSettings and saves it.
        IntervalTen = true;
        Messenger.Publish(new ResetDataMessage(this));
    }

    public ICommand CheckForUpdateCommand
    {
        get { return _checkForUpdateCommand ??= new MvxCommand(DoCheckForUpdate); }
    }

    private void DoCheckForUpdate()
    {
    }

    public ICommand TermsCommand
    {
        get { return _termsCommand ??= new MvxCommand(DoTerms); }
    }

    private void DoTerms()
    {
        // Resolves the messenger from the container and publishes the terms title and body as an
        // alert.
        Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new AlertMessage(this, GeneralPresenter.TermsTitle, GeneralPresenter.TermsBody));
    }
    
    public ICommand PrivacyPolicyCommand
    {
        get
        {
            return _privacyPolicyCommand ??= new MvxAsyncCommand(async () =>
            {
                await ShowPrivacyPolicyModalAsync();
            });
        }
    }
    
    public async Task ShowPrivacyPolicyModalAsync()
    {
        // Opens the configured privacy policy URL through MAUI's Browser.
        await Browser.OpenAsync(AppConfig.PrivacyPolicyUrl);
    }

    public AppSettings AppSettings
    {
        get { return _appSettings; }
        set
        {
            _appSettings = value;
            RaisePropertyChanged(() => AppSettings);

            // UpdateIntervals writes the timeout back and calls Set, so every non-null assignment,
            // including the one in Get, also saves the settings.
            if (value != null)
            {
                UpdateIntervals(_appSettings.IdleTimeOut);
            }
        }
    }

    public bool IntervalZero
    {
        get { return _intervalZero; }
        set
        {
            _intervalZero = value;
            // Only true has an effect beyond the field. Turning a flag off happens when another
            // flag is chosen and UpdateIntervals clears the rest.
            if (value)
            {
                UpdateIntervals(IdleTimeOut.Instant);
            }
        }
    }

    public bool IntervalFive
    {
        get { return _intervalFive; }
        set
        {
            _intervalFive = value;
            if (value)
            {
                UpdateIntervals(IdleTimeOut.Five);
            }
        }
    }

    public bool IntervalTen
    {
        get { return _intervalTen; }
        set
        {
            _intervalTen = value;
            if (value)
            {
                UpdateIntervals(IdleTimeOut.Ten);
            }
        }
    }

    public bool IntervalTwenty
    {
        get { return _intervalTwenty; }
        set
        {
            _intervalTwenty = value;
            if (value)
            {
                UpdateIntervals(IdleTimeOut.Twenty);
            }
        }
    }

    public string AppVersion
    {
        get { return _appVersion; }
        set
        {
            // The prefix is added on every set: "1.2" is stored as "Version 1.2", and assigning
            // that value back gives "Version Version 1.2".
            _appVersion = $"Version {value}";
            RaisePropertyChanged(() => AppVersion);
        }
    }
}
