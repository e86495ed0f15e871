/*
 * Reports a connection only when the platform says the device has full internet access;
 * local-only, constrained or unknown access all count as offline.
 */
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Microsoft.Maui.Networking;
namespace Dradanor.Mobile.App.Core.Services
{
    public class ConnectivityService : IConnectivityService
    {
        public bool IsConnected
        {
            get
            {
                return Connectivity.NetworkAccess == NetworkAccess.Internet;
            }
        }
    }
}
