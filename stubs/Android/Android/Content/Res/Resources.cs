// Stand-in for Android.Content.Res.Resources: the app's values from Resources/values/*.xml, by the ids of the generated designer.
using Android.Graphics;
using AndroidHost;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        private Resources()
        {
        }

        internal static Resources Shared { get; } = new Resources();

        public string GetString(int id) => ResourceValues.Text(ResourceValues.Get("string", Name(id, "string")) ?? throw Missing(id));

        public string[] GetStringArray(int id) => ResourceValues.Array(Name(id, "array"))?.ToArray() ?? throw Missing(id);

        public Color GetColor(int id) => new Color(ColorValue(id));

        // "name", "type/name" or "package:type/name" → id, 0 when unknown.
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // The package prefix and defPackage are dropped, so "android:id/home" looks up
            // "@id/home" in the app's one map, where Android searches the named package.
            var reference = name.Contains('/') ? "@" + name.Substring(name.IndexOf(':') + 1) : "@" + defType + "/" + name;
            return ResourceMap.Resolve(reference);
        }

        public string GetResourceEntryName(int resid) => ResourceMap.NameOf(resid) ?? throw Missing(resid);

        internal int ColorValue(int id)
        {
            var name = Name(id, "color");
            return ResourceValues.Color(ResourceValues.Get("color", name) ?? ResourceValues.ColorFile(name) ?? throw Missing(id));
        }

        private static string Name(int id, string kind) => ResourceMap.KindOf(id) == kind ? ResourceMap.NameOf(id) : throw Missing(id);

        private static NotFoundException Missing(int id) => new NotFoundException($"Resource ID #0x{id:x}" + (ResourceMap.NameOf(id) is string name ? $" ({ResourceMap.KindOf(id)}/{name})" : string.Empty));

        public class NotFoundException : Exception
        {
            public NotFoundException(string message)
                : base(message)
            {
            }
        }
    }
}
