// Stand-in for MvvmCross's view type resolver of layouts: a short element name such as MvxListView names a view class of the Android view assemblies (MvvmCross is not served here).
using System.Reflection;
using Android.Views;

namespace MvvmCross.Platforms.Android.Binding
{
    internal sealed class MvxAndroidViewTypeResolver
    {
        private readonly Dictionary<string, string> _fullNames;

        public MvxAndroidViewTypeResolver(IEnumerable<Assembly> assemblies)
        {
            _fullNames = assemblies.Distinct()
                .SelectMany(a => a.GetTypes())
                .Where(t => t.IsPublic && !t.IsAbstract && typeof(View).IsAssignableFrom(t))
                .GroupBy(t => t.Name)
                .ToDictionary(g => g.Key, g => g.First().FullName);
        }

        public string Resolve(string name)
        {
            return !name.Contains('.') && _fullNames.TryGetValue(name, out var fullName) ? fullName : name;
        }
    }
}
