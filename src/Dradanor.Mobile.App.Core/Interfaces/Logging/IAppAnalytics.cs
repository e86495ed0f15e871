/*
 * Sends analytics events by id, either with no parameters, with one named parameter, or with a
 * dictionary of parameters.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Logging
{
    public interface IAppAnalytics
    {
        void SendEvent(string eventId);
        void SendEvent(string eventId, string paramName, string value);
        void SendEvent(string eventId, IDictionary<string, string> parameters);
    }
}
