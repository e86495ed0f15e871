// Stand-in for Maui's IConnectivity.
namespace Microsoft.Maui.Networking
{
    public interface IConnectivity
    {
        NetworkAccess NetworkAccess { get; }
    }
}
