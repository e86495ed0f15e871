// Stand-in for MvvmCross's view-model interface with a navigation parameter (MvvmCross is not served here).
namespace MvvmCross.ViewModels
{
    public interface IMvxViewModel<in TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }
}
