// Stand-in for Android.Content.ISharedPreferences: a named set of key/value settings of the app.
namespace Android.Content
{
    public interface ISharedPreferences
    {
        IDictionary<string, object> All { get; }

        bool Contains(string key);

        ISharedPreferencesEditor Edit();

        bool GetBoolean(string key, bool defValue);

        float GetFloat(string key, float defValue);

        int GetInt(string key, int defValue);

        long GetLong(string key, long defValue);

        string GetString(string key, string defValue);
    }
}
