/*
 * Wraps a single child view model, chosen by WrapperType, so that one screen can host provider
 * search or urgent care. Prepare records the type and builds only the matching child through the
 * IoC container. GetCurrentViewModel returns that child for the recorded type.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.ViewModels.Providers;
using Dradanor.Mobile.App.Core.ViewModels.UrgentCare;

using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;



namespace Dradanor.Mobile.App.Core.ViewModels.Helpers
{
    public class WrapperViewModel : BaseViewModel, MvvmCross.ViewModels.IMvxViewModel<WrapperType>
    {
        public WrapperViewModel(IAggregateService aggregateService, AppSession appSession, 
            IMvxNavigationService navigationService, IWebAuth webAuth) 
            : base(aggregateService, appSession, navigationService, webAuth)
        {
        }

        public void Prepare(WrapperType parameter)
        {
            // The type is stored before initializing, because InitializeViewModel switches on
            // CurrentType.
            CurrentType = parameter;
            InitializeViewModel();
        }

        private void InitializeViewModel()
        {
            switch (CurrentType)
            {
                case WrapperType.ProviderSearch:
                    ProviderSearchViewModel = Mvx.IoCProvider.IoCConstruct<ProviderSearchViewModel>();
                    break;
                case WrapperType.UrgentCare:
                    UrgentCareViewModel = Mvx.IoCProvider.IoCConstruct<UrgentCareViewModel>();
                    break;
                // Other types build no child, so both child properties stay null.
                default:
                    break;
            }
        }

        /// <summary>
        /// The setter is public. Changing the type after Prepare does not build the other child, so
        /// GetCurrentViewModel can return null.
        /// </summary>
        public WrapperType CurrentType { get; set; }

        public ProviderSearchViewModel ProviderSearchViewModel { get; set; }
        public UrgentCareViewModel UrgentCareViewModel { get; set; }

        /// <summary>
        /// Returns null for types without a child, or when the matching child was never built.
        /// </summary>
        public BaseViewModel GetCurrentViewModel()
        {
            switch (CurrentType)
            {
                case WrapperType.ProviderSearch:
                    return ProviderSearchViewModel;
                case WrapperType.UrgentCare:
                    return UrgentCareViewModel;
                default:
                    return null;
            }
        }
    }
}
