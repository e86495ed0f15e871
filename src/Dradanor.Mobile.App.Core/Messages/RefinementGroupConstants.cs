/*
 * The values are negative and mark two special refinement groups: clear all, and the filters
 * group.
 */
namespace Dradanor.Mobile.App.Core.Messages
{
    public enum RefinementGroupConstants
    {
        ClearAll = -1,
        Filters = -2
    }
}
