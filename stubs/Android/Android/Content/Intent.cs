// Stand-in for Android.Content.Intent: an activity of the app to start (by type) or a request for another app (by action).
using Android.OS;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionInsert = "android.intent.action.INSERT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Net.Uri uri)
            : this(action)
        {
            Data = uri;
        }

        /// <summary>
        /// The context is ignored here; Android takes the component's package from it.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public string Action { get; set; }

        public Net.Uri Data { get; set; }

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public Bundle Extras { get; } = new Bundle();

        internal Type ComponentType { get; }

        internal Intent Target { get; private set; }

        public static Intent CreateChooser(Intent target, string title)
        {
            // The target is kept in a property, not among Extras as Android's EXTRA_INTENT.
            var chooser = new Intent(ActionChooser) { Target = target };
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public Intent SetType(string type)
        {
            // Data stays set here, whereas Android's SetType clears any data set earlier.
            Type = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            Extras.PutString(name, value);
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            Extras.PutStringArray(name, value);
            return this;
        }

        public string GetStringExtra(string name) => Extras.GetString(name);

        public string[] GetStringArrayExtra(string name) => Extras.GetStringArray(name);

        public bool HasExtra(string name) => Extras.ContainsKey(name);

        public override string ToString()
        {
            var parts = new List<string> { ComponentType?.Name ?? Action };
            if (Data != null)
            {
                parts.Add(Data.ToString());
            }

            if (Type != null)
            {
                parts.Add(Type);
            }

            if (Extras.KeySet().Count > 0)
            {
                parts.Add("{" + Extras + "}");
            }

            if (Target != null)
            {
                parts.Add("-> " + Target);
            }

            return string.Join(" ", parts);
        }
    }
}
