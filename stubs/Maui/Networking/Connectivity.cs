// Stand-in for Maui's Connectivity: this machine is online.
namespace Microsoft.Maui.Networking
{
    public static class Connectivity
    {
        public static IConnectivity Current { get; } = new OnlineConnectivity();

        public static NetworkAccess NetworkAccess => Current.NetworkAccess;

        private class OnlineConnectivity : IConnectivity
        {
            public NetworkAccess NetworkAccess => NetworkAccess.Internet;
        }
    }
}
