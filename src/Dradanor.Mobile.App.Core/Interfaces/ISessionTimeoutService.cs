/*
 * Controls a session timeout through start, stop and restart calls and a settable running flag.
 */
namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface ISessionTimeoutService
    {
        bool ServiceRunning { get; set; }
        void Start();
        void Stop();
        void Restart();
    }
}
