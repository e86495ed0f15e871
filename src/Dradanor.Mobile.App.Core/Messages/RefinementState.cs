/*
 * Tells whether a refinement step is done or needs more refining.
 */
namespace Dradanor.Mobile.App.Core.Messages
{
    public enum RefinementState
    {
        RefineDone,
        RefineMore
    }
}
