/*
 * Fetches a version check model asynchronously and takes no arguments.
 */
using Dradanor.Mobile.App.Core.Models.VersionCheck;

namespace Dradanor.Mobile.App.Core.Interfaces.Services
{
    public interface IVersionCheckService
    {
        Task<VersionModel> GetVersionCheck();
    }
}
