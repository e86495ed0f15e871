// Stand-in for MvvmCross's application base: type scanning and the app start registration (MvvmCross is not served here).
namespace MvvmCross.ViewModels
{
    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        public virtual Task Startup()
        {
            return Task.CompletedTask;
        }

        protected IEnumerable<Type> CreatableTypes()
        {
            return GetType().Assembly.CreatableTypes();
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>(this));
        }
    }
}
