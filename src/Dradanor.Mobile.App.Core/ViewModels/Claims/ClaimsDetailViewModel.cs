/*
 * Loads the details of one claim and tracks whether the user has saved it. Prepare only stores the
 * claim. Update then refreshes the saved state, requests the details and publishes a
 * DataLoadedMessage that tells listeners whether loading succeeded. The secure inquiry command
 * opens an inquiry about this claim.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Claims;
using Dradanor.Mobile.App.Core.Models.SecureInquiry;
using Dradanor.Mobile.App.Core.ViewModels.SecureInquiry;
using MvvmCross.Navigation;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Windows.Input;

namespace Dradanor.Mobile.App.Core.ViewModels.Claims;

public class ClaimsDetailViewModel : ProtectedViewModel, IMvxViewModel<Claim>
{
    #region Private Variables

    private readonly IClaimsService _claimsService;
    private ClaimDetailResponse _claimDetails;
    private Claim _claim;
    private SavedClaimsModel _savedClaims;
    private bool _isSaved;
    private MvxCommand _secureInquiryCommand;
    #endregion

    #region Constructor

    public ClaimsDetailViewModel(IClaimsService claimsService, IAggregateService aggregateService,
        AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth) : base(aggregateService, appSession, navigationService, webAuth)
    {
        _claimsService = claimsService;
    }

    #endregion

    #region IMxvViewModel

    public void Prepare(Claim parameter)
    {
        Claim = parameter;
    }

    #endregion
    #region Properties
    public override string Title => "Claim Details";

    public ClaimDetailResponse ClaimDetails
    {
        get => _claimDetails;
        set
        {
            _claimDetails = value;
            RaisePropertyChanged(() => ClaimDetails);
        }
    }

    public Claim Claim
    {
        get => _claim;
        set
        {
            _claim = value;
            RaisePropertyChanged(() => Claim);
        }
    }

    public SavedClaimsModel SavedClaims
    {
        get => _savedClaims;
        set
        {
            _savedClaims = value;
            RaisePropertyChanged(() => SavedClaims);
        }
    }

    public bool IsSaved
    {
        get => _isSaved;
        set
        {
            _isSaved = value;
            RaisePropertyChanged(() => IsSaved);
        }
    }

    public ICommand SecureInquiryCommand
    {
        get
        {
            _secureInquiryCommand = _secureInquiryCommand ?? new MvxCommand(OpenSecureInquiry);
            return _secureInquiryCommand;
        }
    }
    #endregion

    #region Public Methods

    public async Task Update()
    {
        if (Claim == null)
        {
            return;
        }

        try
        {
            // This runs first, so IsSaved is correct even when the detail request fails.
            GetSavedClaims();

            IsBusy = true;

            ClaimDetailsRequestModel request = new ClaimDetailsRequestModel();
            request.ApplicationId = "APPLICATION_ID";
            request.ClaimIdentifier = Claim.ClaimIdentifier;
            request.ClaimSequenceNumber = Claim.ClaimSequenceNumber;
            // A missing member summary throws here and ends in the catch below with a failure
            // message.
            request.SubscriberIdentifier = AppSession.MemberSummary.ContractIdentifier;
            
            var resp = await _claimsService.GetClaimDetails(request);
            IsBusy = false;
            
            // A null response publishes failure and leaves any earlier ClaimDetails in place.
            if (resp == null)
            {
                Messenger.Publish(new DataLoadedMessage(this, false));
                return;
            }

            // The match ignores case: a service type of "Pharmacy" or "PHARMACY" marks the
            // location invalid, and any other type marks it valid.
            if (resp.TypeOfService.ToLower().Equals("pharmacy"))
            {
                resp.IsLocationValid = false;
            }
            else
            {
                resp.IsLocationValid = true;
            }
            
            // Exclusions are processed before the response is assigned, so views bound to
            // ClaimDetails see the processed data when the change is raised.
            resp.ProcessExclusions();
            ClaimDetails = resp;
            IsBusy = false;
            Messenger.Publish(new DataLoadedMessage(this, true));
            
        }
        catch (Exception)
        {
            // Any exception clears the busy flag and publishes failure instead of propagating, so
            // callers awaiting Update get no exception from the request.
            IsBusy = false;
            Messenger.Publish(new DataLoadedMessage(this, false));
        }
    }

    public void SaveClaim()
    {
        _claimsService.SaveClaim(Claim);
        // Re-reading the saved list refreshes the claim's flag and IsSaved after the save.
        GetSavedClaims();
    }

    
    public void GetSavedClaims()
    {
        SavedClaims = _claimsService.GetSavedClaims();
        UpdateClaimWithSavedClaims();
    }

    
    public void UpdateClaimWithSavedClaims()
    {
        if (Claim == null)
        {
            return;
        }

        if (SavedClaims == null || SavedClaims.SavedClaims == null)
        {
            Claim.SavedClaim = false;
        }
        else
        {
            // Both identifier and sequence must match: a saved entry with the same claim id but
            // sequence 1 does not mark a claim with sequence 2.
            Claim.SavedClaim = SavedClaims.SavedClaims.FirstOrDefault(item =>
                Claim.ClaimIdentifier == item.ClaimId && 
                Claim.ClaimSequenceNumber == item.SequenceId ) != null;
        }

        // The flag is also written onto the Claim object itself, so anything else holding that
        // instance sees the same state.
        IsSaved = Claim.SavedClaim;
    }

    
    public bool ShouldPromptUserForSavedClaims()
    {
        return _claimsService.PromptUserForSavedClaims();
    }

    
    public void SetSavedClaimPromptPreference(bool value)
    {
        _claimsService.SetPromptUserForSavedClaims(value);
    }
    
    
    
    private void OpenSecureInquiry()
    {
        // Claim must be set; the inquiry is tied to this claim by its identifier and sequence
        // number.
        NavigationService.Navigate<SecureInquiryViewModel, SecureInquiryRequestModel>(new SecureInquiryRequestModel { ClaimId = Claim.ClaimIdentifier, ClaimSeq = Claim.ClaimSequenceNumber, Type=QuestionType.Claim});
    }
    #endregion
}
