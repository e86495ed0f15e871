/*
 * Backs the screen for one claim group. Prepare copies the group's claims into an observable
 * collection, and the saved-claim methods load the saved list through the claims service and mark
 * matching claims. It also owns a secure-inquiry fragment view model built through the container.
 * It fetches a single claim's details while toggling IsBusy.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.Claims;
using Dradanor.Mobile.App.Core.ViewModels.SecureInquiry;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;

namespace Dradanor.Mobile.App.Core.ViewModels.Home
{
    public class HomeDashboardClaimGroupViewModel : ProtectedViewModel, IMvxViewModel<ClaimGroup>
    {
        readonly IClaimsService _claimsService;
        SecureInquiryFragmentViewModel _fragmentViewModel;
        ObservableCollection<Claim> _claims;
        SavedClaimsModel _savedClaims;

        public HomeDashboardClaimGroupViewModel(IClaimsService claimsService,
            IAggregateService aggregateService,
            AppSession appSession,
            IMvxNavigationService navigationService,
            IWebAuth webAuth) : base(aggregateService, appSession, navigationService, webAuth)
        {

            _claimsService = claimsService;
            // A new fragment view model is built through the container for each instance of this
            // view model.
            FragmentViewModel = Mvx.IoCProvider.IoCConstruct<SecureInquiryFragmentViewModel>();
        }

        public void Prepare(ClaimGroup parameter)
        {
            // A null group or a null claim list leaves Claims as it was, which is null if Prepare
            // has not set it before.
            if (parameter == null || parameter.Claims == null)
            {
                return;
            }
            Claims = new ObservableCollection<Claim>(parameter.Claims);
        }

        public SecureInquiryFragmentViewModel FragmentViewModel
        {
            get { return _fragmentViewModel; }
            set { _fragmentViewModel = value; RaisePropertyChanged(() => FragmentViewModel); }
        }

        public ObservableCollection<Claim> Claims
        {
            get { return _claims; }
            set { _claims = value; RaisePropertyChanged(() => Claims); }
        }

        public SavedClaimsModel SavedClaims
        {
            get { return _savedClaims; }
            // Assigning runs the service's marking at once, before the change notification goes
            // out.
            set { _savedClaims = value; UpdateClaimsWithSavedClaims(); RaisePropertyChanged(() => SavedClaims); }
        }

        public void GetSavedClaims()
        {
            SavedClaims = _claimsService.GetSavedClaims();
            // Marking therefore runs twice per load: once in the SavedClaims setter and again
            // here.
            UpdateClaimsWithSavedClaims();
        }

        public void UpdateClaimsWithSavedClaims()
        {
            _claimsService.UpdateClaimsWithSavedClaims(Claims, SavedClaims);
        }

        public void SaveClaim(Claim claim)
        {
            _claimsService.SaveClaim(claim);
            // Reloading after the save reapplies the saved flags to Claims.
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

        public async Task<ClaimDetailResponse> GetClaimDetails(Claim claim)
        {
            IsBusy = true;
            try
            {
                // ApplicationId is fixed. If claim is null or the service throws, the catch
                // returns null, and finally still resets IsBusy.
                return await _claimsService.GetClaimDetails(new ClaimDetailsRequestModel
                {
                    ClaimIdentifier = claim.ClaimIdentifier,
                    ClaimSequenceNumber = claim.ClaimSequenceNumber,
                    ApplicationId = "AccessBlue"
                });
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
