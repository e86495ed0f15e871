/*
 * Hosts the secure-inquiry screen. It builds its SecureInquiryFragmentViewModel through the IoC
 * container, passes the navigation parameter to it in Prepare, and picks a screen title in Update
 * from the request's question type.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.SecureInquiry;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;

namespace Dradanor.Mobile.App.Core.ViewModels.SecureInquiry;

public class SecureInquiryViewModel : ProtectedViewModel, IMvxViewModel<SecureInquiryRequestModel>
{
    private SecureInquiryFragmentViewModel _fragmentViewModel;
    private string _secureInquiryTitle;

    public string CustomerServiceNumber
    {
        get { return GeneralPresenter.CustomerServicePhone; }
    }

    public SecureInquiryViewModel(IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth)
        : base(aggregateService, appSession, navigationService, webAuth)
    {
        // IoCConstruct fills the fragment's constructor dependencies. Building it here guarantees
        // Prepare has a fragment to pass the request to.
        FragmentViewModel = Mvx.IoCProvider.IoCConstruct<SecureInquiryFragmentViewModel>();
    }

    public void Prepare(SecureInquiryRequestModel request)
    {
        if (FragmentViewModel != null)
        {
            // A null navigation parameter still gives the fragment a fresh request instead of
            // leaving the previous one in place.
            FragmentViewModel.RequestModel = request ?? new SecureInquiryRequestModel();
        }
    }

    public SecureInquiryFragmentViewModel FragmentViewModel
    {
        get { return _fragmentViewModel; }
        set
        {
            _fragmentViewModel = value;
            RaisePropertyChanged(() => FragmentViewModel);
        }
    }

    public string SecureInquiryTitle
    {
        get { return _secureInquiryTitle; }
        set
        {
            _secureInquiryTitle = value;
            RaisePropertyChanged(() => SecureInquiryTitle);
        }
    }

    public void ShowSection()
    {
        ExtensionMethods.LogInfo("SecureInquiryViewModel.ShowSection");
    }

    public void Update()
    {
        if (FragmentViewModel == null || FragmentViewModel.RequestModel == null)
        {
            return;
        }

        // Claim and Benefit get their own titles; any other value, including one outside the enum,
        // gets the generic title.
        switch (FragmentViewModel.RequestModel.Type)
        {
            case QuestionType.Claim:
                SecureInquiryTitle = "Ask Us About a Claim";
                break;
            case QuestionType.Benefit:
                SecureInquiryTitle = "Ask Us About a Benefit";
                break;
            default:
                SecureInquiryTitle = "Ask Us a Question";
                break;
        }
    }
}
