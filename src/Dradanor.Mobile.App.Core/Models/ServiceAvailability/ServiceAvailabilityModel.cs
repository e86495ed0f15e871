/*
 * Groups a title and message with the per-service availability list, which starts empty.
 */
namespace Dradanor.Mobile.App.Core.Models.ServiceAvailability;

public class ServiceAvailabilityModel
{
    public string Title { get; set; }

    public string Message { get; set; }

    public List<Service> Services { get; set; } = new List<Service>();
}
