/*
 * Drives the main contact screen. Update fetches contact information and derives the first
 * customer service record, the member inquiry offices, a two-entry sales menu and the local office
 * list. It then loads local offices through a second call to the service. Commands dial a fixed
 * phone number, open the secure inquiry screen, or route through OpenOffice. OpenOffice sends
 * sales and local types to the office list screen and other types to the detail screen, using the
 * LifeOffice kept by SetLocalSalesOffices for life insurance entries. The three Get*Model methods
 * pass an office straight to IAppService.
 */
using System.Windows.Input;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models;
using Dradanor.Mobile.App.Core.Models.ContactUs;
using Dradanor.Mobile.App.Core.Models.SecureInquiry;
using Dradanor.Mobile.App.Core.Utils;
using Dradanor.Mobile.App.Core.ViewModels.SecureInquiry;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;


namespace Dradanor.Mobile.App.Core.ViewModels.ContactUs;
public class ContactUsViewModel : BaseViewModel
{
    private readonly IContactUsService _contactUsService;
    private readonly IAppService _appService;

    private SecureInquiryFragmentViewModel _fragmentViewModel;
    private ContactModel _contacts;
    private LifeInsuranceOffice _lifeOffice;
    private CustomerServiceRecord _customerService;
    private List<MemberInquiryOffice> _memberInquiryOffices;
    private List<BaseOfficeModel> _localSalesOffices;
    private MvxCommand _phoneCallCommand;
    private MvxCommand _localOfficeCommand;
    private MvxCommand<BaseOfficeModel> _salesOfficeCommand;
    private MvxCommand _secureInquiryCommand;
    private List<BaseOfficeModel> _localOffices;
    
    public ContactUsViewModel(IContactUsService contactUsService,
        IAppService appService,
        IAggregateService aggregateService,
        AppSession appSession,
        IMvxNavigationService navigationService,
        IWebAuth webAuth)
        : base(aggregateService, appSession, navigationService, webAuth)
    {
        contactUsService.ThrowIfNull(nameof(contactUsService));
        appService.ThrowIfNull(nameof(appService));
        _contactUsService = contactUsService;
        _appService = appService;

        // The embedded fragment is built by the IoC container and given its own request of type
        // Other. It is separate from the request that SecureInquiryCommand sends.
        FragmentViewModel = Mvx.IoCProvider!.IoCConstruct<SecureInquiryFragmentViewModel>();
        FragmentViewModel.RequestModel = new SecureInquiryRequestModel
        {
            Type = QuestionType.Other
        };
    }

    public async Task Update()
    {
        IsBusy = true;

        var loaded = false;

        try
        {
            var contact = await _contactUsService.GetContactInformation();

            if (contact != null)
            {
                Contacts = contact;

                SetupContacts(contact);
                // Runs after SetupContacts. If it throws, the properties set so far keep their
                // values but loaded stays false.
                await GetLocalOffices();

                loaded = true;
            }
        }
        catch (Exception e)
        {
            e.LogError();
        }
        finally
        {
            // Published in every outcome so listeners learn that loading finished and whether it
            // succeeded.
            Messenger.Publish(new DataLoadedMessage(this, loaded));

            IsBusy = false;
        }
    }

    public void SetupContacts(ContactModel model)
    {
        if (model is null)
        {
            return;
        }

        SetCustomerServiceRecord(model.CustomerServiceRecords);
        SetMemberInquiryOffices(model.MemberInquiryOffices);
        SetLocalSalesOffices(model.LifeInsuraceSalesOffices, model.SalesOffices);
    }

    /// <summary>
    /// Only the first record is kept. A null or empty array leaves the previous CustomerService
    /// unchanged.
    /// </summary>
    public void SetCustomerServiceRecord(CustomerServiceRecord[]? records)
    {
        if (records != null && records.Any())
        {
            CustomerService = records[0];
        }
    }

    /// <summary>
    /// A null or empty array leaves the previous list in place instead of clearing it.
    /// </summary>
    public void SetMemberInquiryOffices(MemberInquiryOffice[]? offices)
    {
        if (offices != null && offices.Any())
        {
            MemberInquiryOffices = offices.ToList();
        }
    }

    /// <summary>
    /// Builds menu entries, not copies of the real offices. For example, 3 sales offices and 2 life
    /// insurance offices give two entries, "Health Plans" and "Life Insurance", and LifeOffice
    /// becomes the first life office. If both arrays are non-null but empty, the list stays empty
    /// and LocalSalesOffices is not replaced.
    /// </summary>
    public void SetLocalSalesOffices(LifeInsuranceOffice[]? lifeInsuranceOffices, SalesOffice[]? salesOffices)
    {
        if (salesOffices is null && lifeInsuranceOffices is null)
        {
            return;
        }

        var offices = new List<BaseOfficeModel>();

        if (salesOffices?.Any() == true)
        {
            offices.Add(new SalesOffice { OfficeName = "Health Plans" });
        }

        if (lifeInsuranceOffices?.Any() == true)
        {
            offices.Add(new LifeInsuranceOffice { OfficeName = "Life Insurance" });
            // Kept so OpenOffice can swap the "Life Insurance" menu entry, which has no address,
            // for a real office.
            LifeOffice = lifeInsuranceOffices[0];
        }

        if (offices.Any())
        {
            LocalSalesOffices = offices;
        }
    }

