// Stand-in for Android.App.ApplicationAttribute: marks the app's Application class (the manifest's <application>).
namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
    }
}
