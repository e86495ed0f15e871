/*
 * Looks up a geocode result for an address string asynchronously.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Services
{
    using Models.Location;
    using System.Threading.Tasks;

    public interface IGeoCodeService
    {
        Task<GeoCodeResultModel> GetAddress(string address);
    }
}
