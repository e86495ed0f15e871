/*
 * Shows one provider received through navigation and lets the user toggle whether it is saved.
 * Prepare stores the model, and Update reloads the saved list so that SavedDoctor and IsSaved
 * match it before Provider is raised. The location helpers count and index only the other
 * locations whose latitude and longitude are both nonzero, and the main location is added to that
 * count.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.Providers;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using System;
using System.Linq;
using Dradanor.Mobile.App.Core.Utils;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Core.ViewModels.Providers
{
    public sealed class ProviderDetailViewModel
        : BaseViewModel,
        IMvxViewModel<ProviderModel>
    {
        public readonly IAppService AppService;

        public SavedProviderViewModel SavedProviderViewModel;

        public ProviderDetailViewModel(IProviderSearchService searchService, IAppService appService, IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth)
            : base(aggregateService, appSession, navigationService, webAuth)
        {
            Title = "Details";
            AppService = appService.ThrowIfNull(nameof(appService));
            SavedProviderViewModel = Mvx.IoCProvider.IoCConstruct<SavedProviderViewModel>();
        }

        private ProviderModel _provider;

        public void Prepare(ProviderModel parameter)
        {
            _provider = parameter;
        }

        public void Update()
        {
            IsBusy = true;
            try
            {
                IsBusy = false;

                GetSavedDoctors();

                _provider.SavedDoctor = Provider.SavedDoctor;
                
                Provider = _provider;
            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }

        public ProviderModel Provider {
            get { return _provider; }
            // Assigning a provider also clears IsBusy.
            set { _provider = value;
                RaisePropertyChanged(() => Provider);
                IsBusy = false;
                }
        }

        private bool _isSaved;
        public bool IsSaved {
            get { return _isSaved; }
            set { _isSaved = value;
                RaisePropertyChanged(() => IsSaved);
                }
        }

        /// <summary>
        /// The stored save is toggled and the local flag flipped. GetSavedDoctors then recomputes
        /// the flag from the reloaded saved list whenever that list is valid.
        /// </summary>
        public void SaveDoctor(){
            SavedProviderViewModel.SaveDoctor(Provider);
            Provider.SavedDoctor = !Provider.SavedDoctor;
            IsSaved = Provider.SavedDoctor;
            GetSavedDoctors();
        }

        private void GetSavedDoctors(){
            SavedProviderViewModel.GetSavedDoctors();
            var dr = SavedProviderViewModel.SavedDoctors;
            // When the saved list is missing or invalid, the current flags are kept.
            if (dr is null || !dr.IsValid() || Provider is null) return;
            Provider.SavedDoctor = dr.SavedProviders.Any(d => (d.UniqueIdentifier == Provider.UniqueIdentifier));
            IsSaved = Provider.SavedDoctor;
        }

        public int TotalLocationsCount
        {
            get
            {
                if (Provider == null)
                {
                    return 0;
                }

                // Counts the main location plus the filtered other locations. Example: three other
                // locations, one with latitude 0, gives 2 + 1 = 3.
                return OtherLocationsCount + 1;
            }
        }

        public int OtherLocationsCount
        {
            get
            {
                // A location is excluded if either coordinate is exactly 0. A null provider or a
                // null list counts as 0.
                var val = Provider?.OtherLocations?.Count(p => !p.Latitude.Equals(0) && !p.Longitude.Equals(0));
                return val.GetValueOrDefault();
            }
        }

        public void CallPhoneNumber(string title, string phoneNumber)
        {
            // Strips parentheses, hyphens and spaces before dialing, so "(012) 345-6789" becomes
            // "0123456789".
            phoneNumber = phoneNumber.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "");

            PhoneNumber.Call(title, phoneNumber);
        }

        public int GetOtherLocationIndex(ProviderLocationModel location)
        {
            if (location == null)
            {
                return -1;
            }

            // The index is taken within the filtered list, matching OtherLocationsCount. It
            // returns -1 when the location is absent or the provider or list is null.
            return Provider?.OtherLocations?.Where(p => !p.Latitude.Equals(0) && !p.Longitude.Equals(0)).ToList().IndexOf(location) ?? -1;
        }

        public bool LocationIsFirstPosition(ProviderLocationModel location)
        {
            var index = GetOtherLocationIndex(location);

            return index == 0;
        }

        public bool LocationIsLastPosition(ProviderLocationModel location)
        {
            // With no valid other locations, no location counts as last, even though the index
            // would be -1.
            if (OtherLocationsCount == 0)
            {
                return false;
            }

            var index = GetOtherLocationIndex(location);

            return (index == OtherLocationsCount - 1);
        }
    }
}
