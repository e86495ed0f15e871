/*
 * Adapts a local-office record to the shared office model. Three properties are read from the
 * payload: PhoneNumber, HoursOfOperation and DaysOfOperation. All other base texts, Email
 * included, are forced to empty strings.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.ContactUs
{
    public class LocalOffice : BaseOfficeModel
    {
        public LocalOffice()
        {
            // Tags every instance as a local office when it is constructed, before JSON fills in
            // any values.
            TypeOfOffice = OfficeType.LocalOffice;
        }

        public override bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// The payload names this field "PhoneNumber", where the other office kinds use their own
        /// names.
        /// </summary>
        [JsonPropertyName("PhoneNumber")]
        public override string Phone1Number { get; set; }

        [JsonPropertyName("HoursOfOperation")]
        public override string RegularHoursOfOperation { get; set; }

        [JsonPropertyName("DaysOfOperation")]
        public override string RegularDaysOfOperation { get; set; }

        [JsonIgnore]
        public override string Phone2Number => string.Empty;

        [JsonIgnore]
        public override string PageTitle { get => string.Empty; }

        [JsonIgnore]
        public override string DescriptionTitle { get => string.Empty; }

        [JsonIgnore]
        public override string Description { get => string.Empty; }

        /// <summary>
        /// Unlike the neighboring overrides, this one has no JsonIgnore. It is getter-only and
        /// always returns an empty string, so nothing can be deserialized into it.
        /// </summary>
        public override string Phone1Title { get => string.Empty; }

        [JsonIgnore]
        public override string Phone2Title { get => string.Empty; }

        [JsonIgnore]
        public override string Phone3Title { get => string.Empty; }

        [JsonIgnore]
        public override string Phone3Number { get => string.Empty; }

        [JsonIgnore]
        public override string Phone4Title { get => string.Empty; }

        [JsonIgnore]
        public override string Phone4Number { get => string.Empty; }

        [JsonIgnore]
        public override string EmailTitle { get => string.Empty; }

        /// <summary>
        /// Blanked, so any email the base model could supply is hidden for local offices.
        /// </summary>
        [JsonIgnore]
        public override string Email => string.Empty;

        [JsonIgnore]
        public override string WebSite { get => string.Empty; }

        [JsonIgnore]
        public override string HoursOfOperationTitle { get => string.Empty; }

        [JsonIgnore]
        public override string OtherHoursOfOperation => string.Empty;

        [JsonIgnore]
        public override string OtherDaysOfOperation => string.Empty;
    }
}
