// Stand-in for Android.Manifest (permission names).
namespace Android
{
    public class Manifest
    {
        public class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
        }
    }
}
