/*
 * Holds only the relative endpoint path for errors, as a constant.
 */
namespace Dradanor.Mobile.App.Core.Models.Errors
{
    public class ErrorResponse
    {
        public const string Uri = "v1/errors";
    }
}
