/*
 * Carries the text sent for a suggestion lookup.
 */
namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class SuggestQuery
    {
        public string Query { get; set; }
    }
}
