// Stand-in for MvvmCross's type-scanning registration helpers, in the namespace App.cs imports (MvvmCross is not served here).
using System.Reflection;

namespace MvvmCross
{
    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
        {
            return assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructors().Length > 0);
        }

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
        {
            return types.Where(t => t.Name.EndsWith(endingWith, StringComparison.Ordinal));
        }

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
        {
            return types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));
        }

        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            var ioc = Mvx.IoCProvider;
            foreach (var pair in pairs.Where(p => p.ServiceTypes.Count > 0))
            {
                object instance = null;
                Func<object> create = () =>
                {
                    lock (pair)
                    {
                        return instance ??= ioc.IoCConstruct(pair.ImplementationType);
                    }
                };

                foreach (var serviceType in pair.ServiceTypes)
                {
                    ioc.RegisterSingleton(serviceType, create);
                }
            }
        }

        public class ServiceTypeAndImplementationTypePair
        {
            public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
            {
                ServiceTypes = serviceTypes;
                ImplementationType = implementationType;
            }

            public List<Type> ServiceTypes { get; }

            public Type ImplementationType { get; }
        }
    }
}
