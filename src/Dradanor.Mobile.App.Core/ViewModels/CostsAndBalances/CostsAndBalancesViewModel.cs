/*
 * Loads cost and balance data for the session's active member. It reports the data per benefit
 * type through CostAndBalancesLoadedMessage on the MvvmCross messenger rather than through a
 * return value. GetCostAndBalances fetches once and caches the model in CostAndBalances, and later
 * calls for other benefit types map from that cache. Changing ActiveMember clears the cache and
 * publishes one message for each benefit the member has, built from only the sender and the
 * benefit type. The class also holds fixed display text and a navigation to a web page.
 */
namespace Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances
{
    using Dradanor.Mobile.App.Core.ApplicationObjects;
    using Dradanor.Mobile.App.Core.Interfaces;
    using Dradanor.Mobile.App.Core.Interfaces.Utils;
    using Dradanor.Mobile.App.Core.Messages;
    using Dradanor.Mobile.App.Core.Models.Benefits;
    using Dradanor.Mobile.App.Core.Models.CostAndBalances;
    using Dradanor.Mobile.App.Core.Models.Member;
    using Dradanor.Mobile.App.Core.ViewModels.Helpers;
    using Dradanor.Mobile.App.Core.ViewModels.ViewModelObjects;
    using MvvmCross;
    using MvvmCross.Navigation;
    using MvvmCross.Plugin.Messenger;
    using System.Collections.Generic;

    public class CostsAndBalancesViewModel : ProtectedViewModel
    {
        private const string NoCostActiveMessage = "NoCostActive";
        private readonly ICostAndBalancesService _costAndBalancesService;
        private CostAndBalancesModel _costAndBalances;
        private CostAndBalancesRequestModel _requestModel;
        private List<CostDisplayModel> _activeCostsModels;

        #region Constructor

        public CostsAndBalancesViewModel(
            ICostAndBalancesService costAndBalancesService,
            IAggregateService aggregateService,
            AppSession appSession,
            IMvxNavigationService navigationService,
            IWebAuth webAuth)
            : base(aggregateService, appSession, navigationService, webAuth)
        {
            _costAndBalancesService = costAndBalancesService;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Fixed display strings returned by getters; they never change, so they need no change
        /// notification.
        /// </summary>
        public string ContributionTitle => "Contribution";

        public string ContributionMessage => "Contribution is money an employer pays into an HRA for each employee.";

        public string DistributionTitle => "Distribution";

        public string DistributionMessage => "Distribution is money an employee receives for approved medical expenses.";

        public string CopayQBPCText => "When you visit a Quality Blue doctor, you receive a discount on your copay. To learn more, visit dradanor.com/QBPC.";

        public string CoInsuranceQBPCText => "When you visit a Quality Blue doctor, you receive a discount on your coinsurance. To learn more, visit dradanor.com/QBPC.";

        public CostAndBalancesRequestModel RequestModel
        {
            get => _requestModel;
            set
            {
                _requestModel = value;
                RaisePropertyChanged(() => RequestModel);
            }
        }

        public string NoCostandBalancesMessage => "There are no copays or coinsurance associated with this plan. To view detailed benefits for this plan, go to my benefits.";

        public string CostAndBalancesErrorMessage => $"There are no copays or coinsurance associated with this plan. To view detailed benefits for this plan, go to my benefits.";

        public CostAndBalancesModel CostAndBalances
        {
            get => _costAndBalances;
            set
            {
                _costAndBalances = value;
                RaisePropertyChanged(() => CostAndBalances);
            }
        }

        /// <summary>
        /// When the user is not logged in, IsBusy is cleared and nothing is published, so
        /// subscribers receive no message for this call.
        /// </summary>
        public void GetCostAndBalances(BenefitType type)
        {
            if (!AppSession.LoggedIn)
            {
                IsBusy = false;
                return;
            }

            // A null cache triggers a service request keyed by the active member's subscriber
            // identifier and CimKey. The null-conditional chain leaves both values null, rather
            // than throwing, when there is no active member.
            if (CostAndBalances == null)
            {
                var request = new CostAndBalancesRequestModel()
                {
                    Contract = AppSession?.ActiveMember?.SubscriberIdentifier,
                    MdmKey = AppSession?.ActiveMember?.CimKey
                };

                // Results arrive through callbacks. On success the model is cached, then published
                // mapped for the requested type. On error the error is logged and a message with
                // null display data plus the error is published. If the reply is asynchronous,
                // CostAndBalances stays null until it arrives, and another call made in that time
                // sends another request.
                _costAndBalancesService.GetEligibilityInfo(
                    request,
                    (result) =>
                    {
                        // Success Method
                        CostAndBalances = result;

                        Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(
                            new CostAndBalancesLoadedMessage(
                                this,
                                type,
                                _costAndBalancesService.MapToDisplayModel(result, type)));
                    },
                    (error) =>
                    {
                        // Error Method
                        error.LogError();

                        Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(
                            new CostAndBalancesLoadedMessage(
                                this,
                                type,
                                null,
                                error));
                    });
            }
            else
            {
                // Cache hit: the stored model is mapped for this benefit type and published with
                // no service call.
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(
                    new CostAndBalancesLoadedMessage(
                        this,
                        type,
                        _costAndBalancesService.MapToDisplayModel(CostAndBalances, type)));
            }
        }

        /// <summary>
        /// Both cached models are cleared before publishing, so the next GetCostAndBalances call
        /// fetches for the new member. The benefit flags are read from AppSession.ActiveMember, so
        /// a non-null member is assumed. For example, a member with health and vision but no dental
        /// gets two messages, Medical then Vision.
        /// </summary>
        public ActiveMemberSummary ActiveMember
        {
            get => AppSession.ActiveMember;
            set
            {
                AppSession.ActiveMember = value;
                RaisePropertyChanged(() => ActiveMember);
                CostAndBalances = null;
                ActiveCostsModels = null;

                // Resolved once and reused for up to three publishes.
                IMvxMessenger messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

                // Load Health costs
                if (AppSession.ActiveMember.HasHealthBenefits)
                {
                    messenger.Publish(
                    new CostAndBalancesLoadedMessage(
                        this,
                        BenefitType.Medical));
                }

                // Load Dental costs
                if (AppSession.ActiveMember.HasDentalBenefits)
                {
                    messenger.Publish(
                    new CostAndBalancesLoadedMessage(
                        this,
                        BenefitType.Dental));
                }

                // Load Vision costs
                if (AppSession.ActiveMember.HasVisionBenefits)
                {
                    messenger.Publish(
                    new CostAndBalancesLoadedMessage(
                        this,
                        BenefitType.Vision));
                }
            }
        }

        public List<CostDisplayModel> ActiveCostsModels
        {
            get => _activeCostsModels;
            set
            {
                _activeCostsModels = value;
                RaisePropertyChanged(() => ActiveCostsModels);
            }
        }

        /// <summary>
        /// Opens a fixed URL in SimpleWebViewModel with sharing and action items enabled. The
        /// expression body discards the task returned by Navigate, so callers cannot await the
        /// navigation.
        /// </summary>
        public void ShowQbpcWeb()
            => NavigationService.Navigate<SimpleWebViewModel, SimpleWebViewModelObject>(new SimpleWebViewModelObject
            {
                Url = "http://www.dradanor.com/QBPC",
                Title = "Quality Blue",
                Shareable = true,
                ActionItems = true
            });

        #endregion Properties
    }
}
