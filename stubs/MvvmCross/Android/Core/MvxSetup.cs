// Stand-in for MvvmCross's platform-neutral setup base: the view assemblies, the app's logging and the hooks around the app's creation (MvvmCross is not served here).
using System.Reflection;
using Microsoft.Extensions.Logging;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.ViewModels;

namespace MvvmCross.Core
{
    public abstract class MvxSetup
    {
        protected static List<Assembly> ViewAssemblies { get; } = new List<Assembly>();

        protected abstract ILoggerProvider CreateLogProvider();

        protected abstract ILoggerFactory CreateLogFactory();

        protected abstract IMvxApplication CreateApp(IMvxIoCProvider iocProvider);

        protected virtual void InitializeFirstChance(IMvxIoCProvider iocProvider)
        {
            var logProvider = CreateLogProvider();
            if (logProvider != null)
            {
                iocProvider.RegisterSingleton(logProvider);
            }

            var logFactory = CreateLogFactory();
            if (logFactory != null)
            {
                iocProvider.RegisterSingleton(logFactory);
                MvxLogHost.Default = logFactory.CreateLogger("MvvmCross");
            }
        }

        protected virtual void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
        }
    }
}
