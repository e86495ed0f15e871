/*
 * Identifies one saved claim by its claim id and sequence id.
 */
namespace Dradanor.Mobile.App.Core.Models.Claims;

public class SavedClaimModel
{
    public string ClaimId { get; set; }
    public string SequenceId { get; set; }   
}
