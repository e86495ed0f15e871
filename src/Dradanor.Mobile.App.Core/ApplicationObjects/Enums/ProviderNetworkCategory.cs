/*
 * Network category of a provider; None is zero and so the default value.
 */
namespace Dradanor.Mobile.App.Core.ApplicationObjects.Enums
{
    public enum ProviderNetworkCategory
    {
        None = 0,
        Pay4Perform = 1
    }
}
