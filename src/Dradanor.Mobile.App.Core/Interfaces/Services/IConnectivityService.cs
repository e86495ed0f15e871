namespace Dradanor.Mobile.App.Core.Interfaces.Services
{
    /// <summary>
    /// Read-only, with no change notification, so re-read it before each use.
    /// </summary>
    public interface IConnectivityService
    {
        /// <summary>
        /// Returns value representing if the device's is currently connected to a data source
        /// </summary>
        /// <value><c>true</c> if is connected; otherwise, <c>false</c>.</value>
        bool IsConnected { get; }
    }
}
