// Stand-in for Java.Lang.Object, the base of every Android object (no Java VM here: the handle is only kept).
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject
    {
        public Object()
        {
        }

        protected Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(int value) => new BoxedValue(value);

        public static implicit operator Object(string value) => value == null ? null : new String(value);
    }
}
