// Stand-in for Android.OS.Build: this machine's device as a plain Android phone.
namespace Android.OS
{
    public static class Build
    {
        public static string Manufacturer => "unknown";

        public static string Device => "generic";

        public static string Model => "Android phone";

        public static class VERSION
        {
            public static string Release => "14";

            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
        }
    }
}
