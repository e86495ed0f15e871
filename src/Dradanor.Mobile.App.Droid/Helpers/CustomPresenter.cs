/*
 * Routes view-model navigation into sections of the main view. A request maps to a section when
 * its view model is a BaseViewModel and its type has a section. If MainView is the current
 * activity, the section is shown in it directly. Otherwise the section and view model are saved,
 * MainView is started, and MainView later calls ShowPendingSection to show them. Requests with no
 * section go to the standard MvvmCross presenter.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Android.Content;
using Dradanor.Mobile.App.Core.ViewModels;
using Dradanor.Mobile.App.Droid.Views.Main;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Droid.Helpers
{
    public class CustomPresenter : MvxAndroidViewPresenter, ICustomPresenter
    {
        /// <summary>
        /// Set together when MainView must be started and cleared once shown. Only one pending
        /// request is kept, so a second one arriving before MainView shows replaces the first.
        /// </summary>
        private BaseViewModel.Section? _pendingSection;
        private IMvxViewModel _pendingViewModel;

        public CustomPresenter(IEnumerable<Assembly> viewAssemblies)
            : base(viewAssemblies)
        {
        }

        public override Task<bool> Show(MvxViewModelRequest request)
        {
            if (!(request.ViewModelInstance is BaseViewModel viewModel) || !TryGetSection(viewModel, request.ViewModelType, out var section))
            {
                return base.Show(request);
            }

            if (CurrentActivity is MainView mainView)
            {
                mainView.RunOnUiThread(() => mainView.ShowSection(section, viewModel));
                return Task.FromResult(true);
            }

            _pendingSection = section;
            _pendingViewModel = viewModel;
            // ClearTop with SingleTop brings back an existing MainView in the task instead of
            // stacking a new instance.
            var intent = new Intent(CurrentActivity, typeof(MainView)).AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            // The activity is started on the UI thread, and true is returned without waiting for
            // it.
            CurrentActivity.RunOnUiThread(() => CurrentActivity.StartActivity(intent));
            return Task.FromResult(true);
        }

        public void ShowPendingSection(MainView mainView)
        {
            if (_pendingSection is BaseViewModel.Section section)
            {
                _pendingSection = null;
                mainView.ShowSection(section, _pendingViewModel);
                _pendingViewModel = null;
            }
        }

        private static bool TryGetSection(BaseViewModel viewModel, Type viewModelType, out BaseViewModel.Section section)
        {
            try
            {
                // A view model type with no section throws KeyNotFoundException, which is turned
                // into false here.
                section = viewModel.GetSectionForViewModelType(viewModelType);
                return true;
            }
            catch (KeyNotFoundException)
            {
                section = BaseViewModel.Section.Unknown;
                return false;
            }
        }
    }
}
