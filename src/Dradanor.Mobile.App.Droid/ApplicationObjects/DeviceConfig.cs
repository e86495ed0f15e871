/*
 * Builds the Play Store listing link for the running app by appending its package name after
 * "id=".
 */
using Android.App;
using Dradanor.Mobile.App.Core.Interfaces.Device;

namespace Dradanor.Mobile.App.Droid.ApplicationObjects
{
    public class DeviceConfig : IDeviceConfig
    {
        private const string PlayStoreUri = "https://play.google.com/store/apps/details?id=";

        public string AppStoreLink => $"{PlayStoreUri}{Application.Context.PackageName}";
    }
}
