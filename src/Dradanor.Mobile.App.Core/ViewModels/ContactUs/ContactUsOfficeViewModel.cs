/*
 * Loads contact information, shows the office list that matches the office type received at
 * navigation, and opens a detail screen for the office the user picks. Navigation calls Prepare
 * before Update, and BuildOffices switches on the TypeofOffice that Prepare stored. Update
 * publishes a DataLoadedMessage whether loading succeeds, returns nothing or throws.
 */
using System.Windows.Input;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models;
using Dradanor.Mobile.App.Core.Models.ContactUs;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Core.ViewModels.ContactUs;
public class ContactUsOfficeViewModel : BaseViewModel, IMvxViewModel<OfficeType>
{
    private readonly IContactUsService _contactUsService;

    private ContactModel _contacts;
    private OfficeType _typeofOffice;
    private List<BaseOfficeModel> _offices;
    private MvxCommand<BaseOfficeModel> _itemSelectedCommand;

    public ContactUsOfficeViewModel(IContactUsService contactUsService,
        IAggregateService aggregateService,
        AppSession appSession,
        IMvxNavigationService navigationService,
        IWebAuth webAuth)
        : base(aggregateService, appSession, navigationService, webAuth)
    {
        _contactUsService = contactUsService;
        // Starting with an empty list means BuildOffices' fallback branch keeps an empty list
        // instead of null when no matching offices exist.
        Offices = new List<BaseOfficeModel>();
    }

    /// <summary>
    /// Receives the navigation parameter, so BuildOffices later knows whether to show local or
    /// sales offices.
    /// </summary>
    public void Prepare(OfficeType parameter)
    {
        TypeofOffice = parameter;
    }

    public async Task Update()
    {
        IsBusy = true;

        // Stays false when the service returns null or throws, so the message published in finally
        // reports the failure.
        var loaded = false;

        try
        {
            var contact = await _contactUsService.GetContactInformation();

            if (contact != null)
            {
                Contacts = contact;

                BuildOffices(contact);

                loaded = true;
            }
        }
        catch (Exception ex)
        {
            Logger.Log(LogType.Error, ex);
        }
        finally
        {
            var msg = new DataLoadedMessage(this, loaded);
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(msg);

            IsBusy = false;
        }
    }

    public void BuildOffices(ContactModel contact)
    {
        // Only a non-empty list of the requested kind replaces the current one. For example, with
        // TypeofOffice = SalesOffice and an empty SalesOffices array, the default arm returns the
        // current _offices and Offices is set back to itself. Any other office type also takes the
        // default arm.
        var offices = TypeofOffice switch
        {
            OfficeType.LocalOffice when contact?.LocalOffices?.Any() == true => contact.LocalOffices
                .Cast<BaseOfficeModel>()
                .ToList()!,
            OfficeType.SalesOffice when contact?.SalesOffices?.Any() == true => contact.SalesOffices
                .Cast<BaseOfficeModel>()
                .ToList()!,
            _ => _offices
        };

        Offices = offices;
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

    public OfficeType TypeofOffice
    {
        get => _typeofOffice;
        set
        {
            _typeofOffice = value;
            RaisePropertyChanged(() => TypeofOffice);
        }
    }
    
    public List< BaseOfficeModel> Offices
    {
        get => _offices;
        set
        {
            _offices = value;
            RaisePropertyChanged(() => Offices);
        }
    }
    
    /// <summary>
    /// The command is created on first access and the same instance is returned after that.
    /// </summary>
    public ICommand ItemSelectedCommand => _itemSelectedCommand = _itemSelectedCommand ??
                                                                     new MvxCommand<BaseOfficeModel>(ShowOfficeDetail);

    public void ShowOfficeDetail(BaseOfficeModel? item)
    {
        if (item is null)
        {
            return;
        }

        // Copies the physical address onto the selected list item itself, so the instance held in
        // Offices is changed as well; without a PhysicalAddress the item's existing address fields
        // stay as they are.
        if (item.PhysicalAddress != null)
        {
            item.Title = item.PhysicalAddress.Title;
            item.Address1 = item.PhysicalAddress.Address1;
            item.Address2 = item.PhysicalAddress.Address2;
            item.Address3 = item.PhysicalAddress.Address3;
            item.Address4 = item.PhysicalAddress.Address4;
            item.City = item.PhysicalAddress.City;
            item.State = item.PhysicalAddress.State;
            item.Zip = item.PhysicalAddress.Zip;
        }

        // Missing coordinates become 0 rather than null in the formatted values passed to the
        // detail screen.
        item.FormattedLat = item.Latitude ?? 0;
        item.FormattedLng = item.Longitude ?? 0;

        NavigationService.Navigate<ContactUsOfficeDetailViewModel, BaseOfficeModel>(item);
    }
}
