/*
 * Offers six Log overloads, each keyed by a LogType. Depending on the overload, they take an
 * exception, a message, a timestamp, or a dictionary of event values.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using System.Runtime.CompilerServices;

namespace Dradanor.Mobile.App.Core.Interfaces.Logging
{
    /// <summary>
    /// Interface for service that logs to our API
    /// </summary>
    public interface ILogReporter
    {
        /// <summary>
        /// The Caller attributes fill in the calling member, the source file path and the line
        /// number whenever callers leave those arguments out.
        /// </summary>
        void Log(LogType type, Exception ex, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
        void Log(LogType type, Exception ex, string message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
        /// <summary>
        /// This overload and the three below it have no Caller attributes, so they carry no
        /// call-site information.
        /// </summary>
        void Log(LogType type, Exception ex, Dictionary<string, string> eventDictionary);
        void Log(LogType type, string message, DateTime dateTime);
        void Log(LogType type, string message);
        void Log(LogType type, string message, Dictionary<string, string> eventDictionary);
    }
}
