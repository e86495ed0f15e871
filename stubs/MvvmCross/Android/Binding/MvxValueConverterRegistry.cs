// Stand-in for MvvmCross's value converter registry: one instance of each converter class of the given assemblies, by name without "Mvx" and "ValueConverter"/"Converter" (MvvmCross is not served here).
using System.Reflection;
using MvvmCross.Converters;

namespace MvvmCross.Binding
{
    internal sealed class MvxValueConverterRegistry
    {
        private readonly Dictionary<string, IMvxValueConverter> _converters = new Dictionary<string, IMvxValueConverter>();

        public MvxValueConverterRegistry(IEnumerable<Assembly> assemblies)
        {
            foreach (var type in assemblies.SelectMany(a => a.CreatableTypes()))
            {
                if (typeof(IMvxValueConverter).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    _converters[NameOf(type)] = (IMvxValueConverter)Activator.CreateInstance(type);
                }
            }
        }

        public IMvxValueConverter Find(string name)
        {
            return _converters.TryGetValue(name, out var converter) ? converter : null;
        }

        private static string NameOf(Type type)
        {
            var name = type.Name.StartsWith("Mvx", StringComparison.Ordinal) ? type.Name.Substring(3) : type.Name;
            foreach (var suffix in new[] { "ValueConverter", "Converter" })
            {
                if (name.EndsWith(suffix, StringComparison.Ordinal) && name.Length > suffix.Length)
                {
                    return name.Substring(0, name.Length - suffix.Length);
                }
            }

            return name;
        }
    }
}
