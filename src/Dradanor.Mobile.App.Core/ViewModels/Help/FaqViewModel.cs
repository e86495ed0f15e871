/*
 * Loads the FAQ sections from the help service and exposes them together with a section count. It
 * announces each load result through a DataLoadedMessage and navigates to FaqTextViewModel to show
 * one entry.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.Models.Help;
using Dradanor.Mobile.App.Core.ViewModels.ViewModelObjects;
using MvvmCross.Navigation;

namespace Dradanor.Mobile.App.Core.ViewModels.Help
{
    public class FaqViewModel : BaseViewModel
    {
        private readonly IHelpService _helpService;

        private int _sectionCount;
        private List<HelpSection> _helpSections;

        public FaqViewModel(IHelpService helpService, IAggregateService aggregateService, AppSession appSession,
            IMvxNavigationService navigationService, IWebAuth webAuth) : base(aggregateService, appSession,
            navigationService, webAuth)
        {
            _helpService = helpService.ThrowIfNull(nameof(helpService));
        }

        public async Task Update()
        {
            // The finally block clears IsBusy even when the load throws.
            IsBusy = true;
            try
            {
                var response = await _helpService.GetHelpSections();
                // A null response leaves HelpSections null. The message reports success whenever
                // the list is non-null, even if it is empty.
                HelpSections = response?.HelpModels;
                Messenger.Publish(new DataLoadedMessage(this, HelpSections != null));
            }
            catch (Exception)
            {
                // Any exception is absorbed: the sections are cleared and a failure message is
                // published.
                HelpSections = null;
                Messenger.Publish(new DataLoadedMessage(this, false));
            }
            finally
            {
                IsBusy = false;
            }
        }

        public void ShowFaqText(string heading, string text)
        {
            FaqTextViewModelObject faqTextViewModelObject = new FaqTextViewModelObject()
            {
                Heading = heading,
                Text = text,
            };

            // The text view model receives the object through its Prepare.
            NavigationService.Navigate<FaqTextViewModel, FaqTextViewModelObject>(faqTextViewModelObject);
        }

        public int SectionCount
        {
            get => _sectionCount;
            set
            {
                _sectionCount = value;
                RaisePropertyChanged(() => SectionCount);
            }
        }
        public List<HelpSection> HelpSections
        {
            get => _helpSections;
            set
            {
                _helpSections = value;
                // SectionCount is updated before the HelpSections notification, so bindings see a
                // matching count. Null gives 0, and 5 sections give 5.
                SectionCount = _helpSections?.Count ?? 0;
                RaisePropertyChanged(() => HelpSections);
            }
        }
    }
}
