// Stand-in for MvvmCross's IoC container interface (MvvmCross is not served here).
namespace MvvmCross.IoC
{
    /// <summary>
    /// Declares only part of MvvmCross's IMvxIoCProvider; CanResolve, for one, is absent here.
    /// </summary>
    public interface IMvxIoCProvider
    {
        T Resolve<T>() where T : class;

        bool TryResolve<T>(out T resolved) where T : class;

        T IoCConstruct<T>() where T : class;

        object IoCConstruct(Type type);

        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;

        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;

        void RegisterSingleton(Type tInterface, object theObject);

        void RegisterSingleton(Type tInterface, Func<object> theConstructor);

        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;

        void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class;

        void RegisterType(Type tFrom, Type tTo);

        void RegisterType(Type t, Func<object> constructor);
    }
}
