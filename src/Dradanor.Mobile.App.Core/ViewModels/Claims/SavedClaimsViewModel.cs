/*
 * Keeps a claims service supplied through dependency injection alongside the base view model's
 * services; it declares no properties or commands of its own.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Dradanor.Mobile.App.Core.ViewModels.Claims;
public class SavedClaimsViewModel : BaseViewModel
{
    private readonly IClaimsService _claimsService;
    public SavedClaimsViewModel(IClaimsService claimsService, IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth)
        : base(aggregateService, appSession, navigationService,webAuth)
    {
        _claimsService = claimsService;
    }
}
