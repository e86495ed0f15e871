/*
 * Describes one promotion: an image given both as a URL and as bytes, a target URL, an Order
 * value, a Default flag, and start and end dates. The dates are not nullable, so an unset date is
 * DateTime.MinValue.
 */
namespace Dradanor.Mobile.App.Core.Models.Promotions
{
    public class Promotion
    {
        public string Id { get; set; }

        public string ImageUrl { get; set; }

        public byte[] ImageData { get; set; }

        public string Url { get; set; }

        public int Order { get; set; }

        public bool Default { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
