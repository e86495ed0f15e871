/*
 * Hosts three child view models (benefits list, benefit details and a secure-inquiry fragment),
 * all built through the MvvmCross IoC container in the constructor. The screen's calls are
 * forwarded to them. Update and GetBenefits reload the list through BenefitsViewModel.
 * SetBenefitsSubCategory turns a chosen sub-category into a details request and loads it in place.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.Benefits;
using Dradanor.Mobile.App.Core.ViewModels.SecureInquiry;
using MvvmCross;
using MvvmCross.Navigation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dradanor.Mobile.App.Core.ViewModels.Benefits;
public class BenefitsDashboardViewModel : ProtectedViewModel
{
    private SecureInquiryFragmentViewModel? _fragmentViewModel;
    private BenefitsViewModel? _benefitsViewModel;
    private BenefitDetailsViewModel? _benefitDetailsViewModel;

    public BenefitsDashboardViewModel(IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth) 
        : base(aggregateService, appSession, navigationService, webAuth)
    {
        BenefitsViewModel = Mvx.IoCProvider.IoCConstruct<BenefitsViewModel>();
        BenefitsDetailsViewModel = Mvx.IoCProvider.IoCConstruct<BenefitDetailsViewModel>();
        FragmentViewModel = Mvx.IoCProvider.IoCConstruct<SecureInquiryFragmentViewModel>();
    }

    public async Task Update()
    {
        // Nothing is reloaded while the session is not logged in.
        if (!AppSession.LoggedIn) return;
        await BenefitsViewModel.Update();
    }

    public async Task GetBenefits(BenefitType type)
    {
        await BenefitsViewModel.GetBenefits(type);
    }

    /// <summary>
    /// Replaces the displayed list without calling any service.
    /// </summary>
    public void SetActiveBenefits(List<BenefitsCategory> benefits)
    {
        BenefitsViewModel.ActiveBenefits = benefits;
    }

    /// <summary>
    /// A null sub-category is ignored. Prepare must come before Update, because Update returns
    /// without fetching while the details view model has no request.
    /// </summary>
    public async Task SetBenefitsSubCategory(BenefitSubCategory benefit, BenefitType type)
    {
        if (benefit == null) return;

        var request = new BenefitDetailsRequestModel
        {
            ProductPrefix = benefit.ProductPrefix,
            SummaryType = benefit.SummaryType,
            CurrentBenefitType = type
        };
        BenefitsDetailsViewModel.Prepare(request);
        await BenefitsDetailsViewModel.Update();
    }

    /// <summary>
    /// Settable with change notification, so bindings follow if a child view model is replaced.
    /// </summary>
    public SecureInquiryFragmentViewModel FragmentViewModel
    {
        get => _fragmentViewModel;
        set
        {
            _fragmentViewModel = value; 
            RaisePropertyChanged(() => FragmentViewModel);
        }
    }

    public BenefitsViewModel BenefitsViewModel
    {
        get => _benefitsViewModel;
        set
        {
            _benefitsViewModel = value;
            RaisePropertyChanged(() => BenefitsViewModel);
        }
    }

    public BenefitDetailsViewModel BenefitsDetailsViewModel
    {
        get => _benefitDetailsViewModel;
        set
        {
            _benefitDetailsViewModel = value;
            RaisePropertyChanged(() => BenefitsDetailsViewModel);
        }
    }
}
