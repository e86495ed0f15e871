/*
 * Turns an error message into an exception, logs it as an error and then raises ErrorReported. The
 * event is skipped when no handler is attached.
 */
using System;
using System.IO;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;

namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    public class ErrorApplicationObject : IErrorReporter, IErrorSource
    {
        public event EventHandler<ErrorEventArgs> ErrorReported;

        public void ReportError(string error)
        {
            var exception = new Exception(error);
            Logger.Log(LogType.Error, exception);
            ErrorReported?.Invoke(this, new ErrorEventArgs(exception));
        }
    }
}
