// Stand-in for the phone and its user (host-facing, not an Android API): starts the app, acts on the screen on the UI thread and reads it as text.
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;

namespace AndroidHost
{
    public static class Device
    {
        private static readonly List<string> Toasts = new List<string>();
        private static readonly List<string> Intents = new List<string>();
        private static int _browserMark;
        private static int _launcherMark;

        // Where preferences and the app's files live: DRADANOR_DEVICE_DIR, default <temp>/dradanor-device.
        public static string DataDirectory { get; set; } = Environment.GetEnvironmentVariable("DRADANOR_DEVICE_DIR") is { Length: > 0 } directory
            ? directory
            : Path.Combine(Path.GetTempPath(), "dradanor-device");

        // The app's Android resources (layout/, values/, menu/, ...), copied beside the program.
        public static string ResourcesDirectory { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static string PackageName { get; set; } = Assembly.GetEntryAssembly()?.GetName().Name?.ToLowerInvariant() ?? "app";

        // The UI thread is idle once no work has arrived for this long (ten times as long while async void methods are pending).
        public static TimeSpan QuietPeriod { get; set; } = TimeSpan.FromMilliseconds(300);

        public static TimeSpan ActionTimeout { get; set; } = TimeSpan.FromSeconds(30);

        public static Application Application => Application.Current;

        public static Activity CurrentActivity => ActivityStack.Top;

        // The manifest's launcher activity: the one marked [Activity(MainLauncher = true)].
        public static Type FindLauncherActivity(Assembly assembly) =>
            assembly.GetTypes().SingleOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
            ?? throw new InvalidOperationException($"No [Activity(MainLauncher = true)] in {assembly.GetName().Name}.");

        // The manifest's application class: the one marked [Application], if any.
        public static Type FindApplication(Assembly assembly) =>
            assembly.GetTypes().SingleOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null);

        public static void Start(Application application) => Act(() =>
        {
            Application.Current = application;
            Microsoft.Maui.Authentication.WebAuthenticator.BrowserOpened = ActivityStack.Cover;
            Microsoft.Maui.Authentication.WebAuthenticator.BrowserClosed = ActivityStack.Uncover;
            application.OnCreate();
        });

        public static void StartActivity(Type activityType) => Act(() => ActivityStack.Launch(new Intent(Application.Current, activityType).AddFlags(ActivityFlags.NewTask)));

        // Taps the view with this id name; else, in a dialog, the button with this text; else a view showing this text.
        public static void Tap(string name) => Tap(name, 0);

        // As Tap, the n-th match in screen order (e.g. the same id in the n-th list row).
        public static void Tap(string name, int index) => Act(() =>
        {
            var window = WindowStack.Over(ActivityStack.Top).LastOrDefault();
            var views = VisibleViews(RootOf(window)).ToList();
            var target = views.Where(v => v.IdName == name).ElementAtOrDefault(index);
            if (target == null && window is AlertDialog alert && alert.Buttons.Where(b => b.Text == name).ElementAtOrDefault(index) is var button && button.Text != null)
            {
                alert.Click(button.Which);
                return;
            }

            var texts = views.Where(v => v is TextView text && text.Text == name).ToList();
            target ??= texts.Where(v => v.HasClickHandlers || v is Button).Concat(texts).ElementAtOrDefault(index)
                ?? throw new InvalidOperationException($"Nothing named '{name}' to tap on the screen.");
            if (target.Enabled)
            {
                target.PerformClick();
            }
        });

        // Types text into the view with this id name (an edit text, or a date picker as yyyy-MM-dd).
        public static void Type(string idName, string text) => Act(() =>
        {
            switch (FindView(idName))
            {
                case DatePicker picker:
                    var date = DateTime.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                    picker.UpdateDate(date.Year, date.Month - 1, date.Day);
                    break;
                case TextView field when field.Enabled:
                    field.RequestFocus();
                    field.Text = text;
                    break;
                case TextView:
                    break;
                default:
                    throw new InvalidOperationException($"#{idName} does not take text.");
            }
        });

        // Picks an item: a list row, a spinner entry, a suggestion, a pager page or a map marker.
        public static void Pick(string idName, int position) => Act(() =>
        {
            switch (FindView(idName))
            {
                case AbsSpinner spinner:
                    spinner.SetSelection(position);
                    break;
                case AdapterView list:
                    list.PerformRowClick(position);
                    break;
                case AutoCompleteTextView field:
                    field.PickSuggestion(position);
                    break;
                case ViewPager pager:
                    pager.CurrentItem = position;
                    break;
                case PagerTitleStrip strip:
                    ((ViewPager)strip.ParentGroup).CurrentItem = position;
                    break;
                case Android.Gms.Maps.MapView map:
                    map.Map.ClickInfoWindow(position);
                    break;
                default:
                    throw new InvalidOperationException($"#{idName} has nothing to pick.");
            }
        });

