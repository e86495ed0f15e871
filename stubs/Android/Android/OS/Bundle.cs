// Stand-in for Android.OS.Bundle: a map of named values (intent extras, fragment arguments, analytics parameters).
namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void PutString(string key, string value) => _values[key] = value;

        public string GetString(string key) => _values.TryGetValue(key, out var value) ? value as string : null;

        public void PutStringArray(string key, string[] value) => _values[key] = value;

        public string[] GetStringArray(string key) => _values.TryGetValue(key, out var value) ? value as string[] : null;

        internal void Put(string key, object value) => _values[key] = value;

        internal object Get(string key) => _values.TryGetValue(key, out var value) ? value : null;

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public ICollection<string> KeySet() => _values.Keys;

        /// <summary>
        /// This prints plain key=value pairs and spells out string arrays, whereas Android's Bundle
        /// prints Bundle[{...}] and shows an array as an object reference.
        /// </summary>
        public override string ToString() => string.Join(", ", _values.Select(p => p.Key + "=" + (p.Value is string[] items ? "[" + string.Join(", ", items) + "]" : p.Value)));
    }
}
