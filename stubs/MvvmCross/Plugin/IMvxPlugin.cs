// Stand-in for MvvmCross's plugin interface (MvvmCross is not served here).
namespace MvvmCross.Plugin
{
    public interface IMvxPlugin
    {
        void Load();
    }
}
