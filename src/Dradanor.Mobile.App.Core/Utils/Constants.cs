/*
 * Holds two shared string constants: a namespace name and a label.
 */
namespace Dradanor.Mobile.App.Core.Utils
{
    public static class Constants
    {
        public const string GeneralNamespace = "Dradanor.Mobile.App.Core";
        public const string Shared = "Shared";
    }
}
