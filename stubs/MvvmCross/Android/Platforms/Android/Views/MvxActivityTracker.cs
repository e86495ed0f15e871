// Stand-in for MvvmCross's current-top-activity tracking: the live MvvmCross activities, the one on top, and work waiting for an activity to be created (MvvmCross is not served here).
using Android.App;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>
    /// Only MvxActivity instances report here, so no other activity ever becomes Current. MvvmCross
    /// tracks the top activity through the application's activity lifecycle callbacks, which see
    /// every activity.
    /// </summary>
    internal static class MvxActivityTracker
    {
        private static readonly List<Activity> Live = new List<Activity>();
        private static readonly List<(Type ActivityType, Action<Activity> Action)> Waiting = new List<(Type, Action<Activity>)>();

        public static Activity Current { get; private set; }

        public static IReadOnlyList<Activity> Activities => Live.ToList();

        public static void Created(Activity activity)
        {
            Live.Add(activity);
            Current = activity;
            var ready = Waiting.Where(w => w.ActivityType.IsInstanceOfType(activity)).ToList();
            Waiting.RemoveAll(ready.Contains);
            foreach (var waiting in ready)
            {
                waiting.Action(activity);
            }
        }

        public static void Resumed(Activity activity)
        {
            Current = activity;
        }

        public static void Destroyed(Activity activity)
        {
            Live.Remove(activity);
            if (Current == activity)
            {
                Current = Live.LastOrDefault();
            }
        }

        public static void WhenCreated(Type activityType, Action<Activity> action)
        {
            Waiting.Add((activityType, action));
        }

        public static void Clear()
        {
            Live.Clear();
            Waiting.Clear();
            Current = null;
        }
    }
}
