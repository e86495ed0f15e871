/*
 * Defines a dashboard variant of the contact-us screen that adds no members. Every constructor
 * dependency is passed straight to ContactUsViewModel, so all behaviour comes from that base
 * class.
 */
namespace Dradanor.Mobile.App.Core.ViewModels.ContactUs
{
    using Dradanor.Mobile.App.Core.ApplicationObjects;
    using Dradanor.Mobile.App.Core.Interfaces;
    using Dradanor.Mobile.App.Core.Interfaces.Utils;
    using MvvmCross.Navigation;

    public class ContactUsDashboardViewModel : ContactUsViewModel
    {
        public ContactUsDashboardViewModel(IContactUsService contactUsService, IAppService appService, IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth)
            : base(contactUsService, appService, aggregateService, appSession, navigationService, webAuth)
        {
        }
    }
}
