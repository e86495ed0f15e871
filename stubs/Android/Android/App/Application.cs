// Stand-in for Android.App.Application: the app's process-wide context, created by the host device before any activity.
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        private static Application _current;

        public Application()
        {
            _current = this;
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            _current = this;
        }

        public static Context Context => Current;

        internal static Application Current
        {
            // With no Application yet, a plain one is made on first use, where Android creates it
            // before anything runs.
            get => _current ??= new Application();
            set => _current = value;
        }

        public virtual void OnCreate()
        {
        }
    }
}
