/*
 * Builds the list of contracts a member can switch between from the session's member summary and
 * exposes it, with the active contract, as bindable properties.
 */
using System.Collections.ObjectModel;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Models.Member;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Core.ViewModels
{
    public class ContractChangeViewModel : MvxViewModel
    {
        private readonly AppSession _appSession;
        private ObservableCollection<Contract> _contracts;
        private Contract _activeContract;

        public ContractChangeViewModel(AppSession appSession)
        {
            _appSession = appSession;
        }

        public ObservableCollection<Contract> Contracts
        {
            get => _contracts;
            // Each setter raises change notification so bound views refresh.
            set { _contracts = value; RaisePropertyChanged(() => Contracts); }
        }

        public Contract ActiveContract
        {
            get => _activeContract;
            set { _activeContract = value; RaisePropertyChanged(() => ActiveContract); }
        }

        /// <summary>
        /// Reads the session's member summary; when there is none, both properties are cleared to
        /// null.
        /// </summary>
        public void SetupContracts()
        {
            var memberSummary = _appSession.MemberSummary;
            if (memberSummary == null)
            {
                ActiveContract = null;
                Contracts = null;
                return;
            }

            // The active contract is built from the summary's top-level fields, not taken from
            // OtherContracts.
            ActiveContract = new Contract()
            {
                Index = memberSummary.ContractIndex,
                Name = memberSummary.MedicalNetworkName,
                Number = memberSummary.ContractIdentifier
            };

            // The active contract is always the first entry, and other contracts follow in stored
            // order; two others give a list of three.
            var contracts = new ObservableCollection<Contract>()
            {
                _activeContract
            };

            if (memberSummary.OtherContracts != null && memberSummary.OtherContracts.Count > 0)
            {
                contracts.AddRange(memberSummary.OtherContracts);
            }

            // Assigned only once fully built, so the view gets a single notification for the whole
            // list.
            Contracts = contracts;
        }
    }
}
