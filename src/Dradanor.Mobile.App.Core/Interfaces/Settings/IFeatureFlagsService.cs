/*
 * Looks up a single feature flag by its flag type asynchronously.
 */
using Dradanor.Mobile.App.Core.Models.Settings;

namespace Dradanor.Mobile.App.Core.Interfaces.Settings
{
    public interface IFeatureFlagsService
    {
        Task<FeatureFlag> GetFeatureFlag(FeatureFlagType flagType);
    }
}
