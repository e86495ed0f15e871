/*
 * Carries only its sender; the message type itself is the signal.
 */
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages;

public class ActiveMemberMessage : MvxMessage
{
    public ActiveMemberMessage(object sender)
        : base(sender)
    {
    }
}
