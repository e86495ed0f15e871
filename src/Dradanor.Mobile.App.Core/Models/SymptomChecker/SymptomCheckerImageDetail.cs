/*
 * Holds an image URL with a title and caption, and renders the image and caption into an HTML
 * page.
 */
using System.Net;

namespace Dradanor.Mobile.App.Core.Models.SymptomChecker
{
    public class SymptomCheckerImageDetail
    {
        public string Title { get; set; }

        public string ImageUrl { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// ImageUrl and Caption are HTML-encoded, so quotes or angle brackets in them stay literal
        /// text. The style argument is inserted unchanged. max-width:100% keeps the image within
        /// the page width.
        /// </summary>
        public string FormattedSymptomCheckerImageHtml(string style)
        {
            return $"<html><head><style>{style}</style></head><body><img src=\"{WebUtility.HtmlEncode(ImageUrl)}\" style=\"max-width:100%\"/><p>{WebUtility.HtmlEncode(Caption)}</p></body></html>";
        }
    }
}
