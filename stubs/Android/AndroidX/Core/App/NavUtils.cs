// Stand-in for AndroidX.Core.App.NavUtils: up navigation to the parent activity named in the activity's [MetaData].
using Android.App;

namespace AndroidX.Core.App
{
    public static class NavUtils
    {
        public static void NavigateUpFromSameTask(Activity sourceActivity) => AndroidHost.ActivityStack.NavigateUp(sourceActivity);
    }
}
