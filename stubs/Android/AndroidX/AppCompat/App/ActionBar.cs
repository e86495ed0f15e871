// Stand-in for AndroidX.AppCompat.App.ActionBar: its title is the activity's title; the home (up) button is what the host's Up taps.
using Android.App;

namespace AndroidX.AppCompat.App
{
    public class ActionBar : Java.Lang.Object
    {
        private readonly Activity _activity;

        internal ActionBar(Activity activity)
        {
            _activity = activity;
        }

        public string Title
        {
            get => _activity.Title;
            set => _activity.Title = value;
        }

        internal bool HomeAsUp { get; private set; }

        internal bool HomeButton { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;

        public void SetHomeButtonEnabled(bool enabled) => HomeButton = enabled;
    }
}
