/*
 * Stores app data on Android in two places: simple values in the default shared preferences, and
 * models as JSON files in the app's internal files folder. Named data files get a .json suffix and
 * expire 24 hours after their last write unless the caller ignores time. Promotions use a file
 * name and timeout from the presenter and are judged by their stored CachedTime. Read and Write
 * are the shared file helpers, logging failures and returning default or false. ClearData removes
 * both the file and the preference with the same name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.App;
using Android.Content;
using Android.Preferences;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models;
using Dradanor.Mobile.App.Core.Models.Promotions;

namespace Dradanor.Mobile.App.Droid.Services
{
    public class DroidLocalDataPreferenceService : ILocalDataService
    {
        private const string PasswordKey = "Password";
        private const string DataFileExtension = ".json";
        private const int DataCacheTimeoutHours = 24;

        /// <summary>
        /// IncludeFields makes public fields, not only properties, round-trip through JSON.
        /// </summary>
        private static readonly JsonSerializerOptions SerializerOptions = new JsonSerializerOptions { IncludeFields = true };

        private readonly GeneralPresenter _generalPresenter;

        public DroidLocalDataPreferenceService(GeneralPresenter generalPresenter)
        {
            _generalPresenter = generalPresenter;
        }

        private static ISharedPreferences Preferences => PreferenceManager.GetDefaultSharedPreferences(Application.Context);

        /// <summary>
        /// The app-internal files folder; every data file sits directly in it, and
        /// ClearDataContains scans it.
        /// </summary>
        private static string DataDirectory => Application.Context.FilesDir.AbsolutePath;

        /// <summary>
        /// The presenter's file name is used as given, with no .json suffix added.
        /// </summary>
        private string PromotionFilePath => Path.Combine(DataDirectory, _generalPresenter.PromotionFileName);

        public bool GetBoolData(string fileName)
        {
            // A missing key reads as false; the string getters below return null instead.
            return Preferences.GetBoolean(fileName, false);
        }

        public void WriteBoolData(string fileName, bool value)
        {
            // Apply updates the in-memory preferences at once and writes to disk in the
            // background.
            Preferences.Edit().PutBoolean(fileName, value).Apply();
        }

        public string GetPassword()
        {
            return Preferences.GetString(PasswordKey, null);
        }

        public void SetPassword(string value)
        {
            Preferences.Edit().PutString(PasswordKey, value).Apply();
        }

        public string GetStringData(string fileName)
        {
            return Preferences.GetString(fileName, null);
        }

        public void WriteStringData(string fileName, string value)
        {
            Preferences.Edit().PutString(fileName, value).Apply();
        }

        /// <summary>
        /// Returns null when the file is missing, older than 24 hours (unless ignoreTime), holds
        /// invalid JSON, or fails the model's IsValid check.
        /// </summary>
        public T GetData<T>(string fileName, bool ignoreTime = false) where T : BaseModel
        {
            var data = Read<T>(DataFilePath(fileName), CacheTimeout(ignoreTime));
            return data != null && data.IsValid() ? data : null;
        }

        /// <summary>
        /// Same as GetData without the validity check, so it also serves non-model types such as
        /// lists. Missing or stale data gives default(T).
        /// </summary>
        public T GetCollectionData<T>(string fileName, bool ignoreTime = false)
        {
            return Read<T>(DataFilePath(fileName), CacheTimeout(ignoreTime));
        }

        public bool WriteData(string fileName, BaseModel data)
        {
            // Serializes with the runtime type, so fields of derived models are written; a null
            // model is written as JSON null.
            return Write(DataFilePath(fileName), data, data?.GetType() ?? typeof(BaseModel));
        }

        public bool WriteData<T>(string fileName, T data)
        {
            return Write(DataFilePath(fileName), data, data?.GetType() ?? typeof(T));
        }

        public string GetSerializedData(BaseModel data)
        {
            return JsonSerializer.Serialize(data, data?.GetType() ?? typeof(BaseModel), SerializerOptions);
        }

        public bool WritePromotionData(PromotionsModel promotions)
        {
            return Write(PromotionFilePath, promotions, typeof(PromotionsModel));
        }

        public PromotionsModel GetPromotionData()
        {
            var promotions = Read<PromotionsModel>(PromotionFilePath, null);
            // Age is measured from the stored CachedTime, not the file date. With a timeout of 12,
            // data cached 13 hours ago returns null.
            if (promotions == null || DateTime.Now - promotions.CachedTime > TimeSpan.FromHours(_generalPresenter.PromotionsCacheTimeout))
            {
                return null;
            }

            return promotions;
        }

        public void ClearPromotionsData()
        {
            // File.Delete does nothing when the file is already gone.
            File.Delete(PromotionFilePath);
        }

        public void ClearData(string fileName)
        {
            // An empty name is ignored; otherwise both the data file and the preference with that
            // name are removed.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            File.Delete(DataFilePath(fileName));
            Preferences.Edit().Remove(fileName).Apply();
        }

        public void ClearDataContains(string key)
        {
            // Ordinal, case-sensitive substring match on the name without its extension. Key "123"
            // removes "claims_123.json" and "123_doctors.json"; an empty key matches every file.
            foreach (var file in Directory.EnumerateFiles(DataDirectory, "*" + DataFileExtension)
                         .Where(f => Path.GetFileNameWithoutExtension(f).Contains(key, StringComparison.Ordinal)))
            {
                File.Delete(file);
            }

            // All matching preference removals share one editor and are applied once at the end.
            var editor = Preferences.Edit();
            foreach (var preference in Preferences.All.Keys.Where(k => k.Contains(key, StringComparison.Ordinal)))
            {
                editor.Remove(preference);
            }

            editor.Apply();
        }

        private static TimeSpan? CacheTimeout(bool ignoreTime)
        {
            // Null means Read applies no age limit.
            return ignoreTime ? null : TimeSpan.FromHours(DataCacheTimeoutHours);
        }

        private static string DataFilePath(string fileName)
        {
            // Null for an empty name, which makes Read return default and Write return false.
            return string.IsNullOrEmpty(fileName) ? null : Path.Combine(DataDirectory, fileName + DataFileExtension);
        }

        private static T Read<T>(string path, TimeSpan? timeout)
        {
            if (path == null || !File.Exists(path))
            {
                return default;
            }

            // Age comes from the file's last write time in UTC. With the 24-hour limit, a file
            // written 25 hours ago counts as absent.
            if (timeout.HasValue && DateTime.UtcNow - File.GetLastWriteTimeUtc(path) > timeout.Value)
            {
                return default;
            }

            try
            {
                // Only JSON errors are caught here; other failures, such as I/O errors while
                // reading, reach the caller.
                return JsonSerializer.Deserialize<T>(File.ReadAllText(path), SerializerOptions);
            }
            catch (JsonException e)
            {
                Logger.Log(LogType.Error, e, new Dictionary<string, string>
                {
                    { LogApplicationObject.CLASS, nameof(DroidLocalDataPreferenceService) },
                    { LogApplicationObject.METHOD, nameof(Read) },
                    { "File", Path.GetFileName(path) }
                });
                return default;
            }
        }

        private static bool Write(string path, object data, Type type)
        {
            if (path == null)
            {
                return false;
            }

            try
            {
                // Replaces any existing file. Any failure, including a serialization error, is
                // logged and reported as false.
                File.WriteAllText(path, JsonSerializer.Serialize(data, type, SerializerOptions));
                return true;
            }
            catch (Exception e)
            {
                Logger.Log(LogType.Error, e, new Dictionary<string, string>
                {
                    { LogApplicationObject.CLASS, nameof(DroidLocalDataPreferenceService) },
                    { LogApplicationObject.METHOD, nameof(Write) },
                    { "File", Path.GetFileName(path) }
                });
                return false;
            }
        }
    }
}
