/*
 * Device kinds for promotions: an Android phone or tablet, an iPhone, or an iPad.
 */
namespace Dradanor.Mobile.App.Core.Models.Promotions
{
    public enum PromotionDeviceType
    {
        Android_Phone,
        Android_Tablet,
        iPhone,
        iPad
    }
}
