/*
 * Flattens provider models into small display models with name, specialty, distance text, primary
 * location contact details, coordinates and the saved flag. The list overload runs each element
 * through the single-provider overload.
 */
using System.Collections.Generic;
using System.Linq;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Models.Providers;

namespace Dradanor.Mobile.App.Core.Mappers
{
    public class TinyProviderMapper
    {
        /// <summary>
        /// Map method
        /// Takes in a provider and maps it to another object
        /// </summary>
        public IList<TinyProviderModel> Map(IList<ProviderModel> providers)
        {
            providers.ThrowIfNull(nameof(providers));

            // Select(Map) binds to the ProviderModel overload, so each element gets the same null
            // check and the new list keeps the input order.
            return providers.Select(Map).ToList();
        }

        /// <summary>
        /// Map method
        /// Takes in a provider and maps it to another object
        /// </summary>
        public TinyProviderModel Map(ProviderModel provider)
        {
            provider.ThrowIfNull(nameof(provider));

            // Every address and phone field falls back to an empty string when PrimaryLocation is
            // null. Coordinates are narrowed from double to float, which keeps about seven
            // significant digits, so 41.8781136 becomes roughly 41.87811.
            return new TinyProviderModel
            {
                Name = provider.FullName,
                Specialty = provider.Specialty,
                Distance = provider.DistanceString,
                Address = provider.PrimaryLocation == null ? string.Empty : provider.PrimaryLocation.AddressLine1,
                Address2 = provider.PrimaryLocation == null ? string.Empty : provider.PrimaryLocation.AddressLine2,
                City = provider.PrimaryLocation == null ? string.Empty : provider.PrimaryLocation.City,
                State = provider.PrimaryLocation == null ? string.Empty : provider.PrimaryLocation.StateOrProvince,
                Zip = provider.PrimaryLocation == null ? string.Empty : provider.PrimaryLocation.PostalCode,
                PhoneNumber = provider.PrimaryLocation == null ? string.Empty : provider.PrimaryLocation.Phone,
                Latitude = (float) provider.LatitiudeDouble,
                Longitude = (float) provider.LongitudeDouble,
                SavedDoctor = provider.SavedDoctor
            };
        }

    }
}
