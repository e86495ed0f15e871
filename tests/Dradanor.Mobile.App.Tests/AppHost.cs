/*
 * Starts the server and launches the Android app for the UI tests. ServerFixture starts one server
 * for every class in AppCollection and publishes its address and SSO client secret as environment
 * variables. AppHost.Launch resets the emulated device and the MvvmCross setup, then starts the
 * app's Application and its launcher activity. OnOwnServer points DRADANOR_SERVER at a private
 * server only while its steps run and restores the shared address afterwards.
 */
using Android.App;
using Android.Runtime;
using AndroidHost;
using Dradanor.Mobile.App.Droid;
using Dradanor.Server;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross.Platforms.Android.Core;

namespace Dradanor.Mobile.App.Tests
{
    public sealed class ServerFixture : IAsyncLifetime
    {
        private WebApplication _server;

        public async Task InitializeAsync()
        {
            _server = await DradanorServer.StartAsync();
            // These variables are set once, before any test in the collection launches the app;
            // OnOwnServer only overrides DRADANOR_SERVER for a while.
            Environment.SetEnvironmentVariable("DRADANOR_SERVER", DradanorServer.RootAddress(_server));
            Environment.SetEnvironmentVariable("DRADANOR_CLIENT_SECRET", _server.Services.GetRequiredService<ServerData>().Sso.ClientSecret);
        }

        public async Task DisposeAsync()
        {
            await _server.StopAsync();
        }
    }

    [CollectionDefinition(Name)]
    public class AppCollection : ICollectionFixture<ServerFixture>
    {
        public const string Name = "App on the server stand-in";
    }

    public static class AppHost
    {
        public static void Launch(bool termsAccepted = true, string dataDirectory = null)
        {
            // Both the device and MvxAndroidSetup are reset, so a launch does not reuse the
            // Application or setup left by an earlier test.
            Device.Reset();
            MvxAndroidSetup.Reset();
            // Each launch gets a new, empty temporary directory unless the caller passes one.
            Device.DataDirectory = dataDirectory ?? Directory.CreateTempSubdirectory("dradanor-device").FullName;

            var app = typeof(Setup).Assembly;
            // The Application subclass is built through its (IntPtr, JniHandleOwnership)
            // constructor, the binding constructor that Android types in .NET expose.
            Device.Start((Application)Activator.CreateInstance(Device.FindApplication(app), IntPtr.Zero, JniHandleOwnership.DoNotTransfer));
            // The terms flag is written after the Application starts but before the launcher
            // activity opens, so the first screen already sees it.
            Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit().PutBoolean("TermsAndConditions", termsAccepted).Apply();
            Device.StartActivity(Device.FindLauncherActivity(app));
        }

        // Runs the steps against a server stand-in of their own, whose data they may change.
        public static Task OnOwnServer(Action<ServerData> steps) => OnOwnServer(server =>
        {
            // ServerData comes from this server's own services, so changes made by the steps reach
            // only this server.
            steps(server.Services.GetRequiredService<ServerData>());
            return Task.CompletedTask;
        });

        // Runs the steps on a server of their own, which they may stop to cut the network.
        public static async Task OnOwnServer(Func<WebApplication, Task> steps)
        {
            var server = await DradanorServer.StartAsync();
            // The shared address is kept so the finally block can restore it even when the steps
            // throw or stop the server.
            var shared = Environment.GetEnvironmentVariable("DRADANOR_SERVER");
            try
            {
                Environment.SetEnvironmentVariable("DRADANOR_SERVER", DradanorServer.RootAddress(server));
                await steps(server);
            }
            finally
            {
                Environment.SetEnvironmentVariable("DRADANOR_SERVER", shared);
                await server.StopAsync();
            }
        }
    }
}
