/*
 * Turns a loading indicator on or off through ShowLoading. The text defaults to "Loading..." when
 * the caller leaves it out.
 */
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages;

public class LoadingMessage : MvxMessage
{
    public bool ShowLoading { get; private set; }
    public string Message { get; private set; }

    public LoadingMessage(object sender, bool showLoading, string message = "Loading...")
        : base(sender)
    {
        ShowLoading = showLoading;
        Message = message;
    }
}
