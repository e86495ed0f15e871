// Stand-in for Android.Runtime.IJavaObject (a .NET object backed by a Java one).
namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}
