/*
 * Carries only its sender; its type is the whole signal.
 */
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages;

public class CompleteMemberMessage : MvxMessage
{
    public CompleteMemberMessage(object sender)
        : base(sender)
    {
    }
}
