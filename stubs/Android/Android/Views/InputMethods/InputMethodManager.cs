// Stand-in for Android.Views.InputMethods.InputMethodManager (there is no soft keyboard to hide).
using Android.OS;

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
        private InputMethodManager()
        {
        }

        internal static InputMethodManager Instance { get; } = new InputMethodManager();

        /// <summary>
        /// Flags are ignored here, unlike Android.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => windowToken != null;
    }
}
