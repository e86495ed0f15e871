// Stand-in for MvvmCross's property lookup of bindings: the most derived public property of a name (a `new` property hides the base one).
using System.Reflection;

namespace MvvmCross.Binding.Bindings
{
    internal static class MvxPropertyLookup
    {
        public static PropertyInfo Find(Type type, string name)
        {
            for (var current = type; current != null; current = current.BaseType)
            {
                var property = current.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    return property;
                }
            }

            return null;
        }
    }
}
