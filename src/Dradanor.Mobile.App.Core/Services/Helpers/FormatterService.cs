/*
 * Returns the phone number exactly as given, with no formatting applied.
 */
using Dradanor.Mobile.App.Core.Interfaces.Helpers;

namespace Dradanor.Mobile.App.Core.Services.Helpers
{
    public class FormatterService : IFormatterService
    {
        public string FormatPhoneNumber(string number)
        {
            return number;
        }
    }
}
