/*
 * Builds contact, directions and share models for a provider or an office. Provider versions take
 * a location and a title, except contacts, which take the whole provider. Office versions take
 * only the office model.
 */
using Dradanor.Mobile.App.Core.Models;
using Dradanor.Mobile.App.Core.Models.Providers;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IAppService
    {
        AddToContactsModel GetAddToContactsModel(ProviderModel provider);
        DirectionsModel GetDirectionsModel(ProviderLocationModel location, string title);
        ShareModel GetShareModel(ProviderLocationModel location, string title);
        AddToContactsModel GetAddToContactsModel(BaseOfficeModel officeModel);
        DirectionsModel GetDirectionsModel(BaseOfficeModel officeModel);
        ShareModel GetShareModel(BaseOfficeModel officeModel);
    }
}
