/*
 * Holds disposition text, an integer level and a list of questions. The list has no initializer
 * and may be null.
 */
namespace Dradanor.Mobile.App.Core.Models.SymptomChecker
{
    public class SymptomCheckerDisposition
    {
        public string Text { get; set; }

        public int Level { get; set; }

        public List<string> Questions { get; set; }
    }
}
