// Stand-in for Maui's NetworkAccess.
namespace Microsoft.Maui.Networking
{
    public enum NetworkAccess
    {
        None,
        Internet
    }
}
