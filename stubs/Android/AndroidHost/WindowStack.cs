// Stand-in for Android's window manager: the dialogs and popup windows open over the activities, in the order they were shown.
using Android.App;
using Android.Widget;

namespace AndroidHost
{
    internal static class WindowStack
    {
        private static readonly List<(Java.Lang.Object Window, Activity Owner)> Windows = new List<(Java.Lang.Object, Activity)>();

        public static void Show(Java.Lang.Object window, Activity owner)
        {
            Remove(window);
            Windows.Add((window, owner));
        }

        public static bool Remove(Java.Lang.Object window) => Windows.RemoveAll(w => w.Window == window) > 0;

        public static IReadOnlyList<Java.Lang.Object> Over(Activity activity)
        {
            return Windows.Where(w => (w.Owner == null || w.Owner == activity) && IsShowing(w.Window)).Select(w => w.Window).ToList();
        }

        public static void CloseOwnedBy(Activity activity)
        {
            foreach (var window in Windows.Where(w => w.Owner == activity).Select(w => w.Window).ToList())
            {
                Close(window);
            }
        }

        public static void CloseAll()
        {
            foreach (var window in Windows.Select(w => w.Window).ToList())
            {
                Close(window);
            }
        }

        private static bool IsShowing(Java.Lang.Object window) => window is Dialog dialog ? dialog.IsShowing : ((PopupWindow)window).IsShowing;

        private static void Close(Java.Lang.Object window)
        {
            if (window is Dialog dialog)
            {
                dialog.Dismiss();
            }
            else
            {
                ((PopupWindow)window).Dismiss();
            }
        }
    }
}
