/*
 * Contract for showing one saved claim group and clearing all saved claims.
 */
using Dradanor.Mobile.App.Core.Models.Claims;

namespace Dradanor.Mobile.App.Droid.Interfaces
{
    public interface ISavedClaimHandler
    {
        void ShowSavedClaim(ClaimGroup claim);
        void ClearAllClaims();
    }
}
