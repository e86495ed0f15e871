/*
 * Fetches claims, claim details and claim providers over HTTP, and keeps a locally stored set of
 * saved claim entries plus a boolean preference through ILocalDataService. Each SaveClaim overload
 * toggles entries: it reads the stored model or starts from an empty one, removes matching entries
 * if there are any and otherwise adds them, then writes back through StoreSavedClaims.
 * UpdateClaimsWithSavedClaims marks fetched claims whose identifiers appear in the saved set.
 * GetClaimsFromSavedClaimsModel requests those claims again, using the contract and member held in
 * AppSession.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.Claims;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using System.Collections.Generic;

namespace Dradanor.Mobile.App.Core.Services.Claims
{
    public class ClaimsService : IClaimsService
    {
        readonly IHttpClientService _httpClientService;
        readonly ILocalDataService _localDataService;

        public ClaimsService(IHttpClientService httpClientService, ILocalDataService localDataService)
        {
            _httpClientService = httpClientService;
            _localDataService = localDataService;
        }
        public async Task<ClaimsModel> GetClaims(ClaimsRequestModel request)
        {
            return await _httpClientService.PostAsync<ClaimsModel, ClaimsRequestModel>(ClaimsModel.GetUri.CreateUrl(),
                                                                                        request);
        }

        public async Task<ClaimDetailResponse> GetClaimDetails(ClaimDetailsRequestModel request)
        {
            return await _httpClientService.PostAsync<ClaimDetailResponse, ClaimDetailsRequestModel>(ClaimDetailResponse.GetUri.CreateUrl(), request);
        }

        public async Task<ClaimProvidersModel> GetClaimProviders(ClaimProviderRequestModel request)
        {
            return await _httpClientService.PostAsync<ClaimProvidersModel, ClaimProviderRequestModel>(ClaimProvidersModel.GetUri.CreateUrl(), request);
        }

        /// <summary>
        /// Reads the stored flag under PreferenceName, which SetPromptUserForSavedClaims writes and
        /// ClearPromptUserForSavedClaims removes.
        /// </summary>
        public bool PromptUserForSavedClaims()
        {
            return _localDataService.GetBoolData(SavedClaimsModel.PreferenceName);
        }

        public void SetPromptUserForSavedClaims(bool toggle)
        {
            _localDataService.WriteBoolData(SavedClaimsModel.PreferenceName, toggle);
        }

        public void ClearPromptUserForSavedClaims()
        {
            _localDataService.ClearData(SavedClaimsModel.PreferenceName);
        }

        /// <summary>
        /// May return null; both SaveClaim overloads start from an empty model in that case.
        /// </summary>
        public SavedClaimsModel GetSavedClaims()
        {
            return _localDataService.GetData<SavedClaimsModel>(SavedClaimsModel.FileName, true);
        }

        public void StoreSavedClaims(SavedClaimsModel savedClaims)
        {
            // A null model, or one whose IsValid returns false, deletes the stored file instead of
            // being written.
            if (savedClaims == null || !savedClaims.IsValid())
            {
                ClearSavedClaims();
                return;
            }

            _localDataService.WriteData(SavedClaimsModel.FileName, savedClaims);
        }

        public void ClearSavedClaims()
        {
            _localDataService.ClearData(SavedClaimsModel.FileName);
        }

        /// <summary>
        /// Passes BaseFileName to ClearDataContains, not the exact FileName that ClearSavedClaims
        /// removes.
        /// </summary>
        public void ClearAllSavedClaims()
        {
            _localDataService.ClearDataContains(SavedClaimsModel.BaseFileName);
        }

        /// <summary>
        /// Matches on the group's ClaimId alone. For example, with nothing saved for ClaimId A and
        /// a group holding claims (A,1) and (A,2), both entries are added; calling again removes
        /// every entry with ClaimId A.
        /// </summary>
        public void SaveClaim(ClaimGroup claimGroup)
        {
            if (claimGroup == null)
                return;

            var claimsFile = GetSavedClaims() ?? new SavedClaimsModel
            {
                SavedClaims = new System.Collections.ObjectModel.ObservableCollection<SavedClaimModel>()
            };

            var selectedClaims = claimsFile.SavedClaims.Where(p => p.ClaimId == claimGroup.ClaimId).ToList();

            if (selectedClaims != null && selectedClaims.Count > 0)
            {
                foreach (var claim in selectedClaims)
                {
                    claimsFile.SavedClaims.Remove(claim);
                }
            }
            else
            {
                foreach (var singleClaim in claimGroup.Claims)
                {
                    claimsFile.SavedClaims.Add(new SavedClaimModel
                    {
                        ClaimId = singleClaim.ClaimIdentifier,
                        SequenceId = singleClaim.ClaimSequenceNumber
                    });
                }
            }

            StoreSavedClaims(claimsFile);
        }

        /// <summary>
        /// Matches on identifier and sequence together: with (A,1) and (A,2) saved, saving claim
        /// (A,2) removes only that entry, while saving the whole group A removes both.
        /// </summary>
        public void SaveClaim(Claim claim)
        {
            if (claim == null)
                return;

            var claimsFile = GetSavedClaims() ?? new SavedClaimsModel
            {
                SavedClaims = new System.Collections.ObjectModel.ObservableCollection<SavedClaimModel>()
            };

            var selectedClaims = claimsFile.SavedClaims.Where(p => p.ClaimId == claim.ClaimIdentifier && p.SequenceId == claim.ClaimSequenceNumber).ToList();

            if (selectedClaims != null && selectedClaims.Count > 0)
            {
                foreach (var customClaim in selectedClaims)
                {
                    claimsFile.SavedClaims.Remove(customClaim);
                }
            }
            else
            {
                claimsFile.SavedClaims.Add(new SavedClaimModel
                {
                    ClaimId = claim.ClaimIdentifier,
                    SequenceId = claim.ClaimSequenceNumber
                });
            }

            StoreSavedClaims(claimsFile);
        }

        /// <summary>
        /// Each group takes ShowClaimDetails from its first claim and IsShowClaimDetails as its
        /// negation, so a group with an empty Claims list throws. SavedClaim becomes true when any
        /// saved entry shares the group's ClaimId.
        /// </summary>
        public void UpdateClaimsWithSavedClaims(ClaimsModel claims, SavedClaimsModel savedClaimsModel)
        {
            if (claims?.ClaimGroups == null)
                return;

            // A missing saved model is treated as empty, which leaves every SavedClaim false.
            if (savedClaimsModel?.SavedClaims == null)
            {
                savedClaimsModel = new SavedClaimsModel
                {
                    SavedClaims = new System.Collections.ObjectModel.ObservableCollection<SavedClaimModel>()
                };
            }

            foreach (var claim in claims.ClaimGroups)
            {
                claim.ShowClaimDetails = claim.Claims[0].ShowClaimDetails;
                claim.IsShowClaimDetails = !claim.Claims[0].ShowClaimDetails;
                claim.SavedClaim = (savedClaimsModel.SavedClaims.FirstOrDefault(x => x.ClaimId == claim.ClaimId) != null);
            }
        }

        /// <summary>
        /// Same marking per claim, but here a saved entry must match both identifier and sequence.
        /// </summary>
        public void UpdateClaimsWithSavedClaims(System.Collections.ObjectModel.ObservableCollection<Claim> claims, SavedClaimsModel savedClaimsModel)
        {
            if (claims == null)
                return;

            if (savedClaimsModel?.SavedClaims == null)
            {
                savedClaimsModel = new SavedClaimsModel
                {
                    SavedClaims = new System.Collections.ObjectModel.ObservableCollection<SavedClaimModel>()
                };
            }

            foreach (var claim in claims)
            {
                claim.SavedClaim = (savedClaimsModel.SavedClaims.FirstOrDefault(x => x.ClaimId == claim.ClaimIdentifier &&
                                                                                x.SequenceId == claim.ClaimSequenceNumber) != null);
            }
        }
        /// <summary>
        /// Returns null when nothing is saved. ClaimIdentifiers is not de-duplicated, so saved
        /// entries (A,1) and (A,2) send A twice.
        /// </summary>
        public async Task<List<ClaimGroup>> GetClaimsFromSavedClaimsModel(SavedClaimsModel savedClaimsModel)
        {

            if (savedClaimsModel?.SavedClaims == null)
                return null;

            var request = new ClaimsRequestModel
            {
                ClaimIdentifiers = savedClaimsModel.SavedClaims.Select(x => x.ClaimId).ToList()
            };

            // AppSession must be registered in the container; a null MemberSummary or ActiveMember
            // leaves that request field null.
            var accountSession = Mvx.IoCProvider.Resolve<AppSession>();
            request.ContractIdentifier = accountSession.MemberSummary?.ContractIdentifier;
            request.MemberCode = accountSession.ActiveMember?.MemberCode;
            var claims = await GetClaims(request);

            if (claims != null)
            {
                // Marks the returned groups against the same saved model before they are handed
                // back; null comes back when the response or its groups are null.
                UpdateClaimsWithSavedClaims(claims, savedClaimsModel);
            }

            return claims?.ClaimGroups?.ToList();
        }

    }
}