    public SecureInquiryFragmentViewModel FragmentViewModel
    {
        get => _fragmentViewModel;
        set
        {
            _fragmentViewModel = value;
            RaisePropertyChanged(() => FragmentViewModel);
        }
    }

    public ContactModel Contacts
    {
        get => _contacts;
        set
        {
            _contacts = value;
            RaisePropertyChanged(() => Contacts);
        }
    }

    public LifeInsuranceOffice LifeOffice
    {
        get => _lifeOffice;
        set
        {
            _lifeOffice = value;
            RaisePropertyChanged(() => LifeOffice);
        }
    }

    public CustomerServiceRecord CustomerService
    {
        get => _customerService;
        set
        {
            _customerService = value;
            RaisePropertyChanged(() => CustomerService);
        }
    }

    public List<MemberInquiryOffice> MemberInquiryOffices
    {
        get => _memberInquiryOffices;
        set
        {
            _memberInquiryOffices = value;
            RaisePropertyChanged(() => MemberInquiryOffices);
        }
    }

    public List<BaseOfficeModel> LocalSalesOffices
    {
        get => _localSalesOffices;
        set
        {
            _localSalesOffices = value;
            RaisePropertyChanged(() => LocalSalesOffices);
        }
    }

    public ICommand PhoneCallCommand => _phoneCallCommand = _phoneCallCommand ?? new MvxCommand(CallPhoneNumber);

    /// <summary>
    /// Overload used by PhoneCallCommand. It dials a fixed title and number.
    /// </summary>
    private void CallPhoneNumber()
    {
        CallPhoneNumber("Example Health Plan", "(555) 010-0100");
    }

    public void CallPhoneNumber(string title, string phoneNumber)
    {
        PhoneNumber.Call(title, phoneNumber);
    }

    /// <summary>
    /// Passes a fresh LocalOffice instance only so that OpenOffice can route on its TypeOfOffice.
    /// </summary>
    public ICommand LocalOfficeCommand => _localOfficeCommand = _localOfficeCommand ??
                                                                  new MvxCommand(() =>
                                                                      OpenOffice(new LocalOffice()));

    public ICommand SalesOfficeCommand => _salesOfficeCommand = _salesOfficeCommand ??
                                                                 new MvxCommand<BaseOfficeModel>(OpenOffice);

    public void OpenOffice(BaseOfficeModel office)
    {
        if (office is null)
        {
            return;
        }

        // Only the office type is sent; the list screen receives it in Prepare and loads its own
        // data.
        if (office.TypeOfOffice is OfficeType.SalesOffice or OfficeType.LocalOffice)
        {
            NavigationService.Navigate<ContactUsOfficeViewModel, OfficeType>(office.TypeOfOffice);
            return;
        }

        // A life insurance entry is replaced by LifeOffice. It is null when no life offices were
        // loaded, and the method then returns without navigating.
        var officeModel = office.TypeOfOffice == OfficeType.LifeInsuranceOffice ? LifeOffice : office;

        if (officeModel is null)
        {
            return;
        }

        // Flattens the physical address onto the office object that is passed to the detail
        // screen, changing that instance.
        if (officeModel.PhysicalAddress != null)
        {
            officeModel.Title = officeModel.PhysicalAddress.Title;
            officeModel.Address1 = officeModel.PhysicalAddress.Address1;
            officeModel.Address2 = officeModel.PhysicalAddress.Address2;
            officeModel.Address3 = officeModel.PhysicalAddress.Address3;
            officeModel.Address4 = officeModel.PhysicalAddress.Address4;
            officeModel.City = officeModel.PhysicalAddress.City;
            officeModel.State = officeModel.PhysicalAddress.State;
            officeModel.Zip = officeModel.PhysicalAddress.Zip;
        }

        // Null coordinates become 0 for the detail screen.
        officeModel.FormattedLat = officeModel.Latitude ?? 0;
        officeModel.FormattedLng = officeModel.Longitude ?? 0;

        NavigationService.Navigate<ContactUsOfficeDetailViewModel, BaseOfficeModel>(officeModel);
    }

    public ICommand SecureInquiryCommand => _secureInquiryCommand = _secureInquiryCommand ??
                                         new MvxCommand(OpenSecureInquiry);

    private void OpenSecureInquiry()
    {
        // Each invocation sends a new request of type Other. It is separate from the
        // FragmentViewModel's request.
        NavigationService.Navigate<SecureInquiryViewModel, SecureInquiryRequestModel>(new SecureInquiryRequestModel
        {
            Type = QuestionType.Other
        });
    }

    public AddToContactsModel GetAddToContactsModel(BaseOfficeModel officeModel)
    {
        return _appService.GetAddToContactsModel(officeModel);
    }

    public DirectionsModel GetDirectionsModel(BaseOfficeModel officeModel)
    {
        return _appService.GetDirectionsModel(officeModel);
    }

    public ShareModel GetShareModel(BaseOfficeModel officeModel)
    {
        return _appService.GetShareModel(officeModel);
    }

    public List<BaseOfficeModel> LocalOffices
    {
        get => _localOffices;
        set
        {
            _localOffices = value;
            RaisePropertyChanged(() => LocalOffices);
        }
    }
    private async Task GetLocalOffices()
    {
        var contact = await _contactUsService.GetContactInformation();
        // A null contact or a null LocalOffices array sets LocalOffices to null, not to an empty
        // list.
        LocalOffices = contact?.LocalOffices?.Cast<BaseOfficeModel>().ToList();
    }
}
