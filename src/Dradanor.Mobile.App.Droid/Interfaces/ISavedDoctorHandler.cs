/*
 * Contract for showing one saved provider model.
 */
using Dradanor.Mobile.App.Core.Models.Providers;

namespace Dradanor.Mobile.App.Droid.Interfaces
{
    public interface ISavedDoctorHandler
    {
        void ShowSavedProvider(ProviderModel provider);
    }
}
