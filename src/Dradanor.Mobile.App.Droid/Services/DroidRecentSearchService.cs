/*
 * Keeps a list of provider searches, newest first and capped at ten, stored under one key through
 * the local data service. Each save or delete reads the stored list, changes it in memory and
 * writes the whole list back. Reads replace a missing model or a null collection with an empty
 * one, so callers always get a usable list. Two searches count as the same when query and location
 * match case-insensitively after trimming and the network matches case-insensitively.
 */
using System;
using System.Collections.Generic;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.Providers;

namespace Dradanor.Mobile.App.Droid.Services
{
    public class DroidRecentSearchService : IRecentSearchService
    {
        private const string FileName = "RecentProviderSearches";
        private const int MaxRecentSearches = 10;

        private readonly ILocalDataService _localDataService;

        public DroidRecentSearchService(ILocalDataService localDataService)
        {
            _localDataService = localDataService;
        }

        public void SaveSearch(ProviderSearchModel searchModel)
        {
            if (searchModel == null)
            {
                return;
            }

            var recent = GetRecentSearches();
            // Removing any equal entry before inserting at the front moves a repeated search to
            // the top instead of listing it twice.
            recent.RecentSearches.RemoveAll(search => IsSameSearch(search, searchModel));
            recent.RecentSearches.Insert(0, searchModel);
            // Example: with ten stored and a new distinct search, the list holds eleven, and
            // RemoveRange(10, 1) drops the oldest.
            if (recent.RecentSearches.Count > MaxRecentSearches)
            {
                recent.RecentSearches.RemoveRange(MaxRecentSearches, recent.RecentSearches.Count - MaxRecentSearches);
            }

            _localDataService.WriteData(FileName, recent);
        }

        public void DeleteSearch(ProviderSearchModel searchModel)
        {
            var recent = GetRecentSearches();
            // Writes back only when something was removed. A null search matches nothing because
            // IsSameSearch requires the other search to be non-null.
            if (recent.RecentSearches.RemoveAll(search => IsSameSearch(search, searchModel)) > 0)
            {
                _localDataService.WriteData(FileName, recent);
            }
        }

        public RecentProviderSearchModel GetRecentSearches()
        {
            var recent = _localDataService.GetCollectionData<RecentProviderSearchModel>(FileName, true) ?? new RecentProviderSearchModel();
            recent.RecentSearches ??= new List<ProviderSearchModel>();
            return recent;
        }

        public void ClearAllSearches()
        {
            _localDataService.ClearData(FileName);
        }

        private static bool IsSameSearch(ProviderSearchModel search, ProviderSearchModel other)
        {
            return other != null
                   && string.Equals(search.SearchQuery?.Trim(), other.SearchQuery?.Trim(), StringComparison.OrdinalIgnoreCase)
                   && string.Equals(search.LocationName?.Trim(), other.LocationName?.Trim(), StringComparison.OrdinalIgnoreCase)
                   && string.Equals(search.Network, other.Network, StringComparison.OrdinalIgnoreCase);
        }
    }
}
