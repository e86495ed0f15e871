// Stand-in for Android.Views.ViewStates.
namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }
}
