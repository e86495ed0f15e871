// The screen as plain text for the host: one line per visible view that has an id or shows something, indented by depth.
using System.Text;
using Android.App;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    internal static class ScreenText
    {
        public static string Render(IReadOnlyList<string> toasts, IReadOnlyList<string> intents, int browserMark, int launcherMark)
        {
            var text = new StringBuilder();
            var activity = ActivityStack.Top;
            if (activity == null)
            {
                text.AppendLine("(no activity)");
            }
            else
            {
                var bar = (activity as AndroidX.AppCompat.App.AppCompatActivity)?.SupportActionBar;
                text.Append("activity: ").Append(activity.GetType().Name);
                if (!string.IsNullOrEmpty(activity.Title))
                {
                    text.Append(' ').Append(Quote(activity.Title));
                }

                text.AppendLine(bar?.HomeAsUp == true ? " (up)" : string.Empty);
                View(text, activity.Content, 0);
                foreach (var window in WindowStack.Over(activity))
                {
                    Window(text, window);
                }
            }

            foreach (var toast in toasts)
            {
                text.Append("toast: ").AppendLine(Quote(toast));
            }

            foreach (var intent in intents)
            {
                text.Append("intent: ").AppendLine(intent);
            }

            foreach (var address in Microsoft.Maui.ApplicationModel.Browser.Opened.Skip(browserMark))
            {
                text.Append("browser: ").AppendLine(address);
            }

            foreach (var address in Microsoft.Maui.ApplicationModel.Launcher.Opened.Skip(launcherMark))
            {
                text.Append("launcher: ").AppendLine(address);
            }

            var menu = activity?.OptionsMenu?.VisibleItems.Select(i => i.Title).ToList();
            if (menu?.Count > 0)
            {
                text.Append("menu: ").AppendLine(string.Join(" | ", menu));
            }

            return text.ToString();
        }

        public static string Quote(string value) => "\"" + value.Replace("\r", string.Empty).Replace("\n", "\\n") + "\"";

        private static void Window(StringBuilder text, Java.Lang.Object window)
        {
            if (window is PopupWindow popup)
            {
                text.AppendLine("popup:");
                View(text, popup.ContentView, 1);
                return;
            }

            var dialog = (Dialog)window;
            text.Append("dialog:");
            if (!string.IsNullOrEmpty(dialog.Title))
            {
                text.Append(' ').Append(Quote(dialog.Title));
            }

            text.AppendLine();
            var alert = dialog as AlertDialog;
            if (!string.IsNullOrEmpty(alert?.Message))
            {
                text.Append("  ").AppendLine(Quote(alert.Message));
            }

            View(text, dialog.Content, 1);
            if (alert?.Buttons.Any() == true)
            {
                text.Append("  buttons: ").AppendLine(string.Join(" ", alert.Buttons.Select(b => "[" + b.Text + "]")));
            }
        }

        private static void View(StringBuilder text, View view, int depth)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                return;
            }

            var id = view.IdName;
            var shown = view.ScreenText;
            var printed = id != null || shown != null;
            if (printed)
            {
                text.Append(' ', depth * 2).Append(view.ScreenName);
                if (id != null)
                {
                    text.Append(" #").Append(id);
                }

                if (shown != null)
                {
                    text.Append(' ').Append(shown);
                }

                text.AppendLine(view.Enabled ? string.Empty : " (disabled)");
            }

            var inner = printed ? depth + 1 : depth;
            if (view.ScreenRows is IReadOnlyList<View> rows)
            {
                for (var i = 0; i < rows.Count; i++)
                {
                    text.Append(' ', inner * 2).Append("- [").Append(i).AppendLine("]");
                    View(text, rows[i], inner + 1);
                }

                return;
            }

            foreach (var child in view.ScreenChildren)
            {
                View(text, child, inner);
            }
        }
    }
}
