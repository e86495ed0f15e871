/*
 * Base view model for form screens. It gives subclasses the app configuration, resolved from the
 * IoC container at construction, and keeps the injected navigation service in a protected field.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ViewModels.ViewModelObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using MvvmCross.Navigation;
using Mvx = MvvmCross.Mvx;


namespace Dradanor.Mobile.App.Core.ViewModels.Forms
{
    public class FormsViewModel : BaseViewModel
    {
        protected AppConfig AppConfig;
        protected readonly IMvxNavigationService NavigationService;
        
        public FormsViewModel(IAggregateService aggregateService, AppSession appSession,
            IMvxNavigationService navigationService, IWebAuth webAuth) : base(aggregateService, appSession,
            navigationService, webAuth)
        {
            AppConfig = Mvx.IoCProvider.Resolve<AppConfig>();
            NavigationService = navigationService;
        }
    }
}
