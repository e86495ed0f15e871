/*
 * Carries everything a version-check handler chain reads: version flags and model, the current
 * supported version, a platform Context, the Upgrade and LeaveMeAlone texts, and a callback taking
 * a Version.
 */
using System;
using Dradanor.Mobile.App.Core.Models.VersionCheck;

namespace Dradanor.Mobile.App.Core.Handlers;

public class VersionHandlerRequest : OsLegacyVersionHandlerRequest
{
    public object Context { get; set; }
    public bool IsCurrentAppVersion { get; set; }
    public bool IsMinimumAppVersion { get; set; }
    public bool IsCurrentAppLegacyVersion { get; set; }
    public bool IsMinimumAppLegacyVersion { get; set; }
    public VersionModel Version { get; set; }
    public Action<Version> LeaveMeAloneAction { get; set; }
    public Version CurrentSupportedAppVersion { get; set; }
    public bool IsOsVersion { get; set; }
    public string Upgrade { get; set; }
    public string LeaveMeAlone { get; set; }
}
