/*
 * Writes log entries from the app's own LogType calls and through the standard ILogger interface.
 * Every entry ends in Write, which sends warnings and worse to standard error and everything else
 * to debug output. The LogType overloads convert the type to a level and always write. The ILogger
 * path first drops anything below Warning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Dradanor.Mobile.App.Core.Interfaces.Logging;
using Dradanor.Mobile.App.Core.Utils.Logging;
using Microsoft.Extensions.Logging;

namespace Dradanor.Mobile.App.Core.ApplicationObjects.Logging
{
    public class LogApplicationObject : ILogReporter, ILogger
    {
        public const string CLASS = "Class";
        public const string METHOD = "Method";

        /// <summary>
        /// The compiler fills the caller attributes when they are not passed, giving a prefix such
        /// as "Load (Foo.cs:42) " before the exception text.
        /// </summary>
        public void Log(LogType type, Exception ex, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Write(type.ToLogLevel(), $"{Caller(memberName, sourceFilePath, sourceLineNumber)}{ex}");
        }

        public void Log(LogType type, Exception ex, string message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Write(type.ToLogLevel(), $"{Caller(memberName, sourceFilePath, sourceLineNumber)}{message}{Environment.NewLine}{ex}");
        }

        public void Log(LogType type, Exception ex, Dictionary<string, string> eventDictionary)
        {
            Write(type.ToLogLevel(), $"{Describe(eventDictionary)}{Environment.NewLine}{ex}");
        }

        /// <summary>
        /// The timestamp uses the round-trip "O" format, which keeps the offset or UTC marker.
        /// </summary>
        public void Log(LogType type, string message, DateTime dateTime)
        {
            Write(type.ToLogLevel(), $"{dateTime:O} {message}");
        }

        public void Log(LogType type, string message)
        {
            Write(type.ToLogLevel(), message);
        }

        public void Log(LogType type, string message, Dictionary<string, string> eventDictionary)
        {
            Write(type.ToLogLevel(), $"{message} {Describe(eventDictionary)}");
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            if (!IsEnabled(logLevel))
                return;

            var message = formatter(state, exception);
            Write(logLevel, exception == null ? message : $"{message}{Environment.NewLine}{exception}");
        }

        /// <summary>
        /// Only Warning, Error and Critical pass. None sits above Critical in the enum, so it has
        /// to be excluded by name.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel)
        {
            return logLevel >= LogLevel.Warning && logLevel != LogLevel.None;
        }

        public IDisposable BeginScope<TState>(TState state) where TState : notnull
        {
            return null;
        }

        /// <summary>
        /// An empty member name yields no prefix at all, as happens when a caller passes empty
        /// caller details explicitly.
        /// </summary>
        private static string Caller(string memberName, string sourceFilePath, int sourceLineNumber)
        {
            return string.IsNullOrEmpty(memberName) ? string.Empty : $"{memberName} ({Path.GetFileName(sourceFilePath)}:{sourceLineNumber}) ";
        }

        /// <summary>
        /// A null dictionary gives an empty string. Otherwise the pairs read "a=1, b=2" in the
        /// dictionary's enumeration order.
        /// </summary>
        private static string Describe(Dictionary<string, string> eventDictionary)
        {
            return eventDictionary == null ? string.Empty : string.Join(", ", eventDictionary.Select(kv => $"{kv.Key}={kv.Value}"));
        }

        private static void Write(LogLevel level, string text)
        {
            if (level >= LogLevel.Warning)
            {
                Console.Error.WriteLine($"[{level}] {text}");
            }
            else
            {
                System.Diagnostics.Debug.WriteLine($"[{level}] {text}");
            }
        }
    }
}
