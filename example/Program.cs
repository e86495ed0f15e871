// The host's part (what Android does): starts the app's [Application] and launcher activity on the Android stand-in,
// prints the screen, then takes one user action per input line and prints the screen again.
using Android.App;
using Android.Runtime;
using AndroidHost;

var app = typeof(Dradanor.Mobile.App.Droid.Setup).Assembly;
// The application object is created through its (IntPtr, JniHandleOwnership) constructor with a
// zero handle and started before the launcher activity.
Device.Start((Application)Activator.CreateInstance(Device.FindApplication(app), IntPtr.Zero, JniHandleOwnership.DoNotTransfer));
Device.StartActivity(Device.FindLauncherActivity(app));
Console.WriteLine(Device.Screen());

const string Help = "actions: tap <id or text> [n] | type <id> <text> | pick <id> <n> | menu <title> | up | back | quit";
Console.WriteLine(Help);

string line;
while ((line = Console.ReadLine()) != null)
{
    // Splitting in at most two parts keeps the first word as the action and passes the remaining
    // text whole as its argument.
    var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }

    var rest = words.Length > 1 ? words[1] : string.Empty;
    try
    {
        switch (words[0])
        {
            case "tap":
                var last = rest.LastIndexOf(' ');
                // A trailing number is passed apart: "tap OK 2" gives Tap("OK", 2), while "tap
                // Sign in" (not a number) and "tap 5" (no text before it, so last is -1) pass the
                // whole text.
                if (last > 0 && int.TryParse(rest[(last + 1)..], out var n))
                {
                    Device.Tap(rest[..last], n);
                }
                else
                {
                    Device.Tap(rest);
                }

                break;
            case "type":
                var typed = rest.Split(' ', 2);
                Device.Type(typed[0], typed.Length > 1 ? typed[1] : string.Empty);
                break;
            case "pick":
                var picked = rest.Split(' ', 2);
                // A missing or non-numeric index throws here and is reported by the catch below.
                Device.Pick(picked[0], int.Parse(picked[1]));
                break;
            case "menu":
                Device.ChooseMenuItem(rest);
                break;
            case "up":
                Device.Up();
                break;
            case "back":
                Device.Back();
                break;
            case "quit":
                return;
            default:
                Console.WriteLine(Help);
                // An unknown action prints the help again and skips reprinting the screen.
                continue;
        }
    }
    catch (Exception ex)
    {
        Console.WriteLine($"error: {ex.Message}");
    }

    Console.WriteLine(Device.Screen());
}
