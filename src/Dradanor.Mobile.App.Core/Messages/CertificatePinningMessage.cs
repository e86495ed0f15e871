/*
 * Carries only its sender; the message type alone is the signal.
 */
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages;

public class CertificatePinningMessage : MvxMessage
{
    public CertificatePinningMessage(object sender)
        : base(sender)
    {
    }
}
