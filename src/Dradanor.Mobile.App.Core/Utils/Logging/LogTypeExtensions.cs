/*
 * Maps the app's log type to a Microsoft.Extensions.Logging level: Fatal becomes Critical and
 * Error stays Error. Every other value, including any added later, falls back to Warning.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Microsoft.Extensions.Logging;

namespace Dradanor.Mobile.App.Core.Utils.Logging
{
    public static class LogTypeExtensions
    {
        public static LogLevel ToLogLevel(this LogType type)
        {
            switch (type)
            {
                case LogType.Fatal:
                    return LogLevel.Critical;
                case LogType.Error:
                    return LogLevel.Error;
                default:
                    return LogLevel.Warning;
            }
        }
    }
}
