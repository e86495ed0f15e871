// Stand-in for MvvmCross's navigation service interface (MvvmCross is not served here).
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// Declares only part of MvvmCross's interface; ChangePresentation, for one, is absent here.
    /// </summary>
    public interface IMvxNavigationService
    {
        Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel;

        Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>;

        Task<bool> Navigate<TParameter>(string path, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);

        Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default);
    }
}
