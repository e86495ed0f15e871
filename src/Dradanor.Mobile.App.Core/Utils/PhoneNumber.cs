/*
 * Starts a phone call by opening a tel: URI through the MAUI launcher.
 */
using System.Linq;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Microsoft.Maui.ApplicationModel;

namespace Dradanor.Mobile.App.Core.Utils
{
    public static class PhoneNumber
    {
        public static void Call(string title, string phoneNumber)
        {
            // Keeps only digits and plus signs, so "(555) 123-4567" becomes "5551234567"; a null
            // number counts as empty.
            var digits = new string((phoneNumber ?? string.Empty).Where(c => char.IsDigit(c) || c == '+').ToArray());
            if (digits.Length == 0)
            {
                $"No number to call for {title}".LogInfo();
                return;
            }

            $"Calling {title} {digits}".LogInfo();
            // Not awaited; a faulted launch is only logged.
            Launcher.OpenAsync($"tel:{digits}").ContinueWith(t => t.Exception.LogError(), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
