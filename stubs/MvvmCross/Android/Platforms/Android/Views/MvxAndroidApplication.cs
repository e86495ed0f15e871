// Stand-in for MvvmCross's Android application class: registers the app's setup and runs it when Android creates the application (MvvmCross is not served here).
using Android.App;
using Android.Runtime;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public class MvxAndroidApplication<TMvxAndroidSetup, TApplication> : Application
        where TMvxAndroidSetup : MvxAndroidSetup<TApplication>, new()
        where TApplication : class, IMvxApplication, new()
    {
        public MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            MvxAndroidSetup.RegisterSetupType<TMvxAndroidSetup>();
            MvxAndroidSetup.EnsureInitialized(GetType().Assembly);
        }
    }
}
