/*
 * Backs the options menu. Each navigation command opens a view model, opens an AppConfig URL in
 * the browser, or toggles the login state. Commands are created on first access and cached in
 * their fields. Closing the menu can store a callback that CallbackAction runs later; the login
 * command uses this to publish a NavigateHomeMessage.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Interfaces.ViewModel;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.ServiceAvailability;
using Dradanor.Mobile.App.Core.ViewModels.ContactUs;
using Dradanor.Mobile.App.Core.ViewModels.Help;
using Dradanor.Mobile.App.Core.ViewModels.Settings;
using Microsoft.Maui.ApplicationModel;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using ServiceAvailability = Dradanor.Mobile.App.Core.Models.ServiceAvailability;

namespace Dradanor.Mobile.App.Core.ViewModels.Menu
{
    public class OptionsMenuViewModel : BaseViewModel, ICallbackViewModel
    {
        #region Fields
        /// <summary>
        /// Set by DoClose(Action) and never cleared, so each CallbackAction call runs the last
        /// stored action again.
        /// </summary>
        private Action _callbackAction;
        private readonly AppConfig _appConfig;
        private MvxAsyncCommand _settingsCommand, _contactUsCommand, _helpCommand, _faqCommand, _logInCommand,
            _otherLanguagesCommand, _nonDiscriminationCommand, _dradanorSiteCommand;
        #endregion

        public OptionsMenuViewModel(IAggregateService aggregateService, AppSession session, AppConfig appConfig, IMvxNavigationService navigationService, IWebAuth webAuth)
            : base(aggregateService, session, navigationService, webAuth)
        {
            _appConfig = appConfig;
        }

        public bool IsLoggedIn => AppSession.LoggedIn;

        /// <summary>
        /// This is async void, so callers cannot await the close. DoClose(Action) stores its
        /// callback as soon as this method returns at its first pending await.
        /// </summary>
        public async void DoClose()

        {
            await NavigationService.Close(this);
        }

        public void DoClose(Action action)
        {
            DoClose();
            _callbackAction = action;
        }

        #region Navigation Commands

        /// <summary>
        /// The ?? pattern creates the command once, and later reads return the same instance; the
        /// other commands follow the same pattern.
        /// </summary>
        public ICommand SettingsCommand => _settingsCommand ??
            (_settingsCommand = new MvxAsyncCommand(DoSettingsCommand));

        private async Task DoSettingsCommand()
        {
            await NavigationService.Navigate<AppSettingsViewModel>();
        }

        public ICommand ContactUsCommand => _contactUsCommand ??
            (_contactUsCommand = new MvxAsyncCommand(DoContactusCommand));

        private async Task DoContactusCommand()
        {
            await ShowViewModelIfServiceAvailable<ContactUsViewModel>(ServiceAvailability.ServiceType.ContactUs);
        }

        public ICommand HelpCommand => _helpCommand ??
            (_helpCommand = new MvxAsyncCommand(DoHelpCommand));

        private async Task DoHelpCommand()
        {
            // The help URL comes from an async AppConfig call, unlike the other links, which are
            // plain properties.
            await Browser.OpenAsync(await _appConfig.AppHelpUrl());
        }

        public ICommand FaqCommand => _faqCommand ??
            (_faqCommand = new MvxAsyncCommand(DoFaqCommand));

        private async Task DoFaqCommand()
        {
            await NavigationService.Navigate<FaqViewModel>();
        }

        public ICommand LogInCommand => _logInCommand ??
            (_logInCommand = new MvxAsyncCommand(DoLogInCommand));

        private async Task DoLogInCommand()
        {
            // Logging out always counts as success. Logging in runs CheckAuth only when the LogIn
            // service is available, and succeeds if the session is then logged in or holds an
            // AuthResponse. When the service is unavailable, success depends only on the existing
            // session state.
            var success = true;
            if (IsLoggedIn)
            {
                AppSession.Logout();
            }
            else
            {
                if(IsServiceAvailable(ServiceAvailability.ServiceType.LogIn))
                    await CheckAuth();
                success = AppSession.LoggedIn || AppSession.AuthResponse != null;
            }

            if (success)
            {
                // On success the menu closes, and the stored callback publishes a
                // NavigateHomeMessage when CallbackAction is invoked. On failure the menu stays
                // open.
                DoClose(() => Messenger.Publish(new NavigateHomeMessage(this, true)));
            }
        }


        public ICommand OtherLanguagesCommand => _otherLanguagesCommand ??
            (_otherLanguagesCommand = new MvxAsyncCommand(DoOtherLanguagesCommand));

        private async Task DoOtherLanguagesCommand()
        {
            await Browser.OpenAsync(_appConfig.OtherLanguagesUrl);
        }

        public ICommand NonDiscriminationCommand => _nonDiscriminationCommand ??
            (_nonDiscriminationCommand = new MvxAsyncCommand(DoNonDiscriminationCommand));

        private async Task DoNonDiscriminationCommand()
        {
            await Browser.OpenAsync(_appConfig.NonDiscriminationUrl);
        }

        public ICommand DradanorSiteCommand => _dradanorSiteCommand ??
            (_dradanorSiteCommand = new MvxAsyncCommand(DoDradanorSiteCommand));

        private async Task DoDradanorSiteCommand()
        {
            await Browser.OpenAsync(_appConfig.PublicSiteUrl);
        }

        #endregion

        public void CallbackAction()
        {
            // Does nothing if DoClose(Action) has not been called yet.
            if (_callbackAction != null)
            {
                _callbackAction();
            }
        }

    }
}
