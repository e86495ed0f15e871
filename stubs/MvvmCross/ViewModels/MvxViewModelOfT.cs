// Stand-in for MvvmCross's view-model base with a navigation parameter (MvvmCross is not served here).
namespace MvvmCross.ViewModels
{
    public abstract class MvxViewModel<TParameter> : MvxViewModel, IMvxViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }
}
