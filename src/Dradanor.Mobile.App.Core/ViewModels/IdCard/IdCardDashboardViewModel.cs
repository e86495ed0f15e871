/*
 * A subclass of IdCardViewModel that adds no members of its own. Its constructor forwards every
 * injected service, the session, navigation and web-auth dependency unchanged to the base, so it
 * has all of the base's contract, member, card image and wallet behavior.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;


namespace Dradanor.Mobile.App.Core.ViewModels.IdCard
{
    public class IdCardDashboardViewModel : IdCardViewModel
    {
        public IdCardDashboardViewModel(IAuthenticationService authenticationService, IIdCardService service,
            IMvxMessenger messenger, IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth)
            : base(authenticationService, service, messenger, aggregateService, appSession, navigationService, webAuth)
        {
        }
    }
}
