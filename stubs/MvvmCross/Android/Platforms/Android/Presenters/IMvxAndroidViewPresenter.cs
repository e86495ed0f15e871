// Stand-in for MvvmCross's Android view presenter interface (MvvmCross is not served here).
using MvvmCross.Presenters;

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }
}
