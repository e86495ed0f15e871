// Stand-in for MvvmCross's language binder interface (MvvmCross is not served here).
namespace MvvmCross.Localization
{
    public interface IMvxLanguageBinder
    {
        string GetText(string entryKey);
    }
}
