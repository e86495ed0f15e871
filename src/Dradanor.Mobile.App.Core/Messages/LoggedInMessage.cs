/*
 * Broadcasts a change in login state, with a separate flag for an expired session.
 */
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages
{
    public class LoggedInMessage : MvxMessage
    {
        public bool LoggedIn { get; private set; }
        public bool SessionExpired { get; private set; }

        /// <summary>
        /// Through this constructor, SessionExpired is always false.
        /// </summary>
        public LoggedInMessage(object sender, bool loggedIn) : base(sender)
        {
            SessionExpired = false;
            LoggedIn = loggedIn;
        }

        /// <summary>
        /// Lets the sender set both flags independently.
        /// </summary>
        public LoggedInMessage(object sender, bool loggedIn, bool sessionExpired) : base(sender)
        {
            SessionExpired = sessionExpired;
            LoggedIn = loggedIn;
        }
    }
}
