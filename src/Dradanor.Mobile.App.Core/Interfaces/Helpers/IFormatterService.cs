/*
 * Takes a phone number string and returns it as a formatted string.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Helpers
{
    public interface IFormatterService
    {
        string FormatPhoneNumber(string number);
    }
}
