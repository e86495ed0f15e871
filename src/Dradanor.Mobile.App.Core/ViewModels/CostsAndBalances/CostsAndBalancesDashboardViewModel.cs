/*
 * Fetches a member's cost and balance data once through the service, caches it, and maps it into
 * display sections for one benefit type at a time. The constructor builds the benefit-type list
 * from the active member's flags and selects the first entry without fetching. Setting
 * CurrentBenefitType re-maps and reuses the cached model when there is one. Setting ActiveMember
 * clears the cache and fetches again for the new member. IsBusy and IsLoaded report request
 * progress to the view.
 */
using System.Collections.Generic;
using System.Linq;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.Benefits;
using Dradanor.Mobile.App.Core.Models.CostAndBalances;
using Dradanor.Mobile.App.Core.Models.Member;
using Dradanor.Mobile.App.Core.ViewModels.Helpers;
using Dradanor.Mobile.App.Core.ViewModels.ViewModelObjects;
using MvvmCross.Navigation;
using SimpleWebViewModelObject = Dradanor.Mobile.App.Core.ViewModels.ViewModelObjects.SimpleWebViewModelObject;


namespace Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances
{
    public class CostsAndBalancesDashboardViewModel : ProtectedViewModel
    {
        /// <summary>
        /// The service does both the remote fetch and the mapping into display sections.
        /// </summary>
        private readonly ICostAndBalancesService _service;

        /// <summary>
        /// Cached raw response. Null means it has not been fetched yet, the member was reset, or
        /// the last fetch failed, and GetCostsAndBalances fetches only while it is null.
        /// </summary>
        private CostAndBalancesModel _costAndBalances;
        private List<CostDisplayModel> _costDisplayModels;

        private BenefitType _currentBenefitType;
        private List<BenefitType> _benefitsList;

        public CostsAndBalancesDashboardViewModel(ICostAndBalancesService service, IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth) : base(aggregateService, appSession, navigationService, webAuth)
        {
            _service = service.ThrowIfNull(nameof(service));
            // IsLoaded stays false until the first fetch ends, on either success or error.
            IsLoaded = false;

            // The list must exist before picking the current type. FirstOrDefault yields the enum
            // default when the member has no benefits. Assigning the field rather than the
            // property avoids the setter's fetch during construction.
            LoadBenefitTypes();

            _currentBenefitType = BenefitsList.FirstOrDefault();
        }

        public void GetCostsAndBalances(BenefitType type)
        {
            // Exits without changing IsBusy or IsLoaded when there is no logged-in member.
            if (!AppSession.LoggedIn || AppSession.ActiveMember == null)
            {
                return;
            }

            IsBusy = true;
            // Only the first call, or the first after a reset or failure, goes to the service.
            // Switching between benefit types later re-maps the cached model.
            if (CostAndBalances == null)
            {
                var request = new CostAndBalancesRequestModel()
                {
                    Contract = AppSession.ActiveMember.SubscriberIdentifier,
                    MdmKey = AppSession.MemberSummary.MdmKey
                };

                // Both callbacks set IsLoaded and clear IsBusy so the view leaves its loading
                // state. The error path nulls the cache, so the next call fetches again.
                _service.GetEligibilityInfo(request, result =>
                    {
                        CostAndBalances = result;
                        MapDisplayModels(result, type);
                        IsLoaded = true;
                        IsBusy = false;
                    },
                    error =>
                    {
                        CostAndBalances = null;
                        CostDisplayModels = null;
                        IsLoaded = true;
                        IsBusy = false;
                    });
            }
            else
            {
                // The cached path leaves IsLoaded as it was, already true from the earlier fetch.
                MapDisplayModels(CostAndBalances, type);
                IsBusy = false;
            }
        }

        /// <summary>
        /// Replaces CostDisplayModels with the service's mapping of the model for the given type,
        /// which raises a change notification.
        /// </summary>
        public void MapDisplayModels(CostAndBalancesModel model, BenefitType type)
        {
            CostDisplayModels = _service.MapToDisplayModel(model, type);
        }

