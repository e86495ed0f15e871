// Stand-in for Android.Runtime.Extensions: with no Java VM, a Java cast is a .NET cast.
namespace Android.Runtime
{
    public static class Extensions
    {
        /// <summary>
        /// An object of another type gives null here, where Xamarin's JavaCast throws
        /// InvalidCastException.
        /// </summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance)
            where TResult : class, IJavaObject
        {
            return instance as TResult;
        }
    }
}
