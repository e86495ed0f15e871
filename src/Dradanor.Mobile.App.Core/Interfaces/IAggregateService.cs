/*
 * Bundles the connectivity, business and web browser services so a consumer can take them as one
 * dependency.
 */
using Dradanor.Mobile.App.Core.Interfaces.Helpers;
using Dradanor.Mobile.App.Core.Interfaces.Services;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IAggregateService
    {
        IConnectivityService ConnectivityService { get; }
        IBusinessService BusinessService { get; }
        IWebBrowserService WebBrowserService { get; }
    }
}
