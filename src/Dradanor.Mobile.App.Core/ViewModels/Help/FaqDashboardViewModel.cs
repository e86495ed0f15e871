/*
 * Hosts the FAQ list and FAQ text view models side by side inside one screen. Both are built
 * through the IoC container at construction. Update refreshes only the list. LoadFaqText fills the
 * text model in place instead of navigating.
 */
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;

using MvvmCross;

using MvvmCross.Navigation;
using MvvmCross.ViewModels;

using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ViewModels.ViewModelObjects;

namespace Dradanor.Mobile.App.Core.ViewModels.Help
{
    public class FaqDashboardViewModel : BaseViewModel
    {
        private FaqViewModel _faqViewModel;
        private FaqTextViewModel _faqTextViewModel;

        public FaqDashboardViewModel(IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth) : base(aggregateService, appSession, navigationService, webAuth)
        {
            // The container resolves each child's constructor dependencies.
            FaqViewModel = Mvx.IoCProvider.IoCConstruct<FaqViewModel>();
            FaqTextViewModel = Mvx.IoCProvider.IoCConstruct<FaqTextViewModel>();
        }

        public FaqViewModel FaqViewModel
        {
            get => _faqViewModel;
            set
            {
                _faqViewModel = value;
                RaisePropertyChanged(() => FaqViewModel);
            }
        }
        public FaqTextViewModel FaqTextViewModel
        {
            get => _faqTextViewModel;
            set
            {
                _faqTextViewModel = value;
                RaisePropertyChanged(() => FaqTextViewModel);
            }
        }

        public async Task Update()
        {
            // Loads only the FAQ list; the text child keeps its current heading and text.
            await FaqViewModel.Update();
        }
        /// <summary>
        /// Calls Prepare directly on the embedded child, so the text shows in this screen.
        /// FaqViewModel.ShowFaqText instead navigates to a new screen.
        /// </summary>
        public void LoadFaqText(string heading, string body)
        {
            FaqTextViewModelObject faqTextViewModelObject = new FaqTextViewModelObject()
            {
                Heading = heading,
                Text = body,
            };

            FaqTextViewModel.Prepare(faqTextViewModelObject);
        }
    }
}
