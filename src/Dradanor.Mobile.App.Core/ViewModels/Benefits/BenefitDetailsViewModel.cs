/*
 * Shows details for one benefit sub-category. Prepare stores the request and benefit type, then
 * Update fetches the details through the benefits service. The type drives the title strings,
 * while the member name and birth date come from AppSession. Prepare must run before Update,
 * because Update does nothing without a request. A command opens a benefit secure inquiry.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.Benefits;
using Dradanor.Mobile.App.Core.Models.Member;
using Dradanor.Mobile.App.Core.Models.SecureInquiry;
using Dradanor.Mobile.App.Core.ViewModels.SecureInquiry;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Dradanor.Mobile.App.Core.ViewModels.Benefits;
public class BenefitDetailsViewModel : BaseViewModel, IMvxViewModel<BenefitDetailsRequestModel>
{
    private readonly IBenefitsService _benefitsService;
    private BenefitType _currentBenefitType;
    private BenefitDetailsRequestModel _request;
    private BenefitDetailsModel _benefitDetails;
    private MvxCommand? _secureInquiryCommand;

    public BenefitDetailsViewModel(IBenefitsService benefitsService, IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth) : base(aggregateService, appSession, navigationService, webAuth)
    {
        _benefitsService = benefitsService;
    }

    public void Prepare(BenefitDetailsRequestModel parameter)
    {
        Request = parameter;
        // A null parameter leaves Request null and falls back to Medical, so a later Update
        // returns without fetching.
        CurrentBenefitType = parameter?.CurrentBenefitType ?? BenefitType.Medical;
    }

    /// <summary>
    /// IsBusy is cleared on both paths; on failure the error is logged and BenefitDetails becomes
    /// null, so no earlier benefit stays shown.
    /// </summary>
    public async Task Update()
    {
        if(Request == null) return;

        IsBusy = true;
        try
        {
            var m = await _benefitsService.GetBenefitDetailsModel(Request);
            // A null or empty description from the service is replaced with the generic "Benefit
            // Details".
            m.Description = GetBenefitDetailsDescription(m.Description);
            BenefitDetails = m;
            IsBusy = false;
        }
        catch (System.Exception ex)
        {
            ex.LogError();
            BenefitDetails = null;
            IsBusy = false;
        }
    }

    private string GetBenefitDetailsDescription(string description)
    {
        if (!string.IsNullOrEmpty(description)) return description;

        return "Benefit Details";
    }

    public BenefitType CurrentBenefitType
    {
        get => _currentBenefitType;
        set
        {
            // TypeTitle and ActiveMemberDobType are derived from this value, so their change
            // notifications are raised as well.
            _currentBenefitType = value;
            RaisePropertyChanged(() => CurrentBenefitType);
            RaisePropertyChanged(() => TypeTitle);
            RaisePropertyChanged(() => ActiveMemberDobType);
        }
    }

    public BenefitDetailsRequestModel Request
    {
        get => _request;
        set
        {
            _request = value;
            RaisePropertyChanged(() => Request);
        }
    }

    public BenefitDetailsModel BenefitDetails
    {
        get => _benefitDetails;
        set
        {
            _benefitDetails = value;
            RaisePropertyChanged(() => BenefitDetails);
        }
    }

    public string TypeTitle
    {
        get
        {
            // Any value outside the four handled types yields the UNKNOWN title.
            switch (_currentBenefitType)
            {
                case BenefitType.Dental:
                    return "TYPE: DENTAL";
                case BenefitType.Medical:
                    return "TYPE: MEDICAL";
                case BenefitType.Vision:
                    return "TYPE: VISION";
                case BenefitType.Contraceptive:
                    return "TYPE: CONTRACEPTIVE";
                default:
                    return "TYPE: UNKNOWN";
            }
        }
    }

    public string ActiveMemberDobType
    {
        get
        {
            if (AppSession.ActiveMember == null) return string.Empty;

            // The birth date, then two spaces, a double slash and the title; for a dental benefit
            // it ends in "//  TYPE: DENTAL". Empty without an active member.
            return $"{AppSession.ActiveMember.DateOfBirth}  //  {TypeTitle}";
        }
    }

    public string ActiveMemberName
    {
        get
        {
            if (AppSession.ActiveMember == null) return string.Empty;

            return $"{AppSession.ActiveMember.Name}";
        }
    }

    public ActiveMemberSummary ActiveMember
    {
        // Reads and writes AppSession directly, so setting it changes the active member for every
        // view model sharing the session.
        get => AppSession.ActiveMember;
        set
        {
            AppSession.ActiveMember = value;
            RaisePropertyChanged(() => ActiveMember);
        }
    }

    public ICommand SecureInquiryCommand
    {
        get
        {
            // Created on first access and reused afterwards.
            _secureInquiryCommand = _secureInquiryCommand ?? new MvxCommand(OpenSecureInquiry);
            return _secureInquiryCommand;
        }
    }

    private void OpenSecureInquiry()
    {
        var request = new SecureInquiryRequestModel()
        {
            Type = QuestionType.Benefit
        };
        NavigationService.Navigate<SecureInquiryViewModel, SecureInquiryRequestModel>(request);
    }
}
