/*
 * Contract with one method that takes a plan prefix string.
 */
namespace Dradanor.Mobile.App.Droid.Interfaces
{
    public interface IFindPlanHandler
    {
        void SetPlan(string prefix);
    }
}
