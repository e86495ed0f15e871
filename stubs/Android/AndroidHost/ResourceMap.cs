// Stand-in for the resource table of an APK: resource ids and names come from the generated designer class
// `_Microsoft.Android.Resource.Designer.ResourceConstant` of the loaded assemblies and from Android.Resource.
using System.Reflection;

namespace AndroidHost
{
    internal static class ResourceMap
    {
        private const string DesignerType = "_Microsoft.Android.Resource.Designer.ResourceConstant";

        private static readonly Dictionary<string, string> Kinds = new Dictionary<string, string>
        {
            ["Animation"] = "anim",
            ["Attribute"] = "attr",
            ["Boolean"] = "bool",
            ["Dimension"] = "dimen",
        };

        private static readonly object Gate = new object();
        private static Dictionary<int, (string Kind, string Name)> _names = new Dictionary<int, (string, string)>();
        private static Dictionary<string, int> _ids = new Dictionary<string, int>();
        private static int _assemblyCount = -1;

        public static string NameOf(int id) => Lookup(id)?.Name;

        public static string KindOf(int id) => Lookup(id)?.Kind;

        public static int IdOf(string kind, string name)
        {
            Ensure();
            if (kind == "style")
            {
                name = name.Replace('.', '_');
            }

            return _ids.TryGetValue(kind + "/" + name, out var id) ? id : 0;
        }

        // "@+id/name", "@id/name", "@layout/name", "@android:id/home" → the id, or 0 when unknown.
        public static int Resolve(string reference)
        {
            var parsed = Parse(reference);
            if (parsed == null)
            {
                return 0;
            }

            var (framework, kind, name) = parsed.Value;
            return framework ? IdOf("android:" + kind, name.ToLowerInvariant()) : IdOf(kind, name);
        }

        public static (bool Framework, string Kind, string Name)? Parse(string reference)
        {
            if (string.IsNullOrEmpty(reference) || reference[0] != '@')
            {
                return null;
            }

            var body = reference.Substring(reference.StartsWith("@+", StringComparison.Ordinal) ? 2 : 1);
            var framework = body.StartsWith("android:", StringComparison.Ordinal);
            if (framework)
            {
                body = body.Substring("android:".Length);
            }

            var slash = body.IndexOf('/');
            return slash <= 0 ? null : (framework, body.Substring(0, slash), body.Substring(slash + 1));
        }

        private static (string Kind, string Name)? Lookup(int id)
        {
            Ensure();
            return _names.TryGetValue(id, out var entry) ? entry : null;
        }

        /// <summary>
        /// The table is rebuilt whenever the number of loaded assemblies changes. An APK's resource
        /// table, by contrast, is fixed when the app is built.
        /// </summary>
        private static void Ensure()
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            lock (Gate)
            {
                if (assemblies.Length == _assemblyCount)
                {
                    return;
                }

                var names = new Dictionary<int, (string, string)>();
                var ids = new Dictionary<string, int>();
                foreach (var assembly in assemblies)
                {
                    var designer = assembly.IsDynamic ? null : assembly.GetType(DesignerType, false);
                    if (designer != null)
                    {
                        Add(designer, string.Empty, names, ids, false);
                    }
                }

                Add(typeof(Android.Resource), "android:", names, ids, true);
                _names = names;
                _ids = ids;
                _assemblyCount = assemblies.Length;
            }
        }

        private static void Add(Type table, string prefix, Dictionary<int, (string, string)> names, Dictionary<string, int> ids, bool lowerNames)
        {
            foreach (var nested in table.GetNestedTypes(BindingFlags.Public).Where(t => t.Name != "Styleable"))
            {
                var kind = prefix + (Kinds.TryGetValue(nested.Name, out var known) ? known : nested.Name.ToLowerInvariant());
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.FieldType != typeof(int))
                    {
                        continue;
                    }

                    var id = (int)field.GetValue(null);
                    var name = lowerNames ? field.Name.ToLowerInvariant() : field.Name;
                    names.TryAdd(id, (kind, name));
                    ids.TryAdd(kind + "/" + name, id);
                }
            }
        }
    }
}
