/*
 * Keeps a list of past provider searches, which starts empty.
 */
namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class RecentProviderSearchModel
    {
        public List<ProviderSearchModel> RecentSearches { get; set; } = new List<ProviderSearchModel>();
    }
}
