/*
 * The constructor takes only a sender. Title, Message and ServiceType are publicly settable and
 * keep their defaults unless assigned afterward.
 */
using Dradanor.Mobile.App.Core.Models.ServiceAvailability;
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages;
public class ServiceUnavailableMessage : MvxMessage
{
    public ServiceUnavailableMessage(object sender) : base(sender)
    {
    }

    public string Title { get; set; }
    public string Message { get; set; }
    public ServiceType ServiceType { get; set; }
}
