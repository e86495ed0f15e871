// Stand-in for Xamarin.Firebase's FirebaseAnalytics: this machine sends no analytics; events are kept in memory only.
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        private static readonly FirebaseAnalytics Instance = new FirebaseAnalytics();

        private readonly List<string> _events = new List<string>();

        private FirebaseAnalytics()
        {
        }

        public static FirebaseAnalytics GetInstance(Context context) => Instance;

        public void LogEvent(string name, Bundle parameters) => _events.Add(parameters == null ? name : name + " {" + parameters + "}");
    }
}
