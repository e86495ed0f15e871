// Stand-in for MvvmCross's holder of a .NET object where Android wants a Java object (a view's Tag, an adapter item) (MvvmCross is not served here).
namespace MvvmCross.Platforms.Android
{
    public class MvxJavaContainer<T> : Java.Lang.Object
    {
        public MvxJavaContainer(T theObject)
        {
            Object = theObject;
        }

        public T Object { get; }
    }
}
