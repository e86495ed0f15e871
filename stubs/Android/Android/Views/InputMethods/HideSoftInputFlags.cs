// Stand-in for Android.Views.InputMethods.HideSoftInputFlags.
namespace Android.Views.InputMethods
{
    /// <summary>
    /// Declares only None, where Android also defines ImplicitOnly and NotAlways.
    /// </summary>
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0
    }
}
