/*
 * Shared helpers for logging, building business-service URLs, formatting dates and money, recasing
 * text, and handling messenger tokens and collections. Money and casing use fixed US English
 * culture and dates use the invariant culture, so output does not follow the device's regional
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text.RegularExpressions;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Messages;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    public static class ExtensionMethods
    {
        private const string AlertTitle = "DRADANOR";
        private const string ShortDateFormat = "MM/dd/yyyy";
        private static readonly CultureInfo UsCulture = CultureInfo.GetCultureInfo("en-US");
        /// <summary>
        /// Matches the gap before a capital that follows a lower-case letter or digit. It also
        /// matches the gap before an acronym's last capital when a lower-case letter follows, so
        /// memberIDNumber becomes member ID Number.
        /// </summary>
        private static readonly Regex WordBoundaryRegex = new Regex("(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])");

        /// <summary>
        /// Returns the argument itself, so the check can sit inside an assignment.
        /// </summary>
        public static T ThrowIfNull<T>(this T obj, string paramName)
        {
            if (obj == null)
                throw new ArgumentNullException(paramName);

            return obj;
        }

        public static void LogInfo(this string message)
        {
            System.Diagnostics.Debug.WriteLine(message);
        }

        /// <summary>
        /// Besides writing to debug output, publishes an AlertMessage under the fixed alert title
        /// for any subscriber to show.
        /// </summary>
        public static void LogAlert(this string message)
        {
            System.Diagnostics.Debug.WriteLine(message);
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new AlertMessage(typeof(ExtensionMethods), AlertTitle, message));
        }

        public static void LogError(this Exception ex, string message = null)
        {
            if (message == null)
            {
                Logger.Log(LogType.Error, ex);
            }
            else
            {
                Logger.Log(LogType.Error, ex, message);
            }
        }

        /// <summary>
        /// The base already ends with a slash, so the relative path is appended exactly as given.
        /// </summary>
        public static string CreateUrl(this string relativeUri)
        {
            return AppConfig.BusinessServiceUriBase + relativeUri;
        }

        public static Uri CreateUri(this string relativeUri)
        {
            return new Uri(relativeUri.CreateUrl());
        }

        public static string GetShortDate(this DateTime date)
        {
            // Invariant culture keeps the slashes literal; under a culture with another date
            // separator they would be replaced.
            return date.ToString(ShortDateFormat, CultureInfo.InvariantCulture);
        }

        public static string GetShortDate(this DateTime? date)
        {
            return date.HasValue ? date.Value.GetShortDate() : string.Empty;
        }

        /// <summary>
        /// Hours 0–11 give Morning, 12–16 give Afternoon and 17–23 give Evening, so 16:59 is still
        /// Afternoon.
        /// </summary>
        public static TimeOfDay GetTimeOfDay(this DateTime date)
        {
            if (date.Hour < 12)
                return TimeOfDay.Morning;

            return date.Hour < 17 ? TimeOfDay.Afternoon : TimeOfDay.Evening;
        }

        public static string GetDecimalValue(this double value)
        {
            return value.ToString("C2", UsCulture);
        }

        public static string GetDecimalValue(this double? value)
        {
            return value.HasValue ? value.Value.GetDecimalValue() : string.Empty;
        }

        public static string GetDollarValue(this double value)
        {
            // An amount that is whole after rounding to cents drops its decimals. For example,
            // 12.996 rounds to 13.00 and shows as $13, while 12.5 shows as $12.50.
            return value.ToString(Math.Round(value, 2) % 1 == 0 ? "C0" : "C2", UsCulture);
        }

        public static string GetDollarValue(this double? value)
        {
            return value.HasValue ? value.Value.GetDollarValue() : string.Empty;
        }

        public static string GetDollarValue(this float value)
        {
            return ((double)value).GetDollarValue();
        }

        public static string GetDollarPaddingValue(this float value)
        {
            return value.ToString("C2", UsCulture);
        }

        public static string GetDollarPaddingValue(this float? value)
        {
            return value.HasValue ? value.Value.GetDollarPaddingValue() : string.Empty;
        }

        /// <summary>
        /// Lower-casing first is needed because TextInfo.ToTitleCase leaves all-capital words
        /// unchanged, so MAIN OFFICE becomes Main Office.
        /// </summary>
        public static string ToTitleCase(this string value)
        {
            return string.IsNullOrEmpty(value) ? value : UsCulture.TextInfo.ToTitleCase(value.ToLower(UsCulture));
        }

        public static string CamelToRegularCase(this string value)
        {
            return string.IsNullOrEmpty(value) ? value : WordBoundaryRegex.Replace(value, " ");
        }

        public static long ToUnixTimestamp(this DateTime date)
        {
            // A Utc date keeps its time, while a Local or Unspecified date is read with the
            // device's local offset. The result is in milliseconds.
            return new DateTimeOffset(date).ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// Returns null so callers can clear their stored token in the same statement: token =
        /// token.Unsubscribe&lt;T&gt;().
        /// </summary>
        public static MvxSubscriptionToken Unsubscribe<TMessage>(this MvxSubscriptionToken token) where TMessage : MvxMessage
        {
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<TMessage>(token);
            return null;
        }

        /// <summary>
        /// Items are added one at a time, so each one raises its own change notification.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}
