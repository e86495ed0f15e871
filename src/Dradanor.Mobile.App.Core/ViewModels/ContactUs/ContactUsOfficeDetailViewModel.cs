/*
 * Presents one office's details on a detail screen. MvvmCross passes the office model to Prepare,
 * which stores it, copies its flat address fields into its PhysicalAddress object and builds a
 * title-to-number dictionary from its four phone slots. The other properties read OfficeDetail
 * each time they are evaluated, so they rely on Prepare having run with a non-null model. They
 * derive display strings such as the address block, the hours text and the page title.
 * CallPhoneNumber hands a chosen title and number to PhoneNumber.Call.
 */
namespace Dradanor.Mobile.App.Core.ViewModels.ContactUs
{
    using Dradanor.Mobile.App.Core.ApplicationObjects;
    using Dradanor.Mobile.App.Core.Interfaces;
    using Dradanor.Mobile.App.Core.Interfaces.Device;
    using Dradanor.Mobile.App.Core.Interfaces.Utils;
    using Dradanor.Mobile.App.Core.Models;
    using Dradanor.Mobile.App.Core.Models.ContactUs;
    using Dradanor.Mobile.App.Core.Utils;
    using MvvmCross.Navigation;
    using MvvmCross.ViewModels;
    using System;
    using System.Collections.Generic;

