// Stand-in for MvvmCross's IoC container: constructor injection over singletons, lazy singletons, types and factories (MvvmCross is not served here).
using System.Reflection;
using MvvmCross.Exceptions;
using MvvmCross.Plugin;

namespace MvvmCross.IoC
{
    public class MvxIoCProvider : IMvxIoCProvider
    {
        private static IMvxIoCProvider _instance;

        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();

        /// <summary>
        /// Reading Instance builds a container on first use in this stub, while MvvmCross's
        /// Instance stays null until Initialize runs.
        /// </summary>
        public static IMvxIoCProvider Instance => _instance ?? Initialize();

        /// <summary>
        /// Each call here builds a new container that already holds a plugin manager. MvvmCross's
        /// Initialize returns the existing instance, if there is one, and registers no plugin
        /// manager.
        /// </summary>
        public static IMvxIoCProvider Initialize()
        {
            var provider = new MvxIoCProvider();
            provider.RegisterSingleton<IMvxPluginManager>(new MvxPluginManager());
            _instance = provider;
            return provider;
        }

        public T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T));
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            var resolver = FindResolver(typeof(T));
            resolved = (T)resolver?.Invoke();
            return resolver != null;
        }

        public T IoCConstruct<T>() where T : class
        {
            return (T)IoCConstruct(typeof(T));
        }

        public object IoCConstruct(Type type)
        {
            foreach (var constructor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = constructor.GetParameters();
                if (parameters.All(p => FindResolver(p.ParameterType) != null))
                {
                    var arguments = parameters.Select(p => Resolve(p.ParameterType)).ToArray();
                    return constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, arguments, null);
                }
            }

            throw new MvxException($"Cannot construct {type.FullName}: no public constructor has only registered parameter types.");
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            RegisterSingleton(typeof(TInterface), theObject);
        }

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
        {
            RegisterSingleton(typeof(TInterface), () => theConstructor());
        }

        public void RegisterSingleton(Type tInterface, object theObject)
        {
            Register(tInterface, () => theObject);
        }

        public void RegisterSingleton(Type tInterface, Func<object> theConstructor)
        {
            object instance = null;
            var gate = new object();
            Register(tInterface, () =>
            {
                lock (gate)
                {
                    return instance ??= theConstructor();
                }
            });
        }

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
        {
            RegisterType(typeof(TFrom), typeof(TTo));
        }

        public void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
        {
            Register(typeof(TInterface), () => constructor());
        }

        public void RegisterType(Type tFrom, Type tTo)
        {
            Register(tFrom, () => IoCConstruct(tTo));
        }

        public void RegisterType(Type t, Func<object> constructor)
        {
            Register(t, constructor);
        }

        private object Resolve(Type type)
        {
            var resolver = FindResolver(type) ?? throw new MvxException($"Cannot resolve {type.FullName}: it is not registered.");
            return resolver();
        }

        private void Register(Type type, Func<object> resolver)
        {
            lock (_resolvers)
            {
                _resolvers[type] = resolver;
            }
        }

        private Func<object> FindResolver(Type type)
        {
            lock (_resolvers)
            {
                return _resolvers.TryGetValue(type, out var resolver) ? resolver : null;
            }
        }
    }
}
