// Stand-in for MvvmCross's views container interface: which view shows which view model (MvvmCross is not served here).
namespace MvvmCross.Views
{
    public interface IMvxViewsContainer
    {
        void Add(Type viewModelType, Type viewType);

        Type GetViewType(Type viewModelType);

        Type GetViewModelType(Type viewType);
    }
}