    public class ContactUsOfficeDetailViewModel
        : BaseViewModel,
        IMvxViewModel<BaseOfficeModel>
    {
        private readonly IDeviceConfig _deviceConfig;
        private BaseOfficeModel _officeDetail;
        private Dictionary<string, string> _phoneNumbers;

        public ContactUsOfficeDetailViewModel(IDeviceConfig deviceConfig, IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth)
            : base(aggregateService, appSession, navigationService, webAuth)
        {
            _deviceConfig = deviceConfig;
        }

        /// <summary>
        /// Order matters here: OfficeDetail must be assigned first, because both later steps read
        /// and modify the model through that property.
        /// </summary>
        public void Prepare(BaseOfficeModel parameter)
        {
            OfficeDetail = parameter;
            MapPhysicalAddress();
            SetPhoneNumbers();
        }

        public void MapPhysicalAddress()
        {
            // An existing PhysicalAddress is reused rather than replaced, so any of its fields not
            // overwritten below keep their values; a new FullAddress is created only when it is
            // null.
            OfficeDetail.PhysicalAddress = OfficeDetail.PhysicalAddress ?? new FullAddress();
            OfficeDetail.PhysicalAddress.Address1 = OfficeDetail.Address1;
            OfficeDetail.PhysicalAddress.Address2 = OfficeDetail.Address2;
            OfficeDetail.PhysicalAddress.Address3 = OfficeDetail.Address3;
            OfficeDetail.PhysicalAddress.Address4 = OfficeDetail.Address4;
            OfficeDetail.PhysicalAddress.City = OfficeDetail.City;
            // Coordinates come from the formatted values, which are also what the Latitude and
            // Longitude properties below return.
            OfficeDetail.PhysicalAddress.Latitude = OfficeDetail.FormattedLat;
            OfficeDetail.PhysicalAddress.Longitude = OfficeDetail.FormattedLng;
            OfficeDetail.PhysicalAddress.State = OfficeDetail.State;
            OfficeDetail.PhysicalAddress.Title = OfficeDetail.Title;
            OfficeDetail.PhysicalAddress.Zip = OfficeDetail.Zip;
        }

        /// <summary>
        /// A fresh dictionary is built and assigned once through PhoneNumbers, so bindings get a
        /// single change notification. Slots whose number is null or empty are skipped. Each key is
        /// the slot's title, or its fallback such as Phone2Title when the title is empty. Because
        /// TryAdd keeps the first entry for a repeated key, two slots both titled Main produce one
        /// entry holding slot 1's number.
        /// </summary>
        public void SetPhoneNumbers()
        {
            Dictionary<string, string> returnDict = new();

            var phone1Tuple = GetPhoneDictionaryTuple(OfficeDetail.Phone1Number, OfficeDetail.Phone1Title, "Phone1Title");
            var phone2Tuple = GetPhoneDictionaryTuple(OfficeDetail.Phone2Number, OfficeDetail.Phone2Title, "Phone2Title");
            var phone3Tuple = GetPhoneDictionaryTuple(OfficeDetail.Phone3Number, OfficeDetail.Phone3Title, "Phone3Title");
            var phone4Tuple = GetPhoneDictionaryTuple(OfficeDetail.Phone4Number, OfficeDetail.Phone4Title, "Phone4Title");

            // Phone1
            if (phone1Tuple.Item2 != null)
            {
                returnDict.TryAdd(phone1Tuple.Item1, phone1Tuple.Item2);
            }
            if (phone2Tuple.Item2 != null)
            {
                returnDict.TryAdd(phone2Tuple.Item1, phone2Tuple.Item2);
            }
            if (phone3Tuple.Item2 != null)
            {
                returnDict.TryAdd(phone3Tuple.Item1, phone3Tuple.Item2);
            }
            if (phone4Tuple.Item2 != null)
            {
                returnDict.TryAdd(phone4Tuple.Item1, phone4Tuple.Item2);
            }

            PhoneNumbers = returnDict;
        }

        /// <summary>
        /// Empty numbers are turned into null, so the caller only has to test Item2 against null to
        /// skip an unused slot. The title is never null, because the fallback is always a literal.
        /// </summary>
        public Tuple<string, string> GetPhoneDictionaryTuple(string phoneNumber, string phoneTitle, string alternateTitle)
        {
            string title = GetPhoneTitle(phoneTitle, alternateTitle);
            string number = string.IsNullOrEmpty(phoneNumber) ? null : phoneNumber;
            return new Tuple<string, string>(title, number);
        }

        /// <summary>
        /// Null and empty titles both fall back; for example ("", "Phone3Title") returns
        /// "Phone3Title".
        /// </summary>
        public string GetPhoneTitle(string title, string alternateTitle)
        {
            if (!string.IsNullOrEmpty(title))
            {
                return title;
            }
            else
            {
                return alternateTitle;
            }
        }

        /// <summary>
        /// Only OfficeDetail raises a notification here; derived properties such as Hours or
        /// PageTitle get none of their own when the model is replaced.
        /// </summary>
        public BaseOfficeModel OfficeDetail
        {
            get => _officeDetail;
            set
            {
                _officeDetail = value;
                RaisePropertyChanged(() => OfficeDetail);
            }
        }

        public float Longitude
        {
            get => OfficeDetail.FormattedLng;
        }

        public float Latitude
        {
            get => OfficeDetail.FormattedLat;
        }

        public string Description
        {
            get
            {
                // Returns empty when the description title is null or empty, or equals
                // HoursOfOperationTitle. Otherwise string.Format with "{0}" turns a null
                // Description into an empty string.
                if (string.IsNullOrEmpty(OfficeDetail.DescriptionTitle))
                {
                    return string.Empty;
                }
                else if (OfficeDetail.DescriptionTitle.Equals(OfficeDetail.HoursOfOperationTitle))
                {
                    return string.Empty;
                }
                else
                {
                    return string.Format("{0}", OfficeDetail.Description);
                }
            }
        }

        public string DescriptionTitle
        {
            get
            {
                // Only null is tested here, since an empty title yields an empty result either
                // way. Titles equal to the hours title or to "Reporting Fraud" are blanked.
                // Description does not check "Reporting Fraud", so that entry's text still shows
                // while its title is blank.
                if (OfficeDetail.DescriptionTitle == null)
                {
                    return string.Empty;
                }
                else if (OfficeDetail.DescriptionTitle.Equals(OfficeDetail.HoursOfOperationTitle) || OfficeDetail.DescriptionTitle.Equals("Reporting Fraud"))
                {
                    return string.Empty;
                }
                else
                {
                    return string.Format("{0}", OfficeDetail.DescriptionTitle);
                }
            }
        }

        public string FormattedAddress
        {
            // Title and street address are joined with no separator, and a platform newline puts
            // city, state and zip on a second line.
            get => OfficeDetail.Title + OfficeDetail.FormattedStreetAddress + Environment.NewLine + OfficeDetail.FormattedCityStateZip;
        }

        public Dictionary<string, string> PhoneNumbers
        {
            get { return _phoneNumbers; }
            set
            {
                _phoneNumbers = value;
                RaisePropertyChanged(() => PhoneNumbers);
            }
        }

        /// <summary>
        /// Maps fallback keys from SetPhoneNumbers, such as Phone3Title, to the label "Phone",
        /// while real titles pass through unchanged. The test is a case-sensitive substring match,
        /// so a real title containing both words is also replaced.
        /// </summary>
        public string PhoneTitleForKey(string key)
        {
            if (key.Contains("Phone") && key.Contains("Title"))
            {
                return "Phone";
            }
            else
            {
                return key;
            }
        }

        public string AppStoreLink => _deviceConfig.AppStoreLink;

        /// <summary>
        /// Returns empty unless regular hours are set. For example, hours "8am-5pm", days
        /// "Mon-Fri", other hours "9am-1pm" and other days "Sat" give "8am-5pm, Mon-Fri\n9am-1pm,
        /// Sat"; with no other hours the result is "8am-5pm, Mon-Fri".
        /// </summary>
        public string Hours
        {
            get
            {
                if (string.IsNullOrEmpty(OfficeDetail.RegularHoursOfOperation))
                {
                    return string.Empty;
                }
                var hours = OfficeDetail.RegularHoursOfOperation;
                var days = string.IsNullOrEmpty(OfficeDetail.OtherHoursOfOperation) ? OfficeDetail.RegularDaysOfOperation : $"{OfficeDetail.RegularDaysOfOperation}\n{OfficeDetail.OtherHoursOfOperation}, {OfficeDetail.OtherDaysOfOperation}";
                return $"{hours}, {days}";
            }
        }

        /// <summary>
        /// Prefers PageTitle, then OfficeName, and otherwise returns empty; null and empty values
        /// both count as missing.
        /// </summary>
        public string PageTitle
        {
            get
            {
                if (!string.IsNullOrEmpty(OfficeDetail.PageTitle))
                {
                    return OfficeDetail.PageTitle;
                }
                else if (!string.IsNullOrEmpty(OfficeDetail.OfficeName))
                {
                    return OfficeDetail.OfficeName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public void CallPhoneNumber(string title, string phoneNumber)
        {
            PhoneNumber.Call(title, phoneNumber);
        }
    }
}
