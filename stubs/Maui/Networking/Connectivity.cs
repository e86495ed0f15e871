// Stand-in for Maui's Connectivity: this machine is online, unless the setting DRADANOR_OFFLINE starts the device offline.
namespace Microsoft.Maui.Networking
{
    public static class Connectivity
    {
        public static IConnectivity Current { get; } = new DeviceConnectivity();

        public static NetworkAccess NetworkAccess => Current.NetworkAccess;

        private class DeviceConnectivity : IConnectivity
        {
            public NetworkAccess NetworkAccess => string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DRADANOR_OFFLINE")) ? NetworkAccess.Internet : NetworkAccess.None;
        }
    }
}
