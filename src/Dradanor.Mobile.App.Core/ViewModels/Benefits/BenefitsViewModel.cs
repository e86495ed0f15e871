/*
 * Loads a member's benefit categories for one benefit type and reports the results through the
 * messenger. Update picks a type from the member's coverage, stores the result in Benefits and
 * ActiveBenefits, and publishes DataLoadedMessage. GetBenefits fetches a given type and only
 * publishes BenefitsLoadedMessage. Both return early when not logged in, and both need
 * AppSession's MemberSummary and ActiveMember set. Setting ActiveMember publishes a list-less
 * BenefitsLoadedMessage for each benefit the member holds.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Benefits;
using Dradanor.Mobile.App.Core.Models.Member;
using Dradanor.Mobile.App.Core.Models.SecureInquiry;
using Dradanor.Mobile.App.Core.ViewModels.SecureInquiry;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Dradanor.Mobile.App.Core.ViewModels.Benefits;

public class BenefitsViewModel : ProtectedViewModel
{
    private readonly IBenefitsService _benefitsService;
    public const string NoActiveCoverageMessage = "Benefits information is currently unavailable because you do not have active coverage.";

    private BenefitsModel _benefits;
    private BenefitsRequestModel _requestModel;
    private IMvxCommand _secureInquiryCommand;
    private List<BenefitsCategory> _activeBenefits;

    public BenefitsViewModel(IBenefitsService benefitsService, IAggregateService aggregateService, AppSession appSession,
        IMvxNavigationService navigationService, IWebAuth webAuth) : base(aggregateService, appSession, navigationService, webAuth)
    {
        _benefitsService = benefitsService;
    }

    public async Task Update()
    {
        if (!AppSession.LoggedIn) return;

        // Service failures come back as null, so Benefits and ActiveBenefits become null and
        // DataLoadedMessage carries false instead of an exception reaching the caller.
        IsBusy = true;
        var type = DetermineBenefitType();

        Benefits = await SetupAndRetrieveBenefits(type);
        ActiveBenefits = Benefits != null ? Benefits.Benefits : null;
        IsBusy = false;

        PublishDataLoadedMessage(Benefits != null);
    }

    /// <summary>
    /// Priority is health, then dental, then vision: a member with dental and vision gets Dental,
    /// and one with none of the three still gets Medical.
    /// </summary>
    private BenefitType DetermineBenefitType()
    {
        if (DetermineActiveMemberHasHealthBenefit())
        {
            return BenefitType.Medical;
        }
        if (DetermineActiveMemberHasDentalBenefits())
        {
            return BenefitType.Dental;
        }
        if (DetermineActiveMemberHasVisionBenefits())
        {
            return BenefitType.Vision;
        }
        return BenefitType.Medical;
    }

    /// <summary>
    /// The result is not stored here; listeners receive it in the message, with a null list when
    /// the fetch failed.
    /// </summary>
    public async Task GetBenefits(BenefitType type)
    {
        if (!AppSession.LoggedIn)
        {
            return;
        }

        IsBusy = true;
        var benefits = await SetupAndRetrieveBenefits(type);
        IsBusy = false;
        PublishBenefitsLoadedMessage(type, benefits?.Benefits);
    }

    private async Task<BenefitsModel> SetupAndRetrieveBenefits(BenefitType type)
    {
        // The contract comes from the summary and the key from the active member; the type is sent
        // as the enum name, e.g. "Dental".
        var requestModel = new BenefitsRequestModel()
        {
            ContractId = AppSession.MemberSummary.ContractIdentifier,
            CimKey = AppSession.ActiveMember.CimKey,
            BenefitType = type.ToString()
        };
        return await RetrieveBenefits(requestModel);
    }

    /// <summary>
    /// Any service exception is swallowed and returned as null, so callers treat a failed call like
    /// a missing result.
    /// </summary>
    private async Task<BenefitsModel?> RetrieveBenefits(IBaseRequest request)
    {
        try { return await _benefitsService.GetBenefitsModel(request); }
        catch (Exception) { return null; }
    }

    /// <summary>
    /// Opens the details screen by navigation instead of loading the details in place.
    /// </summary>
    public void ShowBenefitsDetail(string productPrefix, string summaryType, BenefitType type)
    {
        var detailsRequest = new BenefitDetailsRequestModel
        {
            ProductPrefix = productPrefix,
            SummaryType = summaryType,
            CurrentBenefitType = type
        };
        NavigationService.Navigate<BenefitDetailsViewModel, BenefitDetailsRequestModel>(detailsRequest);
    }

    private void PublishDataLoadedMessage(bool isDataLoaded)
    {
        Messenger.Publish(new DataLoadedMessage(this, isDataLoaded));
    }

    private void PublishBenefitsLoadedMessage(BenefitType type, List<BenefitsCategory>? benefits)
    {
        Messenger.Publish(new BenefitsLoadedMessage(this, type, benefits));
    }

    /// <summary>
    /// Sends one message per benefit held, in the order health, dental, vision, each with a null
    /// list; sends nothing without an active member.
    /// </summary>
    private void SendActiveMemberBenefitsLoadedMessages()
    {
        if (AppSession.ActiveMember == null) return;

        SendHealthBenefitsLoadedMessage();

        SendDentalBenefitsLoadedMessage();

        SendVisionBenefitsLoadedMessage();
    }

    private void SendHealthBenefitsLoadedMessage()
    {
        if (DetermineActiveMemberHasHealthBenefit())
        {
            PublishBenefitsLoadedMessage(BenefitType.Medical, null);
        }
    }

    /// <summary>
    /// These helpers read ActiveMember without a null check, so callers need an active member.
    /// </summary>
    private bool DetermineActiveMemberHasHealthBenefit()
    {
        return AppSession.ActiveMember.HasHealthBenefits;
    }

    private void SendDentalBenefitsLoadedMessage()
    {
        if (DetermineActiveMemberHasDentalBenefits())
        {
            PublishBenefitsLoadedMessage(BenefitType.Dental, null);
        }
    }

    private bool DetermineActiveMemberHasDentalBenefits()
    {
        return AppSession.ActiveMember.HasDentalBenefits;
    }

    private void SendVisionBenefitsLoadedMessage()
    {
        if (DetermineActiveMemberHasVisionBenefits())
        {
            PublishBenefitsLoadedMessage(BenefitType.Vision, null);
        }
    }

    private bool DetermineActiveMemberHasVisionBenefits()
    {
        return AppSession.ActiveMember.HasVisionBenefits;
    }

    public BenefitsModel Benefits
    {
        get => _benefits;
        set
        {
            _benefits = value;
            RaisePropertyChanged(() => Benefits);
        }
    }

    public BenefitsRequestModel RequestModel
    {
        get => _requestModel;
        set
        {
            _requestModel = value;
            RaisePropertyChanged(() => RequestModel);
        }
    }

    /// <summary>
    /// Null-safe flags for binding; each is false when no member is active.
    /// </summary>
    public bool HasActiveCoverage => AppSession.ActiveMember != null && AppSession.ActiveMember.HasActiveCoverage;

    public bool HasHealthBenefits => AppSession.ActiveMember != null && AppSession.ActiveMember.HasHealthBenefits;

    public bool HasDentalBenefits => AppSession.ActiveMember != null && AppSession.ActiveMember.HasDentalBenefits;
    public bool HasVisionBenefits => AppSession.ActiveMember != null && AppSession.ActiveMember.HasVisionBenefits;

    public ICommand SecureInquiryCommand => _secureInquiryCommand = _secureInquiryCommand ?? new MvxCommand(OpenSecureInquiry);

    private void OpenSecureInquiry()
    {
        var request = new SecureInquiryRequestModel()
        {
            Type = QuestionType.Benefit
        };
        NavigationService.Navigate<SecureInquiryViewModel, SecureInquiryRequestModel>(request);
    }

    public ActiveMemberSummary ActiveMember
    {
        get => AppSession.ActiveMember;
        // The member is stored in the shared session before the messages go out, so listeners that
        // read AppSession see the new member.
        set
        {
            AppSession.ActiveMember = value;
            RaisePropertyChanged(() => ActiveMember);
            SendActiveMemberBenefitsLoadedMessages();
        }
    }

    public List<BenefitsCategory> ActiveBenefits 
    { 
        get => _activeBenefits; 
        set
        {
            _activeBenefits= value;
            RaisePropertyChanged(() => ActiveBenefits);
        }
    }
}
