// Stand-in for MvvmCross's messenger subscription reference kind (MvvmCross is not served here).
namespace MvvmCross.Plugin.Messenger
{
    public enum MvxReference
    {
        Weak,
        Strong
    }
}
