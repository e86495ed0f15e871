/*
 * Holds a body area, a busy flag, the filter text and the filtered topic titles, which an async
 * Update refreshes.
 */
using Dradanor.Mobile.App.Core.Models.SymptomChecker;

namespace Dradanor.Mobile.App.Core.Interfaces.ViewModel
{
    public interface ISymptomCheckerKeywordSearchViewModel
    {
        string BodyArea { get; set; }
        bool IsBusy { get; set; }
        List<SymptomCheckerTitle> FilteredTopics { get; set; }
        string FilterText { get; set; }

        Task Update();
    }
}
