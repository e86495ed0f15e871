/*
 * Carries error text. Leaving out the argument gives "Error", but an explicit null stays null.
 */
using MvvmCross.Plugin.Messenger;
namespace Dradanor.Mobile.App.Core.Messages;

public class ErrorMessage : MvxMessage
{
    public ErrorMessage(object sender, string message = "Error")
        : base(sender)
    {
        Message = message;
    }

    public string Message { get; private set; }
}
