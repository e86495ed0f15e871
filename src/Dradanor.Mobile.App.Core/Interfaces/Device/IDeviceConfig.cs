/*
 * Exposes a read-only app store link string from the device configuration.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Device
{
    public interface IDeviceConfig
    {
        string AppStoreLink { get; }
    }
}
