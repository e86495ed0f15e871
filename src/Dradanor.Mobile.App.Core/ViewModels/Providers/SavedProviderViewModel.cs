/*
 * Keeps the user's saved doctors in step with the provider search service, which stores the list.
 * GetSavedDoctors loads the list into SavedDoctors, whose setter flags every saved provider and
 * recomputes HasSavedDoctors. SaveDoctor toggles one provider in the stored list and then reloads.
 * UpdateResultsWithSavedDoctors uses the loaded list to mark search results, so GetSavedDoctors
 * must have run before results can show their saved state.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.Providers;
using MvvmCross.Navigation;
using System.Linq;


namespace Dradanor.Mobile.App.Core.ViewModels.Providers
{
    public class SavedProviderViewModel : BaseViewModel
    {
        private readonly IProviderSearchService _providerSearchService;
        private bool _hasSavedDoctors;
        private SavedDoctorsModel _savedDoctors;

        public SavedProviderViewModel(IProviderSearchService providerSearchService, IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth)
            : base(aggregateService, appSession, navigationService, webAuth)
        {
            _providerSearchService = providerSearchService;
        }

        public bool HasSavedDoctors
        {
            get => _hasSavedDoctors;
            set
            {
                _hasSavedDoctors = value;
                RaisePropertyChanged(() => HasSavedDoctors);
            }
        }

        public SavedDoctorsModel SavedDoctors
        {
            get { return _savedDoctors; }
            set
            {
                _savedDoctors = value;
                RaisePropertyChanged(() => SavedDoctors);
                SetSavedDoctorsTrue();
                // True only for a non-null list with at least one provider: two saved gives true,
                // while an empty or null list gives false.
                HasSavedDoctors = SavedDoctors != null && SavedDoctors.SavedProviders != null && SavedDoctors.SavedProviders.Count != 0;
            }
        }

        private void SetSavedDoctorsTrue()
        {
            if (SavedDoctors == null || SavedDoctors.SavedProviders == null)
            {
                return;
            }

            foreach (ProviderModel provider in SavedDoctors.SavedProviders)
            {
                provider.SavedDoctor = true;
            }
        }

        public void GetSavedDoctors()
        {
            SavedDoctors = _providerSearchService.GetSavedDoctors();
        }

        public FacetedResult UpdateResultsWithSavedDoctors(FacetedResult resultsModel)
        {
            // If either the saved doctors or the results are not loaded, the model is returned
            // unmarked.
            if (resultsModel == null || resultsModel.Result.Results == null || SavedDoctors == null ||
                SavedDoctors.SavedProviders == null)
            {
                return resultsModel;
            }

            foreach (var provider in resultsModel.Result.Results)
            {
                // Every result is set, true when its UniqueIdentifier matches and false otherwise,
                // so flags from an earlier pass are overwritten. The same model instance is
                // returned.
                provider.SavedDoctor = SavedDoctors.SavedProviders.FirstOrDefault(x => x.UniqueIdentifier ==
                    provider.UniqueIdentifier) != null;
            }

            return resultsModel;
        }

        public void SaveDoctor(ProviderModel provider)
        {
            // Reads the stored list from the service rather than the cached SavedDoctors, and
            // creates an empty one when none is stored.
            var saved = _providerSearchService.GetSavedDoctors();
            if (saved == null)
            {
                saved = new SavedDoctorsModel();
                saved.SavedProviders = new System.Collections.Generic.List<ProviderModel>();
            }

            ProviderModel targetProvider = null;

            // If several entries share the identifier, the last one found is the one removed.
            foreach (ProviderModel providerModel in saved.SavedProviders
                .Where(p => p.UniqueIdentifier == provider.UniqueIdentifier))
            {
                targetProvider = providerModel;
            }

            // This toggles the provider: with A and B stored, saving B leaves A, and saving C
            // gives A, B and C.
            if (targetProvider is not null)
            {
                saved.SavedProviders.Remove(targetProvider);
            }
            else
            {
                saved.SavedProviders.Add(provider);
            }

            _providerSearchService.StoreSavedDoctors(saved);
            // Reloading refreshes SavedDoctors, its flags and HasSavedDoctors after the store.
            GetSavedDoctors();
        }

        public bool ShouldPromptUserForSavedDoctors() => _providerSearchService.PromptUserForSavedDoctors();

        public void SetSavedDoctorPromptPreference(bool value)
        {
            _providerSearchService.SetPromptUserForSavedDoctors(value);
        }
    }
}
