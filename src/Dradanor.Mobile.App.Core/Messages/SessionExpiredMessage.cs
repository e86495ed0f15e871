/*
 * Carries only its sender; the message type is the signal.
 */
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages;

public class SessionExpiredMessage : MvxMessage
{
    public SessionExpiredMessage(object sender)
        : base(sender)
    {
    }
}
