/*
 * Stateless input checks in which null or whitespace input always fails. Email and zip values are
 * trimmed before matching. An email needs exactly one @ and a dot after it, so a@b fails. A zip
 * accepts 12345 or 12345-6789 but not nine bare digits.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    public class ValidationUtility
    {
        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.IgnoreCase);
        private static readonly Regex ZipCodeRegex = new Regex(@"^\d{5}(-\d{4})?$");

        public bool IsStringEmpty(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public bool IsValidEmail(string email)
        {
            return !IsStringEmpty(email) && EmailRegex.IsMatch(email.Trim());
        }

        public bool IsValidZipCode(string zip)
        {
            return !IsStringEmpty(zip) && ZipCodeRegex.IsMatch(zip.Trim());
        }

        public bool IsItemInCollection<T>(T item, IEnumerable<T> collection)
        {
            return item != null && collection != null && collection.Contains(item);
        }
    }
}
