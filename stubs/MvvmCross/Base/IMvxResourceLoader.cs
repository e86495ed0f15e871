// Stand-in for MvvmCross's resource loader interface: reads the app's bundled text files (MvvmCross is not served here).
namespace MvvmCross.Base
{
    public interface IMvxResourceLoader
    {
        bool ResourceExists(string resourcePath);

        string GetTextResource(string resourcePath);
    }
}
