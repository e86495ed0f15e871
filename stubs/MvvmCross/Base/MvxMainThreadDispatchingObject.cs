// Stand-in for MvvmCross's main-thread dispatching base: the app has one thread here, so actions run at once (MvvmCross is not served here).
namespace MvvmCross.Base
{
    public abstract class MvxMainThreadDispatchingObject
    {
        protected void InvokeOnMainThread(Action action)
        {
            action();
        }
    }
}
