/*
 * Static front for logging that resolves the ILogReporter from the container on every call and
 * forwards to it. The exception-only form sends the exception's message as the text, or null when
 * the exception is null. Caller details are passed as empty values, so the reporter gets no
 * member, file or line.
 */
using System;
using System.Collections.Generic;
using Dradanor.Mobile.App.Core.Interfaces.Logging;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.ApplicationObjects.Logging
{
    public static class Logger
    {
        private static ILogReporter Reporter => Mvx.IoCProvider.Resolve<ILogReporter>();

        public static void Log(LogType type, Exception ex)
        {
            Reporter.Log(type, ex, ex?.Message, string.Empty, string.Empty, 0);
        }

        public static void Log(LogType type, Exception ex, string message)
        {
            Reporter.Log(type, ex, message, string.Empty, string.Empty, 0);
        }

        public static void Log(LogType type, Exception ex, Dictionary<string, string> properties)
        {
            Reporter.Log(type, ex, properties);
        }
    }
}
