// Stand-in for MvvmCross's IoC registration helpers, in the namespace App.cs imports (MvvmCross is not served here).
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class MvxIoCContainerExtensions
    {
        public static TType ConstructAndRegisterSingleton<TInterface, TType>(this IMvxIoCProvider ioc)
            where TInterface : class
            where TType : class, TInterface
        {
            var instance = ioc.IoCConstruct<TType>();
            ioc.RegisterSingleton<TInterface>(instance);
            return instance;
        }
    }
}
