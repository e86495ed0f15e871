// Stand-in for MvvmCross's start (splash) activity: makes sure the setup has run, shows its layout, then runs the app start once per setup (MvvmCross is not served here).
using Android.OS;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxStartActivity : MvxActivity
    {
        private readonly int _resourceId;

        protected MvxStartActivity(int resourceId = 0)
        {
            _resourceId = resourceId;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            MvxAndroidSetup.EnsureInitialized(GetType().Assembly);
            base.OnCreate(savedInstanceState);
            if (_resourceId != 0)
            {
                SetContentView(_resourceId);
            }
        }

        protected override async void OnResume()
        {
            base.OnResume();
            if (!MvxAndroidSetup.TryMarkAppStarted())
            {
                Finish();
                return;
            }

            await Mvx.IoCProvider.Resolve<IMvxAppStart>().StartAsync();
        }
    }
}
