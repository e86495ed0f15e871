/*
 * Loads the member's contracts that have valid ID cards, tracks the selected contract and member,
 * fetches card images when needed and requests wallet pass data. SetupContracts fills Contracts
 * and selects the default contract. The ActiveContract setter then rebuilds ActiveMemberList and
 * picks the logged-in member, and Update fetches that member's images if any are missing. IsBusy
 * stops Update from overlapping with itself and is cleared again whether the loading methods
 * succeed or fail; failures are reported through a DataLoadedMessage. Initialize also reads a
 * per-platform feature flag.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.IdCard;
using Dradanor.Mobile.App.Core.Models.Settings;
using Dradanor.Mobile.App.Core.Messages;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;


namespace Dradanor.Mobile.App.Core.ViewModels.IdCard
{
    public class IdCardViewModel : ProtectedViewModel
    {
        #region Fields

        private readonly IMvxMessenger _messenger;
        private readonly IIdCardService _idCardService;
        private readonly IAuthenticationService _authenticationService;


        private IdCardValidContractsModel _validContracts;
        private ActiveContract _activeContract;
        private ObservableCollection<ContractMember> _activeMemberList;
        private ContractMember _activeMember;
        private ObservableCollection<ActiveContract> _contracts;

        #endregion

        public IdCardViewModel(IAuthenticationService authenticationService, IIdCardService service, IMvxMessenger messenger, IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth)
            : base(aggregateService, appSession, navigationService, webAuth)
        {
            _idCardService = service;
            _messenger = messenger;
            _authenticationService = authenticationService;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            await AddWalletButtonVisibility();
        }

        /// <summary>
        /// Android reads the Android flag and every other platform reads the iOS flag. A missing
        /// flag, or one that is not enabled, leaves IsDigitalIdCardFeatureEnabled false.
        /// </summary>
        public async Task AddWalletButtonVisibility()
        {
            var deviceType = Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android
                ? FeatureFlagType.EnableDigitalIdCardFeatureForAndroid
                : FeatureFlagType.EnableDigitalIdCardFeatureForiOS;

            var featureFlag = await Mvx.IoCProvider.Resolve<Interfaces.Settings.IFeatureFlagsService>()?
                .GetFeatureFlag(deviceType);

            IsDigitalIdCardFeatureEnabled = featureFlag?.FlagIsEnabled == true;
        }

        public async Task SetupContracts()
        {
            if(AppSession == null)
            {
                return;
            }

            // Without a member summary the selection is cleared. ActiveContract is reset only when
            // it is set, so its setter runs only when there is something to clear; that setter
            // rebuilds the member list and may publish ActiveMemberMessage.
            if (AppSession.MemberSummary == null)
            {
                if (_activeContract != null)
                {
                    ActiveContract = null;
                }

                Contracts = null;

                return;
            }

            _validContracts = await _idCardService.GetContractsWithValidIdCards();

            // A null response or a null contract list leaves the current Contracts and selection
            // untouched.
            if (_validContracts == null || _validContracts.ActiveContracts == null) return;

            Contracts = new ObservableCollection<ActiveContract>(_validContracts.ActiveContracts);
            // The default is matched by ContractId within the copied list. If nothing matches,
            // ActiveContract is null, and its setter then sets the member list and the member to
            // null.
            ActiveContract = _contracts.FirstOrDefault(x => x.ContractId == _validContracts.DefaultContract);
        }

        public async Task Update()
        {
            // Returns without doing anything while another call is busy or no one is logged in.
            if (IsBusy || !AppSession.LoggedIn) return;

            IsBusy = true;

            try
            {
                if (ActiveContract == null)
                {
                    await SetupContracts();
                }

                // Images are requested only when either side is missing, so a member whose card
                // was already fetched keeps its cached images.
                if (ActiveMember.FrontImage == null || ActiveMember.BackImage == null)
                {
                    var request = new IdCardRequest
                    {
                        ContractId = ActiveContract.ContractId,
                        MemberCode = ActiveMember.MemberCode
                    };

                    var response = await _idCardService.GetIdCard(request);

                    if (response != null)
                    {
                        ActiveMember.FrontImage = response.FrontOfImage;
                        ActiveMember.BackImage = response.BackOfImage;
                    }
                }

                IsBusy = false;
            }
            catch (Exception)
            {
                // The exception is not rethrown here: busy is cleared and a DataLoadedMessage
                // carrying false is published instead.
                IsBusy = false;
                _messenger.Publish(new DataLoadedMessage(this, false));
            }
        }

        /// <summary>
        /// Returns null without calling the service when no contract is selected. On failure it
        /// clears IsBusy, publishes a false DataLoadedMessage and rethrows, so callers still see
        /// the exception.
        /// </summary>
        public async Task<byte[]> GetAppleWalletDetails()
        {
            byte[] response = null;

            try
            {
                IsBusy = true;

                if (ActiveContract != null)
                {
                    response = await _idCardService.GetAppleWalletDetails(ActiveContract.ContractId);
                }
            }
            catch (Exception)
            {
                IsBusy = false;
                _messenger.Publish(new DataLoadedMessage(this, false));
                throw;
            }

            IsBusy = false;
            return response;
        }

        /// <summary>
        /// Follows the same flow as GetAppleWalletDetails, but the service returns the Google
        /// Wallet data as a string.
        /// </summary>
        public async Task<string> GetGoogleWalletDetails()
        {
            string response = null;

            try
            {
                IsBusy = true;

                if (ActiveContract != null)
                {
                    response = await _idCardService.GetGoogleWalletDetails(ActiveContract.ContractId);
                }
            }
            catch (Exception)
            {
                IsBusy = false;
                _messenger.Publish(new DataLoadedMessage(this, false));
                throw;
            }

            IsBusy = false;
            return response;            
        }

        #region Public Properties

        public ContractMember ActiveMember
        {
            get { return _activeMember; }
            set
            {
                // ActiveMemberMessage is published only when an existing member is replaced: going
                // from null to A sends nothing, while A to B or A to null sends one.
                var dataLoaded = _activeMember != null;

                _activeMember = value;

                RaisePropertyChanged(() => ActiveMember);

                if (dataLoaded)
                    _messenger.Publish(new ActiveMemberMessage(this));
            }
        }

        public ObservableCollection<ContractMember> ActiveMemberList
        {
            get { return _activeMemberList; }
            set
            {
                _activeMemberList = value;
                RaisePropertyChanged(() => ActiveMemberList);
            }
        }

        public ObservableCollection<ActiveContract> Contracts
        {
            get { return _contracts; }
            set
            {
                _contracts = value;
                RaisePropertyChanged(() => Contracts);
            }
        }

        public ActiveContract ActiveContract
        {
            get { return _activeContract; }
            set
            {
                _activeContract = value;
                // The member list is a new collection over the contract's members. The logged-in
                // member is chosen before ActiveContract's own change is raised, so ActiveContract
                // listeners find the new member already set.
                ActiveMemberList = _activeContract == null ? null : new ObservableCollection<ContractMember>(_activeContract.ContractMembers);
                ActiveMember = ActiveMemberList?.FirstOrDefault(x => x.IsLoggedInMember);
                RaisePropertyChanged(() => ActiveContract);
            }
        }

        /// <summary>
        /// This is a plain auto-property: unlike the properties above, setting it raises no
        /// property-changed notification.
        /// </summary>
        public bool IsDigitalIdCardFeatureEnabled { get; set; }

        #endregion
    }
}
