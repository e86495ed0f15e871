// Stand-in for MvvmCross's app start: runs the application's Startup, then navigates to the first view model (MvvmCross is not served here).
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        private readonly IMvxApplication _application;

        public MvxAppStart(IMvxApplication application)
        {
            _application = application;
        }

        public async Task StartAsync()
        {
            await _application.Startup();
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<TViewModel>();
        }
    }
}
