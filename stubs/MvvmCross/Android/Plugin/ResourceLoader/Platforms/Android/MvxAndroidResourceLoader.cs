// Stand-in for MvvmCross's Android resource loader: the app's Assets/ files, copied beside the program (MvvmCross is not served here).
using MvvmCross.Base;

namespace MvvmCross.Plugin.ResourceLoader.Platforms.Android
{
    public class MvxAndroidResourceLoader : MvxResourceLoader
    {
        protected override Stream OpenResource(string resourcePath)
        {
            var path = Path.Combine(AppContext.BaseDirectory, "Assets", resourcePath);
            return File.Exists(path) ? File.OpenRead(path) : null;
        }
    }
}
