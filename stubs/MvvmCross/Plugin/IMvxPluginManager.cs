// Stand-in for MvvmCross's plugin manager interface (MvvmCross is not served here).
namespace MvvmCross.Plugin
{
    public interface IMvxPluginManager
    {
        void EnsurePluginLoaded<TPlugin>(bool forceLoad = false) where TPlugin : IMvxPlugin, new();
    }
}
