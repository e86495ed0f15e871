// Stand-in for Android.Views.DescendantFocusability.
namespace Android.Views
{
    public enum DescendantFocusability
    {
        BeforeDescendants = 131072,
        AfterDescendants = 262144,
        BlockDescendants = 393216
    }
}
