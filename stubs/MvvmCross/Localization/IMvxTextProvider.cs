// Stand-in for MvvmCross's text provider interface (MvvmCross is not served here).
namespace MvvmCross.Localization
{
    public interface IMvxTextProvider
    {
        string GetText(string namespaceKey, string typeKey, string name);
    }
}
