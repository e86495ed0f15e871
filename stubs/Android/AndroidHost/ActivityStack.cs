// Stand-in for Android's activity manager: the back stack of the app's activities and the lifecycle calls as they start, finish and return.
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;

namespace AndroidHost
{
    internal static class ActivityStack
    {
        private const string ParentActivityKey = "android.support.PARENT_ACTIVITY";

        private static readonly List<Activity> Stack = new List<Activity>();

        public static Activity Top => Stack.Count == 0 ? null : Stack[^1];

        public static void Launch(Intent intent) => UiLoop.Instance.Post(() => LaunchNow(intent));

        public static void Finish(Activity activity)
        {
            activity.IsFinishing = true;
            UiLoop.Instance.Post(() => FinishNow(activity));
        }

        public static void Recreate(Activity activity) => UiLoop.Instance.Post(() => RecreateNow(activity));

        public static string ParentName(Type activityType) =>
            activityType.GetCustomAttributes<MetaDataAttribute>().FirstOrDefault(m => m.Name == ParentActivityKey)?.Value;

        // Up navigation: back to the parent activity if it is in the stack, else start it; the source finishes.
        public static void NavigateUp(Activity source)
        {
            var name = ParentName(source.GetType())
                ?? throw new ArgumentException($"Activity {source.GetType().Name} does not have a parent activity name specified. (Did you forget to add the android.support.PARENT_ACTIVITY <meta-data> element in your manifest?)");
            var parentType = ResolveActivity(name) ?? throw new InvalidOperationException($"No activity named {name}.");
            source.IsFinishing = true;
            UiLoop.Instance.Post(() =>
            {
                // An existing parent is resumed as it was, with no new intent.
                // NavUtils.NavigateUpFromSameTask starts the parent with ClearTop, so Android
                // destroys and recreates a parent in the standard launch mode.
                var parent = Stack.LastOrDefault(a => a.GetType() == parentType && a != source);
                if (parent == null)
                {
                    LaunchNow(new Intent(source, parentType));
                    FinishNow(source);
                    return;
                }

                var leaving = PopFrom(Stack.IndexOf(parent) + 1);
                Resume(parent);
                TearDown(leaving);
            });
        }

        public static Type ResolveActivity(string name)
        {
            return TypeIndex.All(typeof(Activity)).FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.Name == name)
                ?? TypeIndex.Find(name, typeof(Activity));
        }

        public static void Clear() => TearDown(PopFrom(0));

        // Another app over this one (the browser signing in): the activity on screen stops, and starts again when it is back.
        public static void Cover() => UiLoop.Instance.RunOrPost(() =>
        {
            if (Top?.LifeState == Activity.Resumed)
            {
                Top.PerformPause();
                Top.PerformStop();
            }
        });

        public static void Uncover() => UiLoop.Instance.RunOrPost(() =>
        {
            if (Top != null)
            {
                Resume(Top);
            }
        });

        private static void LaunchNow(Intent intent)
        {
            var type = intent.ComponentType;
            if (type == null)
            {
                // An intent without a component type is only recorded. Android would resolve it
                // through intent filters and start the matching activity.
                Device.RecordIntent(intent);
                return;
            }

            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            // Only the SingleTop launch mode is honoured. For singleTask or singleInstance
            // activities, Android reuses an existing instance, but here they get a new instance on
            // top.
            var singleTop = intent.Flags.HasFlag(ActivityFlags.SingleTop) || attribute?.LaunchMode == LaunchMode.SingleTop;
            var existing = Stack.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
            var leaving = new List<Activity>();
            if (intent.Flags.HasFlag(ActivityFlags.NewTask) && intent.Flags.HasFlag(ActivityFlags.ClearTask))
            {
                leaving = PopFrom(0);
            }
            else if (intent.Flags.HasFlag(ActivityFlags.ClearTop) && existing != null)
            {
                leaving = PopFrom(Stack.IndexOf(existing) + (singleTop ? 1 : 0));
                if (singleTop)
                {
                    Resume(existing, intent);
                    TearDown(leaving);
                    return;
                }
            }
            else if (singleTop && existing != null && existing == Top)
            {
                Resume(existing, intent);
                return;
            }

            var previous = Top;
            var paused = previous?.LifeState == Activity.Resumed;
            if (paused)
            {
                previous.PerformPause();
            }

            var activity = Create(type);
            activity.Intent = intent;
            activity.NoHistory = attribute?.NoHistory == true || intent.Flags.HasFlag(ActivityFlags.NoHistory);
            Stack.Add(activity);
            activity.PerformCreate();
            if (activity.IsFinishing)
            {
                Stack.Remove(activity);
                TearDown(activity);
                if (previous != null)
                {
                    Resume(previous);
                }

                TearDown(leaving);
                return;
            }

            activity.PerformStart();
            activity.PerformResume();
            if (paused && Stack.Contains(previous))
            {
                if (previous.NoHistory)
                {
                    Stack.Remove(previous);
                    TearDown(previous);
                }
                else
                {
                    previous.PerformStop();
                }
            }

            TearDown(leaving);
        }

