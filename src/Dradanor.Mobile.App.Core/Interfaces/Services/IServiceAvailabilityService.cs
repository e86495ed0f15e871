/*
 * Fetches the service availability model asynchronously and takes no arguments.
 */
using Dradanor.Mobile.App.Core.Models.ServiceAvailability;

namespace Dradanor.Mobile.App.Core.Interfaces.Services
{
    public interface IServiceAvailabilityService
    {
        Task<ServiceAvailabilityModel> GetServiceAvailabilityModel();
    }
}
