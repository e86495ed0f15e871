/*
 * Groups the connectivity, business and web browser services behind one IAggregateService, so a
 * consumer can take a single dependency and reach all three through read-only properties that are
 * set once in the constructor.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Helpers;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Models;

namespace Dradanor.Mobile.App.Core.Services
{
    public class AggregateService : IAggregateService
    {
        public IConnectivityService ConnectivityService { get; }
        public IBusinessService BusinessService { get; }
        public IWebBrowserService WebBrowserService { get; }

        /// <summary>
        /// Each argument is passed through ThrowIfNull with its parameter name, and the value it
        /// returns is what gets stored.
        /// </summary>
        public AggregateService(IConnectivityService connectivityService, IBusinessService businessService, IWebBrowserService webBrowserService)
        {
            WebBrowserService = webBrowserService.ThrowIfNull(nameof(webBrowserService));
            BusinessService = businessService.ThrowIfNull(nameof(businessService));
            ConnectivityService = connectivityService.ThrowIfNull(nameof(connectivityService));
        }

    }
}
