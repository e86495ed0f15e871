/*
 * On construction, subscribes to the app domain's unhandled exceptions and logs each one as Fatal.
 * A thrown object that is not an Exception is logged as null, and each instance adds its own
 * subscription.
 */
using System;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;

namespace Dradanor.Mobile.App.Droid.ApplicationObjects
{
    public class DroidLogConfiguration : ILogConfiguration
    {
        public DroidLogConfiguration()
        {
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Logger.Log(LogType.Fatal, args.ExceptionObject as Exception);
        }
    }
}
