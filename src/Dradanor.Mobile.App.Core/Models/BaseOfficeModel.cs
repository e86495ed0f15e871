/*
 * Holds the shared data of an office: display text, hours, up to four titled phone numbers, email,
 * web site, address parts and coordinates. Most display text members are virtual so that
 * subclasses can supply their own values. Members marked JsonIgnore are not written to or read
 * from JSON. TypeOfOffice and FormattedLat/FormattedLng must therefore be set in code, and the
 * Formatted address strings are worked out each time they are read.
 */
using System.Text.Json.Serialization;
using Dradanor.Mobile.App.Core.Models.ContactUs;

namespace Dradanor.Mobile.App.Core.Models
{
    public abstract class BaseOfficeModel : BaseModel
    {
        [JsonIgnore]
        public OfficeType TypeOfOffice { get; set; }

        public string OfficeName { get; set; }

        public virtual string PageTitle { get; set; }

        public virtual string DescriptionTitle { get; set; }

        public virtual string Description { get; set; }

        public virtual string HoursOfOperationTitle { get; set; }

        public virtual string RegularHoursOfOperation { get; set; }

        public virtual string RegularDaysOfOperation { get; set; }

        public virtual string OtherHoursOfOperation { get; set; }

        public virtual string OtherDaysOfOperation { get; set; }

        public virtual string Phone1Title { get; set; }

        public virtual string Phone1Number { get; set; }

        public virtual string Phone2Title { get; set; }

        public virtual string Phone2Number { get; set; }

        public virtual string Phone3Title { get; set; }

        public virtual string Phone3Number { get; set; }

        public virtual string Phone4Title { get; set; }

        public virtual string Phone4Number { get; set; }

        public virtual string EmailTitle { get; set; }

        public virtual string Email { get; set; }

        public virtual string WebSite { get; set; }

        public FullAddress PhysicalAddress { get; set; }

        public string Title { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string Address4 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        /// <summary>
        /// Latitude and Longitude are nullable, so a missing coordinate stays distinct from zero.
        /// The non-null FormattedLat and FormattedLng are separate properties that nothing here
        /// fills.
        /// </summary>
        public float? Latitude { get; set; }

        public float? Longitude { get; set; }

        [JsonIgnore]
        public float FormattedLat { get; set; }

        [JsonIgnore]
        public float FormattedLng { get; set; }

        /// <summary>
        /// Joins the non-blank Address1 to Address4, trimmed, with single spaces. For example " 12
        /// Main St ", null, "Suite 4" gives "12 Main St Suite 4". When Title is set, a newline goes
        /// in front so the street sits on the line below the title.
        /// </summary>
        [JsonIgnore]
        public string FormattedStreetAddress
        {
            get
            {
                var street = string.Join(" ", new[] { Address1, Address2, Address3, Address4 }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));
                return string.IsNullOrEmpty(Title) ? street : $"{Environment.NewLine}{street}";
            }
        }

        /// <summary>
        /// Drops the comma when City is blank and trims the result. City null, State "TX", Zip ""
        /// gives "TX". City "Austin", State "TX", Zip "78701" gives "Austin, TX 78701".
        /// </summary>
        [JsonIgnore]
        public string FormattedCityStateZip => string.IsNullOrWhiteSpace(City) ? $"{State} {Zip}".Trim() : $"{City}, {State} {Zip}".Trim();
    }
}
