/*
 * Shows the claims of one claim group and keeps each claim's saved flag in step with the user's
 * saved list. Prepare deserializes the group and fills Claims, and GetSavedClaims fills
 * SavedClaims. The setters of both properties ask the claims service to merge the two, so the
 * flags are applied whichever value arrives second. Saving a claim re-reads the saved list, which
 * marks the collection again.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.Claims;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Collections.ObjectModel;

namespace Dradanor.Mobile.App.Core.ViewModels.Claims;
public class ClaimGroupViewModel : ProtectedViewModel, IMvxViewModel<ClaimGroup>
{
    #region Private Members

    private readonly IClaimsService _claimsService;
    private ObservableCollection<Claim> _claims;
    private ClaimGroup _currentGroup;
    private SavedClaimsModel _savedClaims;

    #endregion

    #region Constructor

    public ClaimGroupViewModel(IClaimsService claimsService, IAggregateService aggregateService,
        AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth) : base(aggregateService, appSession, navigationService, webAuth)
    {
        _claimsService = claimsService;
    }

    #endregion


    #region IMxvViewModel

    public void Prepare(ClaimGroup parameter)
    {
        // A null group or one with no claims leaves CurrentGroup and Claims untouched, so a view
        // model that was prepared before keeps its old group.
        if (parameter == null || parameter.NumClaims == 0)
        {
            return;
        }

        // The group's Claims are read below, so they are deserialized first.
        parameter.DeserializeClaims();

        CurrentGroup = parameter;
        Claims = new ObservableCollection<Claim>(parameter.Claims);
    }

    #endregion

    #region Public Methods

    public void GetSavedClaims()
    {
        SavedClaims = _claimsService.GetSavedClaims();
    }

    public void UpdateClaimsWithSavedClaims()
    {
        _claimsService.UpdateClaimsWithSavedClaims(Claims, SavedClaims);
    }

    public void SaveClaim(Claim claim)
    {
        _claimsService.SaveClaim(claim);
        // Re-reading assigns SavedClaims, whose setter marks Claims again with the new saved
        // state.
        GetSavedClaims();
    }

    
    public bool ShouldPromptUserForSavedClaims()
    {
        return _claimsService.PromptUserForSavedClaims();
    }

    
    public void SetSavedClaimPromptPreference(bool value)
    {
        _claimsService.SetPromptUserForSavedClaims(value);
    }

    
    public void ShowClaimDetail(Claim claim)
    {
        NavigationService.Navigate<ClaimsDetailViewModel, Claim>(claim);
    }

    
    public void CloseOniPad()
    {
        NavigationService.Close(this);
    }

    #endregion

    #region Observable Collection Properties

    public ObservableCollection<Claim> Claims
    {
        get => _claims;
        set
        {
            // Merging here means a collection set after the saved list already carries its flags;
            // if SavedClaims has not been set yet, the service call receives null.
            _claims = value;
            UpdateClaimsWithSavedClaims();
            RaisePropertyChanged(() => Claims);
        }
    }

    public ClaimGroup CurrentGroup
    {
        get => _currentGroup;
        set
        {
            _currentGroup = value;
            RaisePropertyChanged(() => CurrentGroup);
        }
    }

    public SavedClaimsModel SavedClaims
    {
        get => _savedClaims;
        set
        {
            _savedClaims = value;
            UpdateClaimsWithSavedClaims();
            RaisePropertyChanged(() => SavedClaims);
        }
    }

    #endregion
}
