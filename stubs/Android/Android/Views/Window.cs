// Stand-in for Android.Views.Window: records the flags an activity sets on its window.
namespace Android.Views
{
    public abstract class Window : Java.Lang.Object
    {
        internal WindowManagerFlags Flags { get; private set; }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
    }
}
