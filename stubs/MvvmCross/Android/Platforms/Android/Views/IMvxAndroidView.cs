// Stand-in for MvvmCross's Android activity view interface (MvvmCross is not served here).
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public interface IMvxAndroidView
    {
        IMvxViewModel ViewModel { get; set; }
    }
}
