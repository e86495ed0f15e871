// Stand-in for Android's shared preferences: each name is a JSON file in the device folder (shared_prefs/<name>.json).
using System.Text.Json;
using Android.Content;

namespace AndroidHost
{
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> Instances = new Dictionary<string, SharedPreferences>();

        private readonly string _path;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        private SharedPreferences(string path)
        {
            _path = path;
            if (File.Exists(path))
            {
                // The file is JSON, which keeps no Java types. A float that holds a whole number
                // therefore comes back as a long.
                foreach (var property in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
                {
                    _values[property.Name] = property.Value.ValueKind switch
                    {
                        JsonValueKind.True => true,
                        JsonValueKind.False => false,
                        JsonValueKind.Number when property.Value.TryGetInt64(out var whole) => whole,
                        JsonValueKind.Number => property.Value.GetSingle(),
                        _ => property.Value.GetString()
                    };
                }
            }
        }

        public IDictionary<string, object> All
        {
            get
            {
                lock (_values)
                {
                    return new Dictionary<string, object>(_values);
                }
            }
        }

        public static SharedPreferences Open(string name)
        {
            var path = Path.Combine(Device.DataDirectory, "shared_prefs", name + ".json");
            lock (Instances)
            {
                if (!Instances.TryGetValue(path, out var preferences))
                {
                    preferences = new SharedPreferences(path);
                    Instances[path] = preferences;
                }

                return preferences;
            }
        }

        public static void Forget()
        {
            lock (Instances)
            {
                Instances.Clear();
            }
        }

        public bool Contains(string key) => Value(key) != null;

        public ISharedPreferencesEditor Edit() => new Editor(this);

        public bool GetBoolean(string key, bool defValue) => Value(key) is bool value ? value : defValue;

        /// <summary>
        /// A stored value of another type is converted here. Android throws ClassCastException when
        /// the stored type differs from the type requested.
        /// </summary>
        public float GetFloat(string key, float defValue) => Value(key) is object value ? Convert.ToSingle(value) : defValue;

        public int GetInt(string key, int defValue) => Value(key) is object value ? Convert.ToInt32(value) : defValue;

        public long GetLong(string key, long defValue) => Value(key) is object value ? Convert.ToInt64(value) : defValue;

        /// <summary>
        /// A stored value that is not a string gives the default here, where Android would throw
        /// ClassCastException.
        /// </summary>
        public string GetString(string key, string defValue) => Value(key) as string ?? defValue;

        private object Value(string key)
        {
            lock (_values)
            {
                return _values.TryGetValue(key, out var value) ? value : null;
            }
        }

        private void Write(bool clear, Dictionary<string, object> changes)
        {
            lock (_values)
            {
                if (clear)
                {
                    _values.Clear();
                }

                foreach (var change in changes)
                {
                    if (change.Value == null)
                    {
                        _values.Remove(change.Key);
                    }
                    else
                    {
                        _values[change.Key] = change.Value;
                    }
                }

                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                File.WriteAllText(_path, JsonSerializer.Serialize(_values));
            }
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences _owner;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();
            private bool _clear;

            public Editor(SharedPreferences owner)
            {
                _owner = owner;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);

            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

            public ISharedPreferencesEditor Remove(string key) => Put(key, null);

            public ISharedPreferencesEditor Clear()
            {
                _clear = true;
                return this;
            }

            public bool Commit()
            {
                _owner.Write(_clear, _changes);
                // This always returns true; a failed write throws instead. On Android, commit
                // returns false when the write fails.
                return true;
            }

            /// <summary>
            /// This writes the file synchronously. Android's apply updates memory at once but
            /// writes to disk in the background.
            /// </summary>
            public void Apply() => Commit();

            private ISharedPreferencesEditor Put(string key, object value)
            {
                _changes[key] = value;
                return this;
            }
        }
    }
}
