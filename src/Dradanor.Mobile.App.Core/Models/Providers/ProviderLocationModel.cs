/*
 * Holds one provider address, phone and coordinates. The coordinates are non-nullable doubles, so
 * an absent value reads as 0.
 */
namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class ProviderLocationModel
    {
        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string StateOrProvince { get; set; }

        public string PostalCode { get; set; }

        public string Phone { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
