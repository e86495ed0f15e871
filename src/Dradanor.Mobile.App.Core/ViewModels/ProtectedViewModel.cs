/*
 * A base view model for signed-in screens that exposes the session's member summary and coverage
 * state, plus four commands. Two commands open the plan-finding address: one in an in-app web view
 * and one in the system browser. One command dials customer service and one shows the terms page
 * in the web view. Each command is created on first access of its property and reused afterwards,
 * and configuration and presenter objects are resolved from the IoC container when a command runs,
 * not injected.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.Member;
using Dradanor.Mobile.App.Core.Utils;
using Dradanor.Mobile.App.Core.ViewModels.Helpers;
using Dradanor.Mobile.App.Core.ViewModels.ViewModelObjects;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommandExtensions = Dradanor.Mobile.App.Core.ApplicationObjects.CommandExtensions;
using Microsoft.Maui.Devices;
using Microsoft.Maui.ApplicationModel;
using MvvmCross.Exceptions;

namespace Dradanor.Mobile.App.Core.ViewModels
{
    public class ProtectedViewModel : BaseViewModel
    {
        public ProtectedViewModel(IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth) 
            : base(aggregateService, appSession, navigationService, webAuth)
        {
            // The summary is copied from the session once, at construction; later session changes
            // reach this property only if it is set again.
            MemberSummary = AppSession.MemberSummary;
        }

        MemberSummaryModel _memberSummary;

        public MemberSummaryModel MemberSummary
        {
            get { return _memberSummary; }
            set
            {
                _memberSummary = value;
                RaisePropertyChanged(() => MemberSummary);
            }
        }

        /// <summary>
        /// False when the session has no active member, so callers need no null check.
        /// </summary>
        public bool HasActiveCoverage => AppSession.ActiveMember != null && AppSession.ActiveMember.HasActiveCoverage;

        MvxCommand _findAPlanCommand;

        public ICommand FindAPlanCommand
        {
            get
            {
                // Creates the command once; every later read returns the same instance, so
                // bindings keep a stable reference.
                _findAPlanCommand = _findAPlanCommand ?? new MvxCommand(DoFindAPlan);

                return _findAPlanCommand;
            }
        }

        void DoFindAPlan()
        {
            var appConfig = Mvx.IoCProvider.Resolve<AppConfig>();

            NavigationService.Navigate<SimpleWebViewModel, SimpleWebViewModelObject>(new SimpleWebViewModelObject()
            {
                Url = appConfig.FindAPlanUrl,
                Title = appConfig.FindAPlanTitle,
                Shareable = false,
                ActionItems = true
            });
        }

        MvxAsyncCommand _getQuoteCommand;

        public ICommand GetQuoteCommand
        {
            get
            {
                _getQuoteCommand = _getQuoteCommand ?? new MvxAsyncCommand(DoGetQuoteCommand);

                return _getQuoteCommand;
            }
        }

        async Task DoGetQuoteCommand()
        {
            var appConfig = Mvx.IoCProvider.Resolve<AppConfig>();

            // On iOS the address opens in the external browser; every other platform uses the
            // system-preferred mode.
            var launchMode = DeviceInfo.Platform == DevicePlatform.iOS ? Microsoft.Maui.ApplicationModel.BrowserLaunchMode.External : BrowserLaunchMode.SystemPreferred;

            await Browser.OpenAsync(appConfig.FindAPlanUrl, launchMode);
        }

        MvxCommand _customerServiceCommand;

        public ICommand CustomerServiceCommand
        {
            get
            {
                _customerServiceCommand = _customerServiceCommand ?? new MvxCommand(DoCustomerServiceCommand);

                return _customerServiceCommand;
            }
        }

        void DoCustomerServiceCommand()
        {
            var presenter = Mvx.IoCProvider.Resolve<GeneralPresenter>();
            var phoneString = presenter.CustomerServicePhone;
            // Strips parentheses, dashes and spaces, so "(800) 555-0100" becomes "8005550100"
            // before it is handed to the dialer.
            phoneString = phoneString.Replace("(", "").Replace(")", "").Replace("-","").Replace(" ","");
            Utils.PhoneNumber.Call("Example Health Plan", phoneString);
        }

        MvxCommand _termsAndConditionsCommand;

        public ICommand TermsAndConditionsCommand
        {
            get
            {
                _termsAndConditionsCommand = _termsAndConditionsCommand ?? new MvxCommand(DoTermsAndConditionsCommand);

                return _termsAndConditionsCommand;
            }
        }

        void DoTermsAndConditionsCommand()
        {
            // Unlike the plan-finding page, this page is marked shareable.
            NavigationService.Navigate<SimpleWebViewModel, SimpleWebViewModelObject>(new SimpleWebViewModelObject()
            {
                Url = "https://www.examplehealthplan.example/footer/terms-and-conditions",
                Title = "Terms and Conditions",
                Shareable = true,
                ActionItems = true
            });
        }
    }
}
