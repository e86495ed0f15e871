// Stand-in for MvvmCross's bundle interface: string values passed with a navigation (MvvmCross is not served here).
namespace MvvmCross.ViewModels
{
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }
}
