/*
 * Decides which version prompts apply by comparing the app version, set through SetAppVersion,
 * with the current and minimum versions in the assigned VersionModel. The answers are packaged
 * into a VersionHandlerRequest for a handler. Each read of Request recomputes every flag, and the
 * version a user chose to dismiss is kept in local storage under a fixed name.
 */
using System;
using Dradanor.Mobile.App.Core.Handlers;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.VersionCheck;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Core.ViewModels.VersionCheck
{
    public class VersionCheckViewModel : MvxViewModel, IVersionCheckViewModel
    {
        private readonly ILocalDataService _dataService;
        private const string CurrentVersionFileName = "CurrentVersion";

        public VersionCheckViewModel(ILocalDataService dataService)
        {
            _dataService = dataService;
        }

        public string Upgrade => "Upgrade";

        public string LeaveMeAlone => "Leave Me Alone!";

        #region Version Conditions

        /// <summary>
        /// True when the app is older than the current supported version and the user has not
        /// dismissed that exact version; e.g. app 1.2, current 1.3 and dismissed 1.3 gives false.
        /// </summary>
        bool IsCurrentVersion => AppVersion < CurrentSupportedAppVersion && CurrentSupportedAppVersion != LeaveMeAloneVersion;

        bool IsMinimumVersion => AppVersion < MinSupportedAppVersion;

        bool IsOsNotSupported => !Version.IsOsSupported;

        #endregion

        public Version LeaveMeAloneVersion
        {
            get
            {
                var stringData = _dataService.GetStringData(CurrentVersionFileName);
                // Missing or empty storage reads as version 0.0.0.0.
                return !string.IsNullOrEmpty(stringData) ? new Version(stringData) : new Version("0.0.0.0");
            }
            set => _dataService.WriteStringData(CurrentVersionFileName, value.ToString());
        }

        public object Context { get; set; }

        public Version SetAppVersion(string appVersion) => AppVersion = new Version(appVersion);

        public bool IsOsLegacy { get; set; }

        public Version AppVersion { get; private set; }

        public VersionModel Version { get; set; }

        private Version CurrentSupportedAppVersion => new Version(Version.VersionNumber);

        private Version MinSupportedAppVersion => new Version(Version.MinimumVersionNumber);

        /// <summary>
        /// Each prompt flag is split by IsOsLegacy into a normal and a legacy variant, so at most
        /// one of each pair is true; AppVersion and Version must be set before reading.
        /// </summary>
        public VersionHandlerRequest Request => new VersionHandlerRequest
        {
            Context = Context,
            IsCurrentAppVersion = IsCurrentVersion && !IsOsLegacy,
            IsMinimumAppVersion = IsMinimumVersion && !IsOsLegacy,
            IsCurrentAppLegacyVersion = IsCurrentVersion && IsOsLegacy,
            IsMinimumAppLegacyVersion = IsMinimumVersion && IsOsLegacy,
            Version = Version,
            LeaveMeAloneAction = version => LeaveMeAloneVersion = version,
            CurrentSupportedAppVersion = CurrentSupportedAppVersion,
            IsOsVersion = IsOsNotSupported && !IsOsLegacy,
            IsOsLegacyVersion = IsOsNotSupported && IsOsLegacy,
            Upgrade = Upgrade,
            LeaveMeAlone = LeaveMeAlone
        };
    }
}
