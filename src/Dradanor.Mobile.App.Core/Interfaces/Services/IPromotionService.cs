/*
 * Fetches promotions for one device type asynchronously and clears promotion data.
 */
using Dradanor.Mobile.App.Core.Models.Promotions;


namespace Dradanor.Mobile.App.Core.Interfaces.Services
{
    public interface IPromotionService
    {
        Task<PromotionsModel> GetPromotionsAsync(PromotionDeviceType deviceType);
        void ClearPromotionsData();
    }
}
