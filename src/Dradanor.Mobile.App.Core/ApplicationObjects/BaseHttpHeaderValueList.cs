/*
 * Carries the app and device details sent as custom X- headers and writes them onto either request
 * type the app uses. The header set is rebuilt from the current property values on each call. Any
 * property left null or empty is skipped, not sent blank.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Dradanor.Mobile.App.Core.Interfaces;

namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    /// <summary>
    /// Abstract but without abstract members, so a subclass only has to exist; HttpHeaderValueList
    /// adds nothing.
    /// </summary>
    public abstract class BaseHttpHeaderValueList : IHttpHeaderValueList
    {
        public const string HeaderIdAppVersion = "X-App-Version";
        public const string HeaderIdOsType = "X-OS-Type";
        public const string HeaderIdDeviceName = "X-Device-Name";
        public const string HeaderIdDeviceModel = "X-Device-Model";
        public const string HeaderIdOsVersion = "X-OS-Version";
        public const string HeaderIdDeviceType = "X-Device-Type";
        public const string HeaderIdAppName = "X-App-Name";

        public string AppVersion { get; set; }

        public string OsType { get; set; }

        public string DeviceName { get; set; }

        public string DeviceModel { get; set; }

        public string OsVersion { get; set; }

        public string DeviceType { get; set; }

        public string AppName { get; set; }

        /// <summary>
        /// The indexer replaces any value already set for the same header name.
        /// </summary>
        public void AddHeaders(HttpWebRequest request)
        {
            foreach (var header in Headers())
            {
                request.Headers[header.Key] = header.Value;
            }
        }

        /// <summary>
        /// TryAddWithoutValidation skips header format checks and adds a value instead of replacing
        /// one already present.
        /// </summary>
        public void AddHeaders(HttpRequestMessage request)
        {
            foreach (var header in Headers())
            {
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        private IEnumerable<KeyValuePair<string, string>> Headers()
        {
            return new Dictionary<string, string>
            {
                { HeaderIdAppVersion, AppVersion },
                { HeaderIdOsType, OsType },
                { HeaderIdDeviceName, DeviceName },
                { HeaderIdDeviceModel, DeviceModel },
                { HeaderIdOsVersion, OsVersion },
                { HeaderIdDeviceType, DeviceType },
                { HeaderIdAppName, AppName }
            }.Where(header => !string.IsNullOrEmpty(header.Value));
        }
    }
}
