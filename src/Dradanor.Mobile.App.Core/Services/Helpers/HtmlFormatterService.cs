/*
 * Wraps an HTML fragment in a full page whose body style sets a light gray background and black
 * text, for display in a web view.
 */
using Dradanor.Mobile.App.Core.Interfaces.Helpers;

namespace Dradanor.Mobile.App.Core.Services.Helpers
{
    public class HtmlFormatterService : IHtmlFormatterService
    {
        public string FormatHtmlForWebView(string text)
        {
            const string head = "<html><head><style>body { background-color:#eee; color:#000; }</style></head><body>";
            const string tail = "</body></html>";

            return string.Format("{0}{1}{2}", head, text, tail);
        }

        /// <summary>
        /// The width argument is not used, so the output matches the one-argument overload.
        /// </summary>
        public string FormatHtmlForWebView(string text, string width)
        {
            return FormatHtmlForWebView(text);
        }
    }
}
