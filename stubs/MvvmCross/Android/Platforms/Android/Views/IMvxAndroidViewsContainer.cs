// Stand-in for MvvmCross's Android views container interface: hands view models to the activities started for them (MvvmCross is not served here).
using Android.Content;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views
{
    public interface IMvxAndroidViewsContainer : IMvxViewsContainer
    {
        Intent GetIntentFor(Type viewType, IMvxViewModel viewModel);

        IMvxViewModel Load(Intent intent, Type viewType);
    }
}
