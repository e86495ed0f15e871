/*
 * Holds a flat provider summary: name, specialty, a distance already formatted as text, address
 * parts, phone, coordinates as floats and a saved flag. Unlike ProviderModel, it keeps the address
 * as separate strings rather than a location object.
 */
namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class TinyProviderModel
    {
        public string Name { get; set; }

        public string Specialty { get; set; }

        public string Distance { get; set; }

        public string Address { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string PhoneNumber { get; set; }

        public float Latitude { get; set; }

        public float Longitude { get; set; }

        public bool SavedDoctor { get; set; }
    }
}
