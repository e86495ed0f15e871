/*
 * Pairs a display title with a URL.
 */
namespace Dradanor.Mobile.App.Core.Models.Helpers
{
    public class WebsiteModel
    {
        public string Title { get; set; }

        public string Url { get; set; }
    }
}
