// Stand-in for MvvmCross's navigation service: builds, prepares and initializes the view model, then asks the registered presenter to show it; no URI routes exist here, so path navigation shows nothing (MvvmCross is not served here).
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    public class MvxNavigationService : IMvxNavigationService
    {
        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel
        {
            var viewModel = (TViewModel)Mvx.IoCProvider.IoCConstruct(typeof(TViewModel));
            return Show(typeof(TViewModel), viewModel, presentationBundle, cancellationToken);
        }

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>
        {
            var viewModel = (TViewModel)Mvx.IoCProvider.IoCConstruct(typeof(TViewModel));
            viewModel.Prepare(param);
            return Show(typeof(TViewModel), viewModel, presentationBundle, cancellationToken);
        }

        public Task<bool> Navigate<TParameter>(string path, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(false);
        }

        public async Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
        {
            return !Mvx.IoCProvider.TryResolve<IMvxViewPresenter>(out var presenter) || await presenter.Close(viewModel);
        }

        /// <summary>
        /// No WillNavigate or DidNavigate events are raised around this show, unlike MvvmCross's
        /// navigation service.
        /// </summary>
        private static async Task<bool> Show(Type viewModelType, IMvxViewModel viewModel, IMvxBundle presentationBundle, CancellationToken cancellationToken)
        {
            await viewModel.Initialize();
            if (cancellationToken.IsCancellationRequested)
            {
                return false;
            }

            var request = new MvxViewModelRequest(viewModelType, viewModel, presentationBundle?.Data ?? new Dictionary<string, string>());
            return !Mvx.IoCProvider.TryResolve<IMvxViewPresenter>(out var presenter) || await presenter.Show(request);
        }
    }
}
