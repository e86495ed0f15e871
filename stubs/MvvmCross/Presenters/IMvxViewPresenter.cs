// Stand-in for MvvmCross's view presenter interface: the platform shows and closes the view of a view model (MvvmCross is not served here).
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    /// <summary>
    /// Declares only Show and Close, unlike MvvmCross's presenter interface, which also has
    /// ChangePresentation.
    /// </summary>
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);

        Task<bool> Close(IMvxViewModel viewModel);
    }
}
