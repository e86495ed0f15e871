/*
 * Lists the session member's contracts on the account screen and fetches a new member summary
 * whenever a different contract is selected. SetupContracts runs from Initialize and places the
 * summary's own contract first, followed by any other contracts. Assigning ActiveContract starts
 * GetMemberSummary, which calls the authentication service. OnMemberSummarySuccess then runs on
 * the main thread, writes the result into AppSession and publishes MemberSummaryUpdatedMessage.
 * IsBusy turns on in the setter and off when the fetch ends, whether it succeeds or fails.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Member;
using Microsoft.Maui.ApplicationModel;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Dradanor.Mobile.App.Core.ViewModels.Account;
public class AccountViewModel : ProtectedViewModel
{
    private readonly IAuthenticationService _authenticationService;
    /// <summary>
    /// Starts with an empty handler so it is never null; GetMemberSummary is added before each
    /// fetch and removed as soon as the fetch begins.
    /// </summary>
    private event EventHandler GetMemberSummaryEventHandler = (sender, e) => { };
    private ObservableCollection<Contract> _contracts;
    private Contract _activeContract;

    public AccountViewModel(IAuthenticationService authenticationService, IAggregateService aggregateService, AppSession appSession,
        IMvxNavigationService navigationService, IWebAuth webAuth) : base(aggregateService, appSession, navigationService, webAuth)
    {
        _authenticationService = authenticationService;
    }

    public override Task Initialize()
    {
        SetupContracts();

        return base.Initialize();
    }

    public void SetupContracts()
    {
        try
        {
            // With no summary, the selection and the list are cleared, and no fetch starts because
            // a null ActiveContract never triggers one.
            if (AppSession.MemberSummary == null)
            {
                if (_activeContract != null) ActiveContract = null;
                Contracts = null;

                return;
            }

            // The active member is matched to the summary's MDM key before ActiveContract is
            // assigned, because the fetch that assignment starts reads ActiveMember.MemberCode at
            // once; FirstOrDefault gives null when no member has that key.
            if (AppSession.ActiveMember == null || AppSession.ActiveMember.CimKey != AppSession.MemberSummary.MdmKey)
            {
                AppSession.ActiveMember = AppSession.MemberSummary.ActiveMemberList.FirstOrDefault(x => x.CimKey == AppSession.MemberSummary.MdmKey);
            }

            ActiveContract = new Contract()
            {
                Index = AppSession.MemberSummary.ContractIndex,
                Name = AppSession.MemberSummary.MedicalNetworkName,
                Number = AppSession.MemberSummary.ContractIdentifier
            };

            // The active contract is always the first item; with two other contracts in the
            // summary, the list holds three.
            Contracts = new ObservableCollection<Contract>()
            {
                _activeContract
            };

            if (AppSession.MemberSummary.OtherContracts != null && AppSession.MemberSummary.OtherContracts.Count > 0)
            {
                Contracts.AddRange(AppSession.MemberSummary.OtherContracts);
            }

            if (AppSession.ActiveMember?.CimKey != AppSession.MemberSummary.MdmKey)
            {
                AppSession.ActiveMember = AppSession.MemberSummary.ActiveMemberList.FirstOrDefault(x => x.CimKey == AppSession.MemberSummary.MdmKey);
            }
        }
        catch (System.Exception e)
        {
            // Logged as a warning along with whether the active member has coverage (false when
            // there is no member).
            var isActive = AppSession.ActiveMember != null && AppSession.ActiveMember.HasActiveCoverage;
            Logger.Log(LogType.Warning, e, $"Method: {nameof(AccountViewModel)}.{nameof(SetupContracts)}, ActiveMember: {isActive}");
        }
    }

    public ObservableCollection<Contract> Contracts
    {
        get => _contracts;
        set
        {
            _contracts = value;

            RaisePropertyChanged(() => Contracts);
        }
    }

    public Contract ActiveContract
    {
        get => _activeContract;
        set
        {
            // An equal contract, or null replacing null, changes nothing and starts no fetch.
            if (value?.Equals(_activeContract) == true || (value == null && _activeContract == null))
            {
                return;
            }

            _activeContract = value;
            RaisePropertyChanged(() => ActiveContract);

            // Only a non-null contract triggers a fetch; clearing the selection just raises the
            // change.
            if (_activeContract != null)
            {
                IsBusy = true;

                GetMemberSummaryEventHandler += GetMemberSummary;
                GetMemberSummary(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// An async void handler, so every exception must be caught here. MemberCode is sent as an int
    /// when it parses, otherwise null: "0042" gives 42, while "A1" or no member gives null. The
    /// result is applied on the main thread because OnMemberSummarySuccess raises property changes,
    /// and finally clears IsBusy even after an error.
    /// </summary>
    private async void GetMemberSummary(object sender, EventArgs e)
    {
        try
        {
            GetMemberSummaryEventHandler -= GetMemberSummary;
            var result = await _authenticationService.GetMemberSummary(_activeContract.Number, int.TryParse(AppSession.ActiveMember?.MemberCode, out var memberCode) ? memberCode : null);
            await MainThread.InvokeOnMainThreadAsync(() => OnMemberSummarySuccess(result));
        }
        catch (Exception ex)
        {
            Logger.Log(LogType.Error, ex, nameof(GetMemberSummary));
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Replaces the session summary, stamps it with the selected contract's Index, and makes the
    /// first returned member active (null for an empty list). A failure, such as a null result, is
    /// logged with the contract index and either the unlinked flag or the active flag.
    /// </summary>
    public void OnMemberSummarySuccess(MemberSummaryModel result)
    {
        try
        {
            AppSession.MemberSummary = result;
            AppSession.MemberSummary.ContractIndex = _activeContract.Index;

            AppSession.ActiveMember = result.ActiveMemberList.FirstOrDefault();

            MemberSummary = AppSession.MemberSummary;
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new MemberSummaryUpdatedMessage(this));
        }
        catch (Exception e)
        {
            var isActiveMemberKey = IsUnlinkedAccount ? "IsUnlinkedMember" : "IsActiveMember";
            var isActiveMemberValue = IsUnlinkedAccount ? IsUnlinkedAccount : IsActiveAccount;

            Dictionary<string, string> properties = new Dictionary<string, string>()
            {
                { LogApplicationObject.CLASS, nameof(AccountViewModel) },
                { LogApplicationObject.METHOD, nameof(OnMemberSummarySuccess) },
                { $"{nameof(MemberSummary)}.{nameof(MemberSummary.ContractIndex)}", _activeContract?.Index.ToString() },
                { $"{isActiveMemberKey}", isActiveMemberValue.ToString() },
            };
            Logger.Log(LogType.Error, e, properties);
        }
    }

    public bool IsActiveAccount => AppSession.ActiveMember?.HasActiveCoverage ?? false;

    public bool IsUnlinkedAccount => AppSession.MemberSummary?.IsUnlinkedMember ?? false;

    /// <summary>
    /// Uses the base MemberSummary that OnMemberSummarySuccess sets; a null summary or list
    /// compares as false.
    /// </summary>
    public bool HasOtherContracts => MemberSummary?.OtherContracts?.Count > 0;
}
