// Stand-in for Android's window manager service and the window of an activity.
using Android.OS;
using Android.Views;

namespace AndroidHost
{
    internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        public static WindowManagerImpl Instance { get; } = new WindowManagerImpl();

        public static IBinder Token { get; } = new WindowToken();

        public Display DefaultDisplay { get; } = new Display();

        internal sealed class PhoneWindow : Window
        {
        }

        private sealed class WindowToken : Java.Lang.Object, IBinder
        {
        }
    }
}
