// Stand-in for MvvmCross's Android setup for one application class (MvvmCross is not served here).
using MvvmCross.IoC;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup
        where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider)
        {
            return new TApplication();
        }
    }
}
