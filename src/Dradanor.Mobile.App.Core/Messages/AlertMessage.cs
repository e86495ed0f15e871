/*
 * Carries an alert title and text. Logoff defaults to false, and all three values are fixed at
 * construction.
 */
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages;

public class AlertMessage : MvxMessage
{
    public string Title { get; }
    public string Message { get; }
    public bool Logoff { get; }

    public AlertMessage(object sender, string title, string message, bool logoff = false)
        : base(sender)
    {
        Title = title;
        Message = message;
        Logoff = logoff;
    }
}
