/*
 * Holds a topic id, the topic itself and a busy flag. Update refreshes the view model, and
 * GetImageDetail looks up the detail for one topic image.
 */
using Dradanor.Mobile.App.Core.Models.SymptomChecker;

namespace Dradanor.Mobile.App.Core.Interfaces.ViewModel
{
    public interface ISymptomCheckerTopicViewModel
    {
        bool IsBusy { get; set; }
        int TopicId { get; set; }
        SymptomCheckerTopic Topic { get; set; }

        Task Update();
        Task<SymptomCheckerImageDetail> GetImageDetail(SymptomCheckerImage image);
    }
}
