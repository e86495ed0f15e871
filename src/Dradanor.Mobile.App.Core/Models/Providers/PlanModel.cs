/*
 * Reuses ProviderNetworkModel's FileName, so both constants always hold the same value.
 */
namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public static class PlanModel
    {
        public const string FileName = ProviderNetworkModel.FileName;
    }
}
