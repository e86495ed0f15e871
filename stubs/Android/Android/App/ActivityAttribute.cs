// Stand-in for Android.App.ActivityAttribute: the manifest entry of an activity, read by the host device.
using Android.Content.PM;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool NoHistory { get; set; }

        public bool Exported { get; set; }

        public string Name { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public SoftInput WindowSoftInputMode { get; set; }
    }
}
