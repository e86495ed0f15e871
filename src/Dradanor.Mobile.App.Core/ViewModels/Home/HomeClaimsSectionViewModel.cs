/*
 * Holds the home screen's claims section: a claims request scoped to the session's contract and
 * member over a date window ending today, the fetched claims and their groups, and the saved
 * claims. Update refreshes the request from the session, fetches claims through the claims
 * service, flags saved groups and publishes a DataLoadedMessage reporting success or failure.
 * Saves and clears go through the service and then reload SavedClaims, which rebuilds ClaimGroups.
 */
using Dradanor.Mobile.App.Core.Models.Claims;
using MvvmCross;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Messages;
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;

namespace Dradanor.Mobile.App.Core.ViewModels.Home
{
    public class HomeClaimsSectionViewModel : MvxViewModel
    {
        readonly IClaimsService _claimsService;
        private readonly IMvxMessenger _messenger;
        private readonly AppSession _appSession;
        private readonly DateTime _defaultStartDate;
        private readonly DateTime _defaultEndDate;

        SavedClaimsModel _savedClaims;
        ClaimsModel _claims;
        ClaimsRequestModel _searchParameters;
        List<ClaimGroup> _claimGroups;

        public HomeClaimsSectionViewModel(IClaimsService claimsService, IMvxMessenger messenger, AppSession appSession)
        {
            // AddYears(-3) then AddDays(1) gives a window one day short of three years: if today
            // is the 10th, the search starts on the 11th of that month three years back and ends
            // today.
            _defaultStartDate = DateTime.Today.AddYears(-3).AddDays(1);
            _defaultEndDate = DateTime.Today;

            _claimsService = claimsService;
            _messenger = messenger;
            _appSession = appSession;
            SearchParameters = new ClaimsRequestModel { BeginningServiceDate = _defaultStartDate.GetShortDate(), EndingServiceDate = _defaultEndDate.GetShortDate(), ContractIdentifier = _appSession.MemberSummary?.ContractIdentifier, MemberCode = _appSession.ActiveMember?.MemberCode };
        }

        public AppSession AppSession => _appSession;

        public SavedClaimsModel SavedClaims
        {
            get { return _savedClaims; }
            set { _savedClaims = value; RaisePropertyChanged(() => SavedClaims); }
        }

        public ClaimsModel Claims
        {
            get { return _claims; }
            set { _claims = value; RaisePropertyChanged(() => Claims); }
        }

        public ClaimsRequestModel SearchParameters
        {
            get { return _searchParameters; }
            set { _searchParameters = value; RaisePropertyChanged(() => SearchParameters); }
        }

        public List<ClaimGroup> ClaimGroups
        {
            get { return _claimGroups; }
            set { _claimGroups = value; RaisePropertyChanged(() => ClaimGroups); }
        }

