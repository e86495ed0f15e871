/*
 * Holds a suggestion's text and its provider type as strings.
 */
namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class SuggestionResultItem
    {
        public string Text { get; set; }

        public string ProviderType { get; set; }

        /// <summary>
        /// Returns an empty string instead of null, so anything that displays the item through
        /// ToString never gets null.
        /// </summary>
        public override string ToString()
        {
            return Text ?? string.Empty;
        }
    }
}
