// Stand-in for Android.Views.GravityFlags.
namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        Center = 17
    }
}
