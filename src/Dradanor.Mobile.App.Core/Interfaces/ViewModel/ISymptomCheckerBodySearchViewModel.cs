/*
 * Holds a busy flag, the filter text and the filtered list of body areas, which an async Update
 * refreshes.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.ViewModel
{
    public interface ISymptomCheckerBodySearchViewModel
    {
        bool IsBusy { get; set; }
        List<string> FilteredBodyAreas { get; set; }
        string FilterText { get; set; }

        Task Update();
    }
}
