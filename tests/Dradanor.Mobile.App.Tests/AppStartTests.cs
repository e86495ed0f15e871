/*
 * Runs without the device. It sets up a bare MvvmCross IoC container with a JSON converter and a
 * resource loader that finds nothing, then runs the core App's Initialize for each device type. It
 * checks that the registered app start opens the expected first view model.
 */
using Dradanor.Mobile.App.Core;
using Dradanor.Mobile.App.Core.ViewModels;
using Dradanor.Mobile.App.Core.ViewModels.Home;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Plugin.Json;
using MvvmCross.ViewModels;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dradanor.Mobile.App.Tests
{
    public class AppStartTests
    {
        [Theory]
        [InlineData(OsType.Android, typeof(MainViewModel))]
        [InlineData(OsType.IPad, typeof(HomeDashboardViewModel))]
        [InlineData(OsType.IPhone, typeof(HomeViewModel))]
        public void StartChoosesFirstViewModelByDevice(OsType device, Type firstViewModel)
        {
            MvxIoCProvider.Initialize();
            Mvx.IoCProvider.RegisterSingleton<IMvxJsonConverter>(new MvxJsonConverter());
            Mvx.IoCProvider.RegisterSingleton<IMvxResourceLoader>(new NoResources());

            new Core.App(device).Initialize();

            Assert.IsType(typeof(MvxAppStart<>).MakeGenericType(firstViewModel), Mvx.IoCProvider.Resolve<IMvxAppStart>());
        }

        private class NoResources : MvxResourceLoader
        {
            /// <summary>
            /// Every resource path gives a null stream, so Initialize runs without any bundled
            /// resources.
            /// </summary>
            protected override Stream OpenResource(string resourcePath) => null;
        }
    }
}
