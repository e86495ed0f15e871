/*
 * Declares how app settings are read, written, initialized and reset, and how saved doctors, saved
 * claims or all data are cleared. Reading reports through a success or error callback instead of
 * returning a task.
 */
using Dradanor.Mobile.App.Core.Models.Settings;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IAppSettingsService
    {
        void GetAppSettings(Action<AppSettings> successAction, Action<Exception> errorAction);
        void InititalizeAppSettings();
        void SetAppSettings(AppSettings appSettingsModel);
        void ResetAppSettings(bool showMessage = true);
        void ResetAllData();
        void ClearSavedDoctors();
        void ClearSavedClaims();
    }
}
