/*
 * Defines claims access through three async lookups, for claims, claim details and claim
 * providers, each taking its own request model. Synchronous members keep a saved-claims model and
 * a flag for prompting the user about saved claims. The two UpdateClaimsWithSavedClaims overloads
 * apply a saved-claims model either to a claims model or to a bindable claim collection.
 */
using Dradanor.Mobile.App.Core.Models.Claims;
using System.Collections.ObjectModel;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IClaimsService
    {
        Task<ClaimsModel> GetClaims(ClaimsRequestModel request);
        Task<ClaimDetailResponse> GetClaimDetails(ClaimDetailsRequestModel request);
        Task<ClaimProvidersModel> GetClaimProviders(ClaimProviderRequestModel request);
        bool PromptUserForSavedClaims();
        void SetPromptUserForSavedClaims(bool toggle);
        void ClearPromptUserForSavedClaims();
        SavedClaimsModel GetSavedClaims();
        void StoreSavedClaims(SavedClaimsModel savedClaims);
        void ClearSavedClaims();
        void ClearAllSavedClaims();
        /// <summary>
        /// The two overloads save either a whole claim group or a single claim.
        /// </summary>
        void SaveClaim(ClaimGroup claimGroup);
        void SaveClaim(Claim claim);
        void UpdateClaimsWithSavedClaims(ClaimsModel claims, SavedClaimsModel savedClaimsModel);
        void UpdateClaimsWithSavedClaims(ObservableCollection<Claim> claims, SavedClaimsModel savedClaimsModel);
        /// <summary>
        /// Unlike the synchronous GetSavedClaims, this builds claim groups from a saved-claims
        /// model asynchronously.
        /// </summary>
        Task<List<ClaimGroup>> GetClaimsFromSavedClaimsModel(SavedClaimsModel savedClaimsModel);
    }
}
