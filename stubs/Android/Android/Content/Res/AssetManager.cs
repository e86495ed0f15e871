// Stand-in for Android.Content.Res.AssetManager: the app's Assets/ folder, copied beside the program.
namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Shared = new AssetManager();

        public Stream Open(string fileName) => File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
    }
}
