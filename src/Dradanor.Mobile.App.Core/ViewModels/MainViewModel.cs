/*
 * A view model for the main screen. Once the inherited initialization finishes it builds the menu.
 * It opens a chosen saved provider on the provider detail screen, and it passes the terms title
 * and body through from GeneralPresenter for binding.
 */
using System;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Humanizer;
using Microsoft.Extensions.Logging;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.Providers;
using Dradanor.Mobile.App.Core.Utils;
using Dradanor.Mobile.App.Core.ViewModels.Providers;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Core.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        public MainViewModel(IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth) : base(aggregateService, appSession, navigationService, webAuth) { }

        public override async Task Initialize()
        {
            // The base setup is awaited first, so the menu is built only after the inherited
            // initialization has finished.
            await base.Initialize();

            BuildMenu();
        }

        public void ShowSavedProvider(ProviderModel provider)
        {
            NavigationService.Navigate<ProviderDetailViewModel, ProviderModel>(provider);
        }

        public string TermsTitle => GeneralPresenter.TermsTitle;

        public string TermsBody => GeneralPresenter.TermsBody;
    }
}
