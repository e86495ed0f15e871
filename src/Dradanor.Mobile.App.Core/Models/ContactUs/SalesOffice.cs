/*
 * Adapts a sales-office record with two phone lines to the shared office model. The constructor
 * sets the office type and fixed titles for the two lines, and the payload supplies the numbers,
 * hours and days. Other base texts, Email included, are forced to empty strings.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.ContactUs
{
    public class SalesOffice : BaseOfficeModel
    {
        public SalesOffice()
        {
            // The two titles are assigned here through sealed overrides that have setters, so the
            // fixed labels stay with each sales office.
            TypeOfOffice = OfficeType.SalesOffice;
            Phone1Title = "Group Sales";
            Phone2Title = "Individual Sales";
        }

        public override bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// The group-sales number fills the first phone slot, to match the "Group Sales" title.
        /// </summary>
        [JsonPropertyName("PhoneGroupSales")]
        public override string Phone1Number { get; set; }

        /// <summary>
        /// The individual-sales number fills the second phone slot, to match the "Individual Sales"
        /// title.
        /// </summary>
        [JsonPropertyName("PhoneIndividualSales")]
        public override string Phone2Number { get; set; }

        [JsonPropertyName("HoursOfOperation")]
        public override string RegularHoursOfOperation { get; set; }

        [JsonPropertyName("DaysOfOperation")]
        public override string RegularDaysOfOperation { get; set; }

        [JsonIgnore]
        public override string PageTitle { get => string.Empty; }

        [JsonIgnore]
        public override string DescriptionTitle { get => string.Empty; }

        [JsonIgnore]
        public override string Description { get => string.Empty; }

        /// <summary>
        /// Sealed, so no subclass can override it and change the property this constructor assigns.
        /// JsonIgnore keeps payload data from replacing the fixed label.
        /// </summary>
        [JsonIgnore]
        public override sealed string Phone1Title { get; set; }

        [JsonIgnore]
        public override sealed string Phone2Title { get; set; }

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