        private static void FinishNow(Activity activity)
        {
            if (!Stack.Contains(activity))
            {
                return;
            }

            if (activity != Top)
            {
                Stack.Remove(activity);
                TearDown(activity);
                return;
            }

            if (activity.LifeState == Activity.Resumed)
            {
                activity.PerformPause();
            }

            Stack.Remove(activity);
            if (Top is Activity next)
            {
                Resume(next);
            }

            TearDown(activity);
        }

        private static void RecreateNow(Activity old)
        {
            var index = Stack.IndexOf(old);
            if (index < 0)
            {
                return;
            }

            var wasTop = old == Top;
            var state = new Android.OS.Bundle();
            // State is saved before TearDown pauses the old activity. Android saves instance state
            // only after onPause.
            old.SaveState(state);
            TearDown(old);
            var activity = Create(old.GetType());
            activity.Intent = old.Intent;
            activity.NoHistory = old.NoHistory;
            Stack[index] = activity;
            activity.PerformCreate(state);
            if (wasTop)
            {
                activity.PerformStart();
                activity.PerformResume();
            }
        }

        // Takes the activities from the index up off the stack, pausing the one on screen; the caller tears them down
        // after the activity that replaces them has resumed, as Android does.
        private static List<Activity> PopFrom(int index)
        {
            if (index >= Stack.Count)
            {
                return new List<Activity>();
            }

            if (Top.LifeState == Activity.Resumed)
            {
                Top.PerformPause();
            }

            var leaving = Stack.Skip(index).Reverse().ToList();
            Stack.RemoveRange(index, Stack.Count - index);
            return leaving;
        }

        private static void TearDown(List<Activity> activities)
        {
            foreach (var activity in activities)
            {
                TearDown(activity);
            }
        }

        private static void Resume(Activity activity, Intent newIntent = null)
        {
            if (activity.LifeState == Activity.Resumed && newIntent != null)
            {
                activity.PerformPause();
            }

            if (newIntent != null)
            {
                activity.PerformNewIntent(newIntent);
            }

            if (activity.LifeState < Activity.Started)
            {
                activity.PerformStart();
            }

            if (activity.LifeState < Activity.Resumed)
            {
                activity.PerformResume();
            }
        }

        private static void TearDown(Activity activity)
        {
            activity.IsFinishing = true;
            if (activity.LifeState == Activity.Resumed)
            {
                activity.PerformPause();
            }

            if (activity.LifeState == Activity.Started)
            {
                activity.PerformStop();
            }

            if (activity.LifeState >= Activity.Created)
            {
                activity.PerformDestroy();
            }
        }

        private static Activity Create(Type type)
        {
            const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            try
            {
                if (type.GetConstructor(Any, null, Type.EmptyTypes, null) is ConstructorInfo plain)
                {
                    return (Activity)plain.Invoke(null);
                }

                var xamarin = type.GetConstructor(Any, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null)
                    ?? throw new InvalidOperationException($"{type.FullName} has neither a parameterless nor an (IntPtr, JniHandleOwnership) constructor.");
                return (Activity)xamarin.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