        /// <summary>
        /// Order is fixed as Medical, Dental, Vision. For example, a member with only dental and
        /// vision benefits gets [Dental, Vision], so Dental becomes the default type.
        /// </summary>
        private void LoadBenefitTypes()
        {
            var list = new List<BenefitType>();
            
            if (ActiveMember.HasHealthBenefits)
            {
                list.Add(BenefitType.Medical);
            }

            if (ActiveMember.HasDentalBenefits)
            {
                list.Add(BenefitType.Dental);
            }

            if (ActiveMember.HasVisionBenefits)
            {
                list.Add(BenefitType.Vision);
            }

            BenefitsList = list;
        }
        
        /// <summary>
        /// Runs when ActiveMember changes. The cache is cleared first so the final
        /// GetCostsAndBalances fetches for the new member. The field is set with a manual
        /// notification because the CurrentBenefitType setter would trigger a second fetch.
        /// </summary>
        private void ResetViewModel()
        {
            IsLoaded = false;
            CostAndBalances = null;
            CostDisplayModels = null;
            LoadBenefitTypes();
            _currentBenefitType = BenefitsList.FirstOrDefault();
            RaisePropertyChanged(() => CurrentBenefitType);
            GetCostsAndBalances(CurrentBenefitType);
        }

        #region Helper Properties
        /// <summary>
        /// Fixed texts bound by the view.
        /// </summary>
        public string ContributionTitle => "Contribution";
        public string ContributionMessage => "Contribution is money an employer pays into an HRA for each employee.";
        public string DistributionTitle => "Distribution";
        public string DistributionMessage => "Distribution is money an employee receives for approved medical expenses.";
        public string CostAndBalancesErrorMessage => "Oops, something went wrong. Fear not, we are working on a solution post-haste!";
        public string CopayQBPCText => "When you visit a Quality Blue doctor, you receive a discount on your copay. To learn more, visit healthplan.example/QBPC.";
        public string CoInsuranceQBPCText => "When you visit a Quality Blue doctor, you receive a discount on your coinsurance. To learn more, visit healthplan.example/QBPC.";
        #endregion

        #region Properties
        public CostAndBalancesModel CostAndBalances
        {
            get => _costAndBalances;
            set
            {
                _costAndBalances = value;
                RaisePropertyChanged(() => CostAndBalances);
            }
        }
        public List<CostDisplayModel> CostDisplayModels
        {
            get => _costDisplayModels;
            set
            {
                _costDisplayModels = value;
                RaisePropertyChanged(() => CostDisplayModels);
            }
        }
        /// <summary>
        /// Reads and writes AppSession directly, so the change is shared with other view models.
        /// Setting it resets this view model and fetches again.
        /// </summary>
        public ActiveMemberSummary ActiveMember
        {
            get => AppSession.ActiveMember;
            set
            {
                AppSession.ActiveMember = value;
                RaisePropertyChanged(() => ActiveMember);
                ResetViewModel();
            }
        }
        /// <summary>
        /// True only when ActiveMemberList holds more than one member.
        /// </summary>
        public bool HasDependents => ActiveMemberList != null && ActiveMemberList.Count > 1;
        /// <summary>
        /// Every set triggers GetCostsAndBalances, even when the value is unchanged.
        /// </summary>
        public BenefitType CurrentBenefitType
        {
            get => _currentBenefitType;
            set
            {
                _currentBenefitType = value;
                RaisePropertyChanged(() => CurrentBenefitType);
                GetCostsAndBalances(CurrentBenefitType);
            }
        }
        public List<BenefitType> BenefitsList
        {
            get => _benefitsList;
            set
            {
                _benefitsList = value;
                RaisePropertyChanged(() => BenefitsList);
            }
        }
        /// <summary>
        /// BenefitsList is assigned a non-null list in the constructor, so Count is readable after
        /// construction.
        /// </summary>
        public bool HasMultipleProducts => BenefitsList.Count > 1;
        #endregion

        /// <summary>
        /// Opens a fixed page in SimpleWebViewModel, shareable and with action items enabled.
        /// </summary>
        public void ShowQbpcWeb()
        {
            var webViewModelObject = new SimpleWebViewModelObject()
            {
                Url = "http://www.healthplan.example/QBPC",
                Title = "Quality Blue",
                Shareable = true,
                ActionItems = true
            };
            NavigationService.Navigate<SimpleWebViewModel, SimpleWebViewModelObject>(webViewModelObject);
        }
    }
}
