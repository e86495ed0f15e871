// Stand-in for MvvmCross's JSON text provider builder interface (MvvmCross is not served here).
using MvvmCross.Localization;

namespace MvvmCross.Plugin.JsonLocalization
{
    public interface IMvxTextProviderBuilder
    {
        IMvxTextProvider TextProvider { get; }

        void LoadResources(string whichLocalizationFolder);
    }
}
