/*
 * Describes one provider result. It holds identity, specialty, a distance already formatted as
 * text, gender and new-patient status. It also holds medical school and two residency entries, a
 * list of codes, coordinates, a primary location and other locations, the provider type and a
 * saved flag.
 */
using Dradanor.Mobile.App.Core.Models.Enums;

namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class ProviderModel
    {
        public string UniqueIdentifier { get; set; }

        public string FullName { get; set; }

        public string Specialty { get; set; }

        public string DistanceString { get; set; }

        public string Gender { get; set; }

        public bool AcceptingNewPatients { get; set; }

        public string MedicalSchoolName { get; set; }

        public string ResidencyName1 { get; set; }

        public string ResidencyName2 { get; set; }

        public string YearOfResidency1 { get; set; }

        public string YearOfResidency2 { get; set; }

        /// <summary>
        /// BlueDistinctionCodes starts as an empty list. OtherLocations has no initializer and may
        /// be null.
        /// </summary>
        public List<string> BlueDistinctionCodes { get; set; } = new List<string>();

        public double LatitiudeDouble { get; set; }

        public double LongitudeDouble { get; set; }

        public ProviderLocationModel PrimaryLocation { get; set; }

        public IEnumerable<ProviderLocationModel> OtherLocations { get; set; }

        public ProviderType ProviderType { get; set; }

        public bool SavedDoctor { get; set; }
    }
}
