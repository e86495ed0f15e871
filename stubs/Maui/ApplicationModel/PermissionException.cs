// Stand-in for Maui's PermissionException.
namespace Microsoft.Maui.ApplicationModel
{
    public class PermissionException : Exception
    {
        public PermissionException(string message) : base(message)
        {
        }
    }
}
