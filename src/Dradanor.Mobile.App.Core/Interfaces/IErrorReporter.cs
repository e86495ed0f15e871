/*
 * Accepts an error message string for reporting and returns nothing.
 */
namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IErrorReporter
    {
        void ReportError(string error);
    }
}
