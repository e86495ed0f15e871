/*
 * Carries a single Loaded flag that is set at construction and read-only afterward.
 */
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages;

public class DataLoadedMessage : MvxMessage
{
    public bool Loaded { get; private set; }

    public DataLoadedMessage(object sender, bool loaded)
        : base(sender)
    {
        Loaded = loaded;
    }
}
