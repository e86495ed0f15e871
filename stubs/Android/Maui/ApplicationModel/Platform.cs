// Stand-in for Maui's Android-only Platform: remembers the activity Maui works with.
using Android.App;
using Android.OS;

namespace Microsoft.Maui.ApplicationModel
{
    public static class Platform
    {
        public static Activity CurrentActivity { get; private set; }

        /// <summary>
        /// Only stores this activity, while Maui's CurrentActivity follows whichever activity is
        /// current later.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity;
    }
}
