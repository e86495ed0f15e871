/*
 * An urgent care dashboard view model that adds an app service to the inherited urgent care search
 * behaviour; the service is kept in a public read-only field and nothing here uses it.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using MvvmCross.Navigation;

namespace Dradanor.Mobile.App.Core.ViewModels.UrgentCare
{
    public class UrgentCareDashboardViewModel : UrgentCareViewModel
    {
        public readonly IAppService AppService;

        public UrgentCareDashboardViewModel(IProviderSearchService searchService, IAppService appService, IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService,IWebAuth webAuth) 
            :base(searchService, aggregateService, appSession, navigationService, webAuth)
        {
            AppService = appService;
        }
    }
}
