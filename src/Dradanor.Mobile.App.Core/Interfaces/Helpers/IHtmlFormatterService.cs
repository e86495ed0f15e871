namespace Dradanor.Mobile.App.Core.Interfaces.Helpers
{
    /// <summary>
    /// Adds a style tag to the provided html text for using correct text sizing on a device.
    /// </summary>
    public interface IHtmlFormatterService
    {
        string FormatHtmlForWebView(string text);
        /// <summary>
        /// The width is a string, not a number. The one-argument overload takes no width.
        /// </summary>
        string FormatHtmlForWebView(string text, string width);
    }
}
