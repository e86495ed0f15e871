// Stand-in for MvvmCross's fragment view interface (MvvmCross is not served here).
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    public interface IMvxFragmentView
    {
        IMvxViewModel ViewModel { get; set; }
    }
}
