// Stand-in for MvvmCross's plugin manager: creates a plugin and loads it once, or again when forced (MvvmCross is not served here).
namespace MvvmCross.Plugin
{
    public class MvxPluginManager : IMvxPluginManager
    {
        private readonly HashSet<Type> _loaded = new HashSet<Type>();

        public void EnsurePluginLoaded<TPlugin>(bool forceLoad = false) where TPlugin : IMvxPlugin, new()
        {
            if (!_loaded.Add(typeof(TPlugin)) && !forceLoad)
            {
                return;
            }

            new TPlugin().Load();
        }
    }
}
