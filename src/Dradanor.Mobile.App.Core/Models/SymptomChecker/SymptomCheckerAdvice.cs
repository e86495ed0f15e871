/*
 * Holds an advice title and text, and wraps the text in an HTML page.
 */
namespace Dradanor.Mobile.App.Core.Models.SymptomChecker
{
    public class SymptomCheckerAdvice
    {
        public string Title { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Text is inserted without encoding, so any markup in it renders as markup. The style
        /// argument goes inside a style element.
        /// </summary>
        public string FormattedSymptomCheckerAdviceHtml(string style)
        {
            return $"<html><head><style>{style}</style></head><body>{Text}</body></html>";
        }
    }
}
