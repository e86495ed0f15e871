// Stand-in for Maui's FeatureNotSupportedException.
namespace Microsoft.Maui.ApplicationModel
{
    public class FeatureNotSupportedException : Exception
    {
        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }
}
