/*
 * Declares the state a version check view model exposes: settable versions, context and legacy-OS
 * flag, plus read-only app version and handler request.
 */
using Dradanor.Mobile.App.Core.Handlers;
using Dradanor.Mobile.App.Core.Models.VersionCheck;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.ViewModels.VersionCheck;

public interface IVersionCheckViewModel
{
    public Version LeaveMeAloneVersion { set; get; }
    public object Context { set; get; }
    public Version AppVersion { get; }
    /// <summary>
    /// AppVersion has no setter here, and this is the only member taking a version as a string.
    /// </summary>
    public Version SetAppVersion(string appVersion);
    public bool IsOsLegacy { set; get; }
    public VersionModel Version { set; get; }
    public VersionHandlerRequest Request { get; } 
}
