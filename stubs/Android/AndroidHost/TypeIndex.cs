// Stand-in for the Java class lookup of Android's runtime: finds a .NET type for a Java class name as layouts and the manifest write it.
using System.Reflection;

namespace AndroidHost
{
    internal static class TypeIndex
    {
        private static readonly object Gate = new object();
        private static Dictionary<string, Type> _byFullName = new Dictionary<string, Type>();
        private static List<Type> _all = new List<Type>();
        private static int _assemblyCount = -1;

        // By full name ignoring case (Xamarin lowercases namespaces in Java names), else by class name.
        public static Type Find(string name, Type baseType)
        {
            Ensure();
            if (_byFullName.TryGetValue(name.ToLowerInvariant(), out var type) && baseType.IsAssignableFrom(type))
            {
                return type;
            }

            // Android loads a class only by its exact name. Here a name whose package is wrong
            // still finds any type with the same simple name.
            var simple = name.Substring(name.LastIndexOf('.') + 1);
            var matches = _all.Where(t => string.Equals(t.Name, simple, StringComparison.OrdinalIgnoreCase) && baseType.IsAssignableFrom(t)).ToList();
            return matches.FirstOrDefault(t => t.Assembly != typeof(TypeIndex).Assembly) ?? matches.FirstOrDefault();
        }

        public static IEnumerable<Type> All(Type baseType)
        {
            Ensure();
            return _all.Where(baseType.IsAssignableFrom);
        }

        private static bool IsAndroidAssembly(Assembly assembly)
        {
            var own = typeof(TypeIndex).Assembly;
            return !assembly.IsDynamic && (assembly == own || assembly.GetReferencedAssemblies().Any(r => r.Name == own.GetName().Name));
        }

        private static void Ensure()
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            lock (Gate)
            {
                if (assemblies.Length == _assemblyCount)
                {
                    return;
                }

                var all = new List<Type>();
                foreach (var assembly in assemblies.Where(IsAndroidAssembly))
                {
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types.Where(t => t != null).ToArray();
                    }

                    all.AddRange(types.Where(t => !t.IsAbstract && typeof(Java.Lang.Object).IsAssignableFrom(t)));
                }

                _all = all;
                _byFullName = all.GroupBy(t => t.FullName.ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First());
                _assemblyCount = assemblies.Length;
            }
        }
    }
}
