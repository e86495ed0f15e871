/*
 * Keeps recent provider searches. A caller can save or delete one search model, read all searches
 * as a RecentProviderSearchModel, or clear them all.
 */
using Dradanor.Mobile.App.Core.Models.Providers;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IRecentSearchService
    {
        void SaveSearch(ProviderSearchModel searchModel);
        void DeleteSearch(ProviderSearchModel searchModel);
        RecentProviderSearchModel GetRecentSearches();
        void ClearAllSearches();
    }
}
