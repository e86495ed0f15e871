/*
 * Sends named analytics events to both Microsoft App Center and Firebase Analytics through one
 * shared instance. The two shorter SendEvent overloads feed the dictionary overload, which
 * normalises the event id and then reports to each backend in turn.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces.Logging;
using Firebase.Analytics;
using FirebaseBundle = Android.OS.Bundle;
using MicrosoftAnalytics = Microsoft.AppCenter.Analytics.Analytics;

namespace Dradanor.Mobile.App.Droid.Services
{
    public class AppAnalytics : IAppAnalytics
    {
        /// <summary>
        /// Shared instance, created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static AppAnalytics _service;

        public static AppAnalytics GetInstance()
        {
            return _service ??= new AppAnalytics();
        }

        public void SendEvent(string eventId)
        {
            SendEvent(eventId, null);
        }

        /// <summary>
        /// Wraps one name/value pair in a dictionary, so ("screen_view", "screen_name", "Home")
        /// becomes one event with one parameter.
        /// </summary>
        public void SendEvent(string eventId, string paramName, string value)
        {
            var p = new Dictionary<string, string>
                    {
                        {paramName, value}
                    };

            SendEvent(eventId, p);
        }

        public void SendEvent(string eventId, IDictionary<string,string> parameters)
        {
            // Spaces become underscores, so "screen view" is sent as "screen_view"; parameter
            // names and values are not changed.
            eventId = eventId.Replace(" ", "_");

            // Microsoft App Center
            MicrosoftAnalytics.TrackEvent(eventId, parameters);

            // Firebase Analytics
            try
            {
                // Only the Firebase half is guarded: an exception here is logged under
                // LogType.Firebase and swallowed, while one thrown by the App Center call above
                // reaches the caller before Firebase is tried.
                var fa = FirebaseAnalytics.GetInstance(Application.Context);
                if (parameters == null)
                {
                    fa.LogEvent(eventId, null);
                }
                else
                {
                    // Firebase takes a Bundle, so each dictionary entry is copied in as a string
                    // extra keyed by its parameter name.
                    var bundle = new FirebaseBundle();
                    foreach (var parameter in parameters)
                    {
                        bundle.PutString(parameter.Key, parameter.Value);
                    }

                    fa.LogEvent(eventId, bundle);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogType.Firebase, ex);
            }
        }
    }
}
