/*
 * Keeps the home screen's cost and balance data. When logged in, it requests eligibility info for
 * the active member's subscriber and the summary's key, stores the raw result, and publishes a
 * CostAndBalancesLoadedMessage carrying the medical display model or the error. Reset and a
 * logged-out call clear the data.
 */
using System.Collections.Generic;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Benefits;
using Dradanor.Mobile.App.Core.Models.CostAndBalances;
using Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Core.ViewModels.Home
{
    public class HomeCostSectionViewModel : MvxViewModel
    {
        readonly ICostAndBalancesService _service;
        readonly AppSession _appSession;
        CostAndBalancesModel _costsAndBalances;

        public HomeCostSectionViewModel(ICostAndBalancesService service, AppSession appSession)
        {
            _service = service;
            _appSession = appSession;
        }

        public void Reset()
        {
            CostsAndBalances = null;
        }

        public void GetCostsAndBalances()
        {
            // A logged-out call clears the data and publishes nothing.
            if (!_appSession.LoggedIn)
            {
                CostsAndBalances = null;
                return;
            }

            // When logged in, ActiveMember and MemberSummary must both be set; if either is null,
            // this throws before the service is called.
            var request = new CostAndBalancesRequestModel
            {
                Contract = _appSession.ActiveMember.SubscriberIdentifier,
                MdmKey = _appSession.MemberSummary.MdmKey
            };

            _service.GetEligibilityInfo(request, result =>
            {
                CostsAndBalances = result;
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new CostAndBalancesLoadedMessage(this, BenefitType.Medical, _service.MapToDisplayModel(result, BenefitType.Medical)));
            }, error =>
            {
                error.LogError();
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new CostAndBalancesLoadedMessage(this, BenefitType.Medical, null, error));
            });
        }

        public CostAndBalancesModel CostsAndBalances
        {
            get { return _costsAndBalances; }
            set { _costsAndBalances = value; RaisePropertyChanged(() => CostsAndBalances); }
        }
    }
}
