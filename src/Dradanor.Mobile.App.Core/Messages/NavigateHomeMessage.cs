/*
 * Asks for navigation home, with a ForcedHome flag that subscribers can read.
 */
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages;

public class NavigateHomeMessage : MvxMessage
{
    public bool ForcedHome { get; private set; }

    /// <summary>
    /// With no flag given, ForcedHome is true.
    /// </summary>
    public NavigateHomeMessage(object sender)
        : base(sender)
    {
        ForcedHome = true;
    }

    public NavigateHomeMessage(object sender, bool forcedHome)
        : base(sender)
    {
        ForcedHome = forcedHome;
    }
}