        public static void ChooseMenuItem(string title) => Act(() =>
        {
            var activity = Current();
            if (activity.OptionsMenu == null)
            {
                activity.BuildOptionsMenu();
            }

            var item = activity.OptionsMenu?.VisibleItems.FirstOrDefault(i => i.Title == title)
                ?? throw new InvalidOperationException($"No menu item '{title}'.");
            activity.SelectOptionsItem(item);
        });

        // The action bar's home (up) button.
        public static void Up() => Act(() =>
        {
            var activity = Current();
            var bar = (activity as AndroidX.AppCompat.App.AppCompatActivity)?.SupportActionBar;
            if (bar == null || !(bar.HomeAsUp || bar.HomeButton))
            {
                throw new InvalidOperationException("The action bar has no home button.");
            }

            activity.SelectOptionsItem(new Android.Views.MenuItem(Android.Resource.Id.Home, 0, string.Empty));
        });

        // The back key: closes the top dialog (if cancelable) or popup, then an open drawer, else goes to the activity.
        public static void Back() => Act(() =>
        {
            var activity = Current();
            switch (WindowStack.Over(activity).LastOrDefault())
            {
                case Dialog dialog:
                    if (dialog.Cancelable)
                    {
                        dialog.Cancel();
                    }

                    return;
                case PopupWindow popup:
                    popup.Dismiss();
                    return;
            }

            var drawer = VisibleViews(activity.Content).OfType<AndroidX.DrawerLayout.Widget.DrawerLayout>().FirstOrDefault(d => d.IsAnyDrawerOpen);
            if (drawer != null)
            {
                drawer.CloseDrawers();
                return;
            }

            activity.OnBackPressed();
        });

        // Runs an action on the UI thread, then runs until idle.
        public static void Run(Action action)
        {
            UiLoop.Instance.Post(action);
            RunUntilIdle(ActionTimeout);
        }

        public static void RunUntilIdle(TimeSpan maxWait) => UiLoop.Instance.Pump(maxWait, QuietPeriod, QuietPeriod * 10);

        // The current activity's visible views, then its open dialogs and popups, what was toasted or opened
        // since the last action, and the options menu.
        public static string Screen()
        {
            string text = null;
            UiLoop.Instance.Post(() => text = ScreenText.Render(Toasts, Intents, _browserMark, _launcherMark));
            UiLoop.Instance.Pump(ActionTimeout, TimeSpan.Zero, TimeSpan.Zero);
            return text;
        }

        // Closes every activity and window and forgets queued work (the app's own static state is not touched).
        public static void Reset()
        {
            UiLoop.Instance.Clear();
            Run(() =>
            {
                ActivityStack.Clear();
                WindowStack.CloseAll();
            });
            UiLoop.Instance.Clear();
            Application.Current = null;
            SharedPreferences.Forget();
            Toasts.Clear();
            Intents.Clear();
        }

        internal static void RecordToast(string text) => Toasts.Add(text);

        internal static void RecordIntent(Intent intent) => Intents.Add(intent.ToString());

        internal static IEnumerable<View> VisibleViews(View root)
        {
            if (root == null || root.Visibility != ViewStates.Visible)
            {
                yield break;
            }

            yield return root;
            foreach (var child in root.ScreenRows ?? root.ScreenChildren)
            {
                foreach (var view in VisibleViews(child))
                {
                    yield return view;
                }
            }
        }

        internal static View RootOf(Java.Lang.Object window) => window switch
        {
            Dialog dialog => dialog.Content,
            PopupWindow popup => popup.ContentView,
            _ => Current().Content
        };

        private static Activity Current() => ActivityStack.Top ?? throw new InvalidOperationException("No activity is on the screen.");

        private static View FindView(string idName)
        {
            var root = RootOf(WindowStack.Over(ActivityStack.Top).LastOrDefault());
            return VisibleViews(root).FirstOrDefault(v => v.IdName == idName) ?? throw new InvalidOperationException($"No view #{idName} on the screen.");
        }

        private static void Act(Action action)
        {
            Toasts.Clear();
            Intents.Clear();
            _browserMark = Microsoft.Maui.ApplicationModel.Browser.Opened.Count;
            _launcherMark = Microsoft.Maui.ApplicationModel.Launcher.Opened.Count;
            Run(action);
        }
    }
}
