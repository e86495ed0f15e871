/*
 * Holds the display options for a simple web page screen, copied from a navigation parameter. It
 * also handles phone links, closing, and a deferred after-close action. DoClose closes the screen
 * and, when settings should show, stores a callback. CallbackAction runs that callback and then
 * always publishes a successful DataLoadedMessage. This class derives straight from MvxViewModel
 * rather than BaseViewModel, so it resolves the messenger from the container itself.
 */
using System;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces.ViewModel;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Utils;
using Dradanor.Mobile.App.Core.ViewModels.Settings;
using Dradanor.Mobile.App.Core.ViewModels.ViewModelObjects;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Mvx = MvvmCross.Mvx;

namespace Dradanor.Mobile.App.Core.ViewModels.Helpers
{
    /// <summary>
    ///     View model used for viewing a simple webpage. Not to be confused with digital ID card viewing, which requires auth.
    /// </summary>
    public class SimpleWebViewModel : MvxViewModel<SimpleWebViewModelObject>, ICallbackViewModel
    {
        /// <summary>
        /// Public and settable by other code. DoClose assigns it, and CallbackAction invokes it.
        /// </summary>
        public Action Callback;

        private readonly IMvxNavigationService _navigationService;
        private bool _clearCacheOnLogout;

        private bool _actionItems;

        // UI Stuff
        private bool _shareable;
        private string _title;
        private string _url;
        private string _userAgent;
        private bool _shouldShowSettings;

        public SimpleWebViewModel(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public override void Prepare(SimpleWebViewModelObject parameter)
        {
            // Copies all seven options in one pass. The parameter must be non-null.
            Url = parameter.Url;
            Title = parameter.Title;
            Shareable = parameter.Shareable;
            ActionItems = parameter.ActionItems;
            ShouldShowSettings = parameter.ShouldShowSettings;
            UserAgent = parameter.UserAgent;
            ClearCacheOnLogout = parameter.ClearCacheOnLogout;
        }

        public void HandlePhoneRequest(string phone)
        {
            // Passes an empty string as the first argument and the tapped number as the second.
            PhoneNumber.Call(string.Empty, phone);
            return;
        }

        public bool ClearCacheOnLogout
        {
            get => _clearCacheOnLogout;
            set
            {
                _clearCacheOnLogout = value;
                RaisePropertyChanged(() => ClearCacheOnLogout);
            }
        }

        public bool ActionItems
        {
            get => _actionItems;
            set
            {
                _actionItems = value;
                RaisePropertyChanged(() => ActionItems);
            }
        }

        public bool Shareable
        {
            get => _shareable;
            set
            {
                _shareable = value;
                RaisePropertyChanged(() => Shareable);
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public string Url
        {
            get => _url;
            set
            {
                _url = value;
                RaisePropertyChanged(() => Url);
            }
        }

        public string UserAgent
        {
            get => _userAgent;
            set
            {
                _userAgent = value;
                RaisePropertyChanged(() => UserAgent);
            }
        }

        public bool ShouldShowSettings
        {
            get => _shouldShowSettings;
            set
            {
                _shouldShowSettings = value;
                RaisePropertyChanged(() => ShouldShowSettings);
            }
        }

        public void DoClose()
        {
            // Closing comes first, and the settings navigation is only stored. It runs later, when
            // CallbackAction is called. When ShouldShowSettings is false, any Callback set earlier
            // is left as it was.
            _navigationService.Close(this);
            if (ShouldShowSettings)
            {
                Callback = () =>
                {
                    _navigationService.Navigate<AppSettingsViewModel>();
                };
            }
        }

        public void CallbackAction()
        {
            // Callback may be null. The success message is published either way.
            Callback?.Invoke();
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new DataLoadedMessage(this, true));
        }
    }
}
