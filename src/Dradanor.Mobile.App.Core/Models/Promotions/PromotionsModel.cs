/*
 * Holds the list of promotions, which starts empty, and the time it was cached.
 */
namespace Dradanor.Mobile.App.Core.Models.Promotions
{
    public class PromotionsModel
    {
        public List<Promotion> Promotions { get; set; } = new List<Promotion>();

        public DateTime CachedTime { get; set; }
    }
}
