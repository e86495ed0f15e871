// Stand-in for Maui's FeatureNotEnabledException.
namespace Microsoft.Maui.ApplicationModel
{
    public class FeatureNotEnabledException : Exception
    {
        public FeatureNotEnabledException(string message) : base(message)
        {
        }
    }
}
