/*
 * Holds the current and minimum version numbers as strings, and whether the OS is supported.
 */
namespace Dradanor.Mobile.App.Core.Models.VersionCheck
{
    public class VersionModel
    {
        public string VersionNumber { get; set; }

        public string MinimumVersionNumber { get; set; }

        public bool IsOsSupported { get; set; }
    }
}
