/*
 * Drives the claims dashboard through its own group and detail view models, which it builds from
 * the IoC container and calls directly instead of navigating to them. Grouped claims are loaded
 * through the group view model and then marked with the dashboard's saved list. Claim details load
 * into the detail view model, whose text source the dashboard hands out.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.Claims;
using Dradanor.Mobile.App.Core.ViewModels.SecureInquiry;
using MvvmCross;
using MvvmCross.Localization;
using MvvmCross.Navigation;
using System.Collections.ObjectModel;

namespace Dradanor.Mobile.App.Core.ViewModels.Claims;

public class ClaimsDashboardViewModel : ClaimsViewModel
{
    #region Private Members
    private readonly ClaimGroupViewModel _claimsGroupViewModel;
    private readonly ClaimsDetailViewModel _claimsDetailViewModel;
    private readonly IClaimsService _claimsService;
    
    private SecureInquiryFragmentViewModel _fragmentViewModel;
    #endregion

    #region Properties   
    public SecureInquiryFragmentViewModel FragmentViewModel
    {
        get => _fragmentViewModel;
        set
        {
            _fragmentViewModel = value;
            RaisePropertyChanged(() => FragmentViewModel);
        }
    }
    #endregion
    #region Constructor

    public ClaimsDashboardViewModel(IClaimsService claimsService, IAggregateService aggregateService,
        AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth) : base(claimsService, aggregateService, appSession, navigationService, webAuth)
    {
        _claimsService = claimsService;
        _claimsGroupViewModel = Mvx.IoCProvider.IoCConstruct<ClaimGroupViewModel>();
        _claimsDetailViewModel = Mvx.IoCProvider.IoCConstruct<ClaimsDetailViewModel>();
        FragmentViewModel = Mvx.IoCProvider.IoCConstruct<SecureInquiryFragmentViewModel>();
    }

    #endregion

    #region Public Methods

    public List<Claim> GetClaimsForGroup(ClaimGroup claimGroup)
    {
        // Returns null for a missing group or one with fewer than two claims, for example
        // NumClaims 1, so callers must handle null; the group view model itself accepts a single
        // claim.
        if (claimGroup == null || claimGroup.NumClaims < 2)
        {
            return null;
        }

        _claimsGroupViewModel.Prepare(claimGroup);

        ObservableCollection<Claim> claims = _claimsGroupViewModel.Claims;

        // The group view model marked these claims with its own saved list; this applies the
        // dashboard's SavedClaims instead, and ToList hands back a separate list.
        _claimsService.UpdateClaimsWithSavedClaims(claims, SavedClaims);
        
        return claims.ToList();
    }

    public async Task GetDetailsForClaim(Claim claim)
    {
        if (claim == null) 
            return;
        
        IsBusy = true;
        // Prepare only stores the claim. Update reports failure through a message rather than by
        // throwing, so IsBusy is cleared after it.
        _claimsDetailViewModel.Prepare(claim);
        await _claimsDetailViewModel.Update();
        IsBusy = false;
    }

    public IMvxLanguageBinder GetDetailTextSource()
    {
        return _claimsDetailViewModel.TextSource;
    }

    public void SaveClaim(Claim claim)
    {
        // Saving goes through the group view model, which refreshes its own saved list; the
        // dashboard's copy is then re-read separately.
        _claimsGroupViewModel.SaveClaim(claim);
        GetSavedClaims();
    }
    #endregion
}