        public async Task Update()
        {
            // A logged-out session clears the results and returns without publishing any
            // DataLoadedMessage.
            if (!_appSession.LoggedIn)
            {
                Claims = null;
                ClaimGroups = null;
                return;
            }

            try
            {
                // Refresh the active member from the app session to ensure
                // we have the latest active member/contract combination.
                var appSession = Mvx.IoCProvider.Resolve<AppSession>();

                // These values come from the container-resolved session, not from the
                // constructor's _appSession field.
                SearchParameters.ContractIdentifier = appSession.MemberSummary?.ContractIdentifier;
                SearchParameters.MemberCode = appSession.ActiveMember?.MemberCode;
                SearchParameters.ClaimIdentifiers = null;

                // Any entry whose Value equals the property name is removed before a new pair
                // keyed by that name is added below.
                var oldContractIdentifier = SearchParameters.Parameters().Find(r => r.Value == nameof(SearchParameters.ContractIdentifier));
                if (oldContractIdentifier != null)
                {
                    SearchParameters.Parameters().Remove(oldContractIdentifier);
                }

                var oldMemberCode = SearchParameters.Parameters().Find(r => r.Value == nameof(SearchParameters.MemberCode));
                if (oldMemberCode != null)
                {
                    SearchParameters.Parameters().Remove(oldMemberCode);
                }

                SearchParameters.Parameters().Add(nameof(SearchParameters.ContractIdentifier), appSession.MemberSummary?.ContractIdentifier);
                SearchParameters.Parameters().Add(nameof(SearchParameters.MemberCode), appSession.ActiveMember?.MemberCode);

                var result = await _claimsService.GetClaims(SearchParameters);

                // On a null result, Claims and ClaimGroups keep their previous values and only a
                // failure message is published.
                if (result == null)
                {
                    _messenger.Publish(new DataLoadedMessage(this, false));
                    return;
                }

                Claims = result;
                // ToList throws if the result has null ClaimGroups, and the catch then reports
                // failure while Claims already holds the new result.
                ClaimGroups = Claims.ClaimGroups.ToList();

                // Flags come from whatever SavedClaims holds now, which stays null until
                // GetSavedClaims has run; with null, every group's flag is cleared.
                UpdateClaimsWithSavedClaims(SavedClaims);

                _messenger.Publish(new DataLoadedMessage(this, true));
            }
            catch (Exception)
            {
                _messenger.Publish(new DataLoadedMessage(this, false));
            }
        }

        /// <summary>
        /// With no saved claims, every group in Claims.ClaimGroups is unflagged; otherwise groups
        /// in ClaimGroups whose ClaimId is saved are set true, and no flag is cleared.
        /// </summary>
        public void UpdateClaimsWithSavedClaims(SavedClaimsModel savedClaims)
        {
            if (Claims == null || Claims.ClaimGroups == null)
            {
                return;
            }

            if (savedClaims == null)
            {
                foreach (ClaimGroup claim in Claims.ClaimGroups)
                {
                    claim.SavedClaim = false;
                }
            }
            else
            {
                // Example: saved ids A, A, B become A, B, so a group with ClaimId B matches once
                // and is flagged once.
                var claimIds = savedClaims.SavedClaims.Select(x => x.ClaimId).Distinct().ToList();

                foreach (var item in ClaimGroups.SelectMany(item => claimIds.Where(id => item.ClaimId == id), (item, id) => item))
                {
                    item.SavedClaim = true;
                }
            }
        }

        public bool ShouldPromptUserForSavedClaims()
        {
            return _claimsService.PromptUserForSavedClaims();
        }

        public void SetSavedClaimPromptPreference(bool value)
        {
            _claimsService.SetPromptUserForSavedClaims(value);
        }

        /// <summary>
        /// Marking is delegated to the service, then ClaimGroups is rebuilt as a new list, or set
        /// to null when Claims is null.
        /// </summary>
        public void GetSavedClaims()
        {
            SavedClaims = _claimsService.GetSavedClaims();
            _claimsService.UpdateClaimsWithSavedClaims(Claims, SavedClaims);
            ClaimGroups = Claims?.ClaimGroups?.ToList();
        }

        public void SaveClaim(ClaimGroup claim)
        {
            _claimsService.SaveClaim(claim);
            GetSavedClaims();
        }

        /// <summary>
        /// Returns null without a service call until SavedClaims and its inner list are loaded.
        /// </summary>
        public async Task<List<ClaimGroup>> GetClaimsFromSavedClaims()
        {
            if (SavedClaims == null || SavedClaims.SavedClaims == null)
            {
                return null;
            }

            return await _claimsService.GetClaimsFromSavedClaimsModel(SavedClaims);
        }

        public void ClearAllClaims()
        {
            // Uses the container's claims service rather than the injected one, then reloads so
            // the flags and groups reflect the cleared state.
            Mvx.IoCProvider.Resolve<IClaimsService>().ClearSavedClaims();
            GetSavedClaims();
        }
    }
}
