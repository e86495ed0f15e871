// Stand-in for Android.Content.Context: system services, resources, preferences, files and starting activities on this machine's device.
using Android.Content.PM;
using Android.Content.Res;
using AndroidHost;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";
        internal const string LayoutInflaterService = "layout_inflater";
        internal const string TelephonyService = "phone";
        internal const string WindowService = "window";

        private Views.LayoutInflater _inflater;

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Context ApplicationContext => App.Application.Current;

        public PackageManager PackageManager => DevicePackageManager.Instance;

        public string PackageName => Device.PackageName;

        public Resources Resources => Resources.Shared;

        public AssetManager Assets => AssetManager.Shared;

        public Java.IO.File FilesDir => new Java.IO.File(Directory.CreateDirectory(Path.Combine(Device.DataDirectory, "files")).FullName);

        public Java.IO.File CacheDir => new Java.IO.File(Directory.CreateDirectory(Path.Combine(Device.DataDirectory, "cache")).FullName);

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            return name switch
            {
                LayoutInflaterService => _inflater ??= new Views.LayoutInflater(this),
                InputMethodService => Views.InputMethods.InputMethodManager.Instance,
                LocationService => Locations.LocationManager.Instance,
                TelephonyService => Telephony.TelephonyManager.Instance,
                WindowService => WindowManagerImpl.Instance,
                _ => null
            };
        }

        /// <summary>
        /// This launches whatever the flags are, whereas on Android starting an activity from a
        /// non-activity context without NewTask throws.
        /// </summary>
        public virtual void StartActivity(Intent intent) => ActivityStack.Launch(intent);

        public string GetString(int resId) => Resources.GetString(resId);

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);

        internal App.Activity FindActivity()
        {
            var context = this;
            while (context is ContextWrapper wrapper && context is not App.Activity)
            {
                context = wrapper.BaseContext;
            }

            return context as App.Activity;
        }
    }
}
