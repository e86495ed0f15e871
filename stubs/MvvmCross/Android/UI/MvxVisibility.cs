// Stand-in for MvvmCross's platform-neutral visibility (MvvmCross is not served here).
namespace MvvmCross.UI
{
    public enum MvxVisibility
    {
        Visible,
        Collapsed
    }
}
