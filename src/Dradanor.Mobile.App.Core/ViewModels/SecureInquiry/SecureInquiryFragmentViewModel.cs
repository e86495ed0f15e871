/*
 * Backs a secure-inquiry form where the user types a question, picks an email or postal reply, and
 * can edit a mailing address in a separate set of temporary fields before committing it. Update
 * fills the address, the temporary fields, the state picker and the email from the logged-in
 * session. The change, save and cancel address commands each toggle ChangeAddress, and save copies
 * the temporary fields into Address only after they validate. Submit checks the question and the
 * email, strips the reply channel that was not chosen, and sends the request through the inquiry
 * service. It then publishes a DataLoadedMessage carrying true or false for the outcome.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.ContactUs;
using Dradanor.Mobile.App.Core.Models.SecureInquiry;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Core.ViewModels.SecureInquiry;

public class SecureInquiryFragmentViewModel : ProtectedViewModel
{
    private readonly ISecureInquiryService _secureInquiryService;
    private readonly ValidationUtility _validate;
    /// <summary>
    /// Created on first read through RequestModel; SecureInquiryViewModel.Prepare may replace it
    /// with the navigation parameter.
    /// </summary>
    private SecureInquiryRequestModel _requestModel;
    /// <summary>
    /// Editable copy of the address, shown while ChangeAddress is on; Address itself changes only
    /// when SaveChangeAddressCommand passes validation.
    /// </summary>
    private string _tempAddress1;
    private string _tempAddress2;
    private string _tempCity;
    private string _tempState;
    private string _tempZip;
    /// <summary>
    /// Kept opposite by the EmailResponse and MailResponse setters once either is assigned; both
    /// start false until Update or the view sets one.
    /// </summary>
    private bool _emailResponse;
    private bool _mailResponse;
    private bool _changeAddress;
    private List<StateModel> _states;
    private StateModel _state;
    private string _questionError;
    private string _emailError;
    private string _address1Error;
    private string _cityError;
    private string _zipError;
    private MvxCommand _saveChangeAddressCommand;
    private MvxCommand _cancelChangeAddressCommand;
    private MvxCommand _changeAddressCommand;
    private MvxCommand _submitSecureInquiryCommand;
    
    public SecureInquiryFragmentViewModel(ISecureInquiryService secureInquiryService, IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth)
        : base(aggregateService, appSession, navigationService, webAuth)
    {
        _secureInquiryService = secureInquiryService;
        // Loaded once at construction; State lookups in Update and CancelChangeTheAddress search
        // this list.
        States = _secureInquiryService.GetStates();
        _validate = Mvx.IoCProvider.Resolve<ValidationUtility>();
    }

    public SecureInquiryRequestModel RequestModel
    {
        // Lazy creation means reads through this getter never see null, so the other proxied
        // properties can read the request safely.
        get { return _requestModel ??= new SecureInquiryRequestModel(); }
        set
        {
            _requestModel = value;
            RaisePropertyChanged(() => RequestModel);
        }
    }

    public string TempAddress1
    {
        get { return _tempAddress1; }
        set
        {
            _tempAddress1 = value;
            RaisePropertyChanged(() => TempAddress1);
            // Any edit clears the field's error, so a message set by a failed save disappears as
            // soon as the user types.
            Address1Error = null;
        }
    }

    public string TempAddress2
    {
        get { return _tempAddress2; }
        set
        {
            _tempAddress2 = value;
            RaisePropertyChanged(() => TempAddress2);
        }
    }

    public string TempCity
    {
        get { return _tempCity; }
        set
        {
            _tempCity = value;
            RaisePropertyChanged(() => TempCity);
            CityError = null;
        }
    }

    public string TempState
    {
        get { return _tempState; }
        set
        {
            _tempState = value;
            RaisePropertyChanged(() => TempState);
        }
    }

    public string TempZip
    {
        get { return _tempZip; }
        set
        {
            _tempZip = value;
            RaisePropertyChanged(() => TempZip);
            ZipError = null;
        }
    }

    /// <summary>
    /// Proxies the request's Text, so the question is stored directly in the model that Submit
    /// sends.
    /// </summary>
    public string QuestionText
    {
        get { return RequestModel.Text; }
        set
        {
            _requestModel.Text = value;
            RaisePropertyChanged(() => QuestionText);
            QuestionError = null;
        }
    }

    /// <summary>
    /// Address is the request's PhysicalAddress object itself, so member edits in
    /// SaveChangeTheAddress change the request directly.
    /// </summary>
    public FullAddress Address
    {
        get { return RequestModel.PhysicalAddress; }
        set
        {
            RequestModel.PhysicalAddress = value;
            RaisePropertyChanged(() => Address);
        }
    }

    public string Email
    {
        get { return RequestModel.EMail; }
        set
        {
            _requestModel.EMail = value;
            RaisePropertyChanged(() => Email);
            EmailError = null;
        }
    }

    public bool EmailResponse
    {
        get { return _emailResponse; }
        set
        {
            // Setting either flag flips the other. For example, EmailResponse = true makes
            // MailResponse false, and both change notices fire so bound toggles stay in sync.
            _emailResponse = value;
            _mailResponse = !value;
            RaisePropertyChanged(() => EmailResponse);
            RaisePropertyChanged(() => MailResponse);
        }
    }

    public bool MailResponse
    {
        get { return _mailResponse; }
        set
        {
            _mailResponse = value;
            _emailResponse = !value;
            RaisePropertyChanged(() => MailResponse);
            RaisePropertyChanged(() => EmailResponse);
        }
    }

    public bool ChangeAddress
    {
        get { return _changeAddress; }
        set
        {
            _changeAddress = value;
            RaisePropertyChanged(() => ChangeAddress);
        }
    }

    public List<StateModel> States
    {
        get { return _states; }
        set
        {
            _states = value;
            RaisePropertyChanged(() => States);
        }
    }

    public StateModel State
    {
        get { return _state; }
        set
        {
            _state = value;
            // A null selection leaves TempState unchanged, so clearing the picker keeps the last
            // state code.
            if (_state != null)
            {
                TempState = _state.StateCode;
            }

            RaisePropertyChanged(() => State);
        }
    }

    public string QuestionError
    {
        get { return _questionError; }
        set
        {
            _questionError = value;
            RaisePropertyChanged(() => QuestionError);
        }
    }

    public string EmailError
    {
        get { return _emailError; }
        set
        {
            _emailError = value;
            RaisePropertyChanged(() => EmailError);
        }
    }

    public string Address1Error
    {
        get { return _address1Error; }
        set
        {
            _address1Error = value;
            RaisePropertyChanged(() => Address1Error);
        }
    }

    public string CityError
    {
        get { return _cityError; }
        set
        {
            _cityError = value;
            RaisePropertyChanged(() => CityError);
        }
    }

    public string ZipError
    {
        get { return _zipError; }
        set
        {
            _zipError = value;
            RaisePropertyChanged(() => ZipError);
        }
    }

    /// <summary>
    /// No change notice comes from this setter; a successful submit raises ShowDialog's notice
    /// itself.
    /// </summary>
    public bool ShowDialog { get; set; }

    public ValidationResults IsQuestionValid
    {
        get
        {
            return _validate.IsStringEmpty(QuestionText) == false ?
                new ValidationResults(true) :
                new ValidationResults(false, "Please enter a question.");
        }
    }

    public ValidationResults IsEmailValid
    {
        get
        {
            // Email is checked only when an email reply is chosen. An empty value gives the "enter
            // an email address" message before the format check runs.
            if (EmailResponse == false)
            {
                return new ValidationResults(true);
            }

            return _validate.IsStringEmpty(Email) == false ?
                _validate.IsValidEmail(Email) == false ? 
                    new ValidationResults(false, "Please enter a valid email address") : 
                    new ValidationResults(true) : 
                new ValidationResults(false, "Please enter an email address");
        }
    }

    public ValidationResults IsAddress1Valid
    {
        get
        {
            // Address checks pass outright unless a mail reply is chosen, so with an email reply
            // SaveChangeTheAddress commits the temporary fields without checking them.
            if (MailResponse == false)
            {
                return new ValidationResults(true);
            }

            return _validate.IsStringEmpty(TempAddress1) == false ?
                new ValidationResults(true) :
                new ValidationResults(false, "Please enter an address");
        }
    }

    public ValidationResults IsCityValid
    {
        get
        {
            if (MailResponse == false)
            {
                return new ValidationResults(true);
            }

            return _validate.IsStringEmpty(TempCity) == false ?
                new ValidationResults(true) :
                new ValidationResults(false, "Please enter a city");
        }
    }

    public ValidationResults IsZipValid
    {
        get
        {
            if (MailResponse == false)
            {
                return new ValidationResults(true);
            }

            // Same order as the email check: empty is reported first, then the zip format from
            // ValidationUtility.
            return _validate.IsStringEmpty(TempZip) == false ?
                _validate.IsValidZipCode(TempZip) == false ? 
                    new ValidationResults(false, "Please enter a valid zip code") : 
                    new ValidationResults(true) : 
                new ValidationResults(false, "Please enter a zip code");
        }
    }

    public bool IsValid()
    {
        // Covers only the question and the email; the address fields are validated by
        // IsTempAddressValid when the address is saved.
        return IsQuestionValid.IsValid && IsEmailValid.IsValid;
    }

    public bool IsTempAddressValid()
    {
        return IsAddress1Valid.IsValid && IsCityValid.IsValid && IsZipValid.IsValid;
    }

    public ICommand SaveChangeAddressCommand
    {
        // The command is created on first access and reused afterwards.
        get { return _saveChangeAddressCommand = _saveChangeAddressCommand ?? new MvxCommand(SaveChangeTheAddress); }
    }

    private void SaveChangeTheAddress()
    {
        if (IsTempAddressValid())
        {
            // Writes into the existing Address object instead of replacing it, so Address is
            // raised by hand, since member changes send no notice.
            Address.Address1 = TempAddress1;
            Address.Address2 = TempAddress2;
            Address.City = TempCity;
            Address.State = TempState;
            Address.Zip = TempZip;
            RaisePropertyChanged(() => Address);
            // Flips ChangeAddress back, closing the edit mode opened by ChangeAddressCommand.
            ChangeTheAddress();
        }
        else
        {
            // Each error is set from its own result, or null when valid; these messages appear
            // only after a failed save.
            Address1Error = !IsAddress1Valid.IsValid ? IsAddress1Valid.Message : null;
            CityError = !IsCityValid.IsValid ? IsCityValid.Message : null;
            ZipError = !IsZipValid.IsValid ? IsZipValid.Message : null;
            ExtensionMethods.LogAlert("Please fix highlighted fields to change address.");
        }
    }

    public ICommand CancelChangeAddressCommand
    {
        get { return _cancelChangeAddressCommand = _cancelChangeAddressCommand ?? new MvxCommand(CancelChangeTheAddress); }
    }

    private void CancelChangeTheAddress()
    {
        // With no committed address there is nothing to restore the temporary fields from.
        if (Address == null)
        {
            return;
        }

        // Restores the temporary fields from the committed Address, discarding the user's edits.
        TempAddress1 = Address.Address1;
        TempCity = Address.City;
        TempZip = Address.Zip;
        TempAddress2 = Address.Address2;
        State = States.Find(x => x.StateCode == Address.State);
        // The State setter already copies the code when a match is found; this line also clears
        // TempState when Address.State matches no entry.
        TempState = State != null ? State.StateCode : null;
        ChangeTheAddress();
    }

    public ICommand ChangeAddressCommand
    {
        get { return _changeAddressCommand = _changeAddressCommand ?? new MvxCommand(ChangeTheAddress); }
    }

    /// <summary>
    /// Save, cancel and change all call this toggle, so each call alternates edit mode rather than
    /// setting a fixed value.
    /// </summary>
    private void ChangeTheAddress()
    {
        ChangeAddress = !ChangeAddress;
    }

    public ICommand SubmitSecureInquiryCommand
    {
        get { return _submitSecureInquiryCommand = _submitSecureInquiryCommand ?? new MvxCommand(SubmitSecureInquiry); }
    }

    /// <summary>
    /// The IsBusy check blocks a second submit while the service call is still pending.
    /// </summary>
    private async void SubmitSecureInquiry()
    {
        if (IsValid() && IsBusy == false)
        {
            IsBusy = true;

            // Only the chosen channel is sent: with a mail reply EMail becomes null, and with an
            // email reply PhysicalAddress becomes null. Because Email and Address read this same
            // model, the form's other field is cleared too.
            _requestModel.EMail = EmailResponse && string.IsNullOrEmpty(Email) == false ? Email : null;
            _requestModel.PhysicalAddress = MailResponse && Address != null ? Address : null;
            // Both callbacks reset IsBusy and publish a DataLoadedMessage; success passes true and
            // error passes false.
            await _secureInquiryService.SubmitSecureInquiry(_requestModel, 
                result =>
                {
                    ExtensionMethods.LogAlert("Message Sent.");
                    IsBusy = false;
                    RaisePropertyChanged(() => ShowDialog);
                    Messenger.Publish(new DataLoadedMessage(this, true));
                }, error =>
                { 
                    IsBusy = false;
                    Messenger.Publish(new DataLoadedMessage(this, false));
                    ExtensionMethods.LogError(error);
                }
            );
        }
        else
        {
            // A failed validation publishes false, just like a failed send, and then shows the
            // field errors.
            Messenger.Publish(new DataLoadedMessage(this, false));
            QuestionError = !IsQuestionValid.IsValid ? IsQuestionValid.Message : null;
            EmailError = !IsEmailValid.IsValid ? IsEmailValid.Message : null;
            ExtensionMethods.LogAlert("Please fix highlighted fields to submit inquiry.");
        }
    }

    /// <summary>
    /// Does nothing when logged out. Otherwise it replaces Address with a new object from the
    /// session summary, overwriting any unsaved edits.
    /// </summary>
    public void Update()
    {
        if (AppSession.LoggedIn == false)
        {
            return;
        }

        Address = new FullAddress
        {
            Address1 = AppSession.MemberSummary.AddressLine1,
            Address2 = AppSession.MemberSummary.AddressLine2,
            City = AppSession.MemberSummary.City,
            State = AppSession.MemberSummary.State,
            Zip = AppSession.MemberSummary.Zip
        };

        TempAddress1 = Address.Address1;
        TempAddress2 = Address.Address2;
        TempCity = Address.City;
        TempState = Address.State;
        TempZip = Address.Zip;
        // Selects the picker entry whose code equals the session state; the State setter then
        // writes the same code back to TempState.
        State = States.Find(x => x.StateCode.Equals(TempState));

        Email = AppSession.MemberSummary.Email;
        // Email reply is the default, and setting it also turns MailResponse off.
        EmailResponse = true;
    }
}
