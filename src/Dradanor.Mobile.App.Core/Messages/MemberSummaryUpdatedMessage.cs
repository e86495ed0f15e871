/*
 * Carries only its sender; the message type is the signal.
 */
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages;

public class MemberSummaryUpdatedMessage : MvxMessage
{
    public MemberSummaryUpdatedMessage(object sender)
        : base(sender)
    {
    }
}
