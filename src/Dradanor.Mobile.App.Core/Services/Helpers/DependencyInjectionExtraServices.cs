/*
 * Builds a Microsoft.Extensions.DependencyInjection collection holding a named HttpClient and the
 * IHttpClientService singleton, then copies every registration into the MvvmCross IoC container.
 * InitializeServiceCollection runs ConfigureServices, builds a provider with build-time
 * validation, and hands both the provider and the collection to MapServiceCollectionToMvx. Factory
 * registrations, such as those added by AddHttpClient, keep calling that built provider from their
 * MvvmCross lambdas. Type registrations are instead constructed by MvvmCross itself.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Microsoft.Maui.Devices;

namespace Dradanor.Mobile.App.Core.Services.Helpers
{
    public static class DependencyInjectionExtraServices
    {
        public static void InitializeServiceCollection()
        {
            var serviceCollection = new ServiceCollection();

            ConfigureServices(serviceCollection);

            var serviceProviderOptions = new ServiceProviderOptions()
            {
                ValidateOnBuild = true,
            };

            // ValidateOnBuild makes this call throw if any registered service cannot be
            // constructed from the collection's registrations.
            var serviceProvider = serviceCollection.BuildServiceProvider(serviceProviderOptions);

            MapServiceCollectionToMvx(serviceProvider, serviceCollection);
        }

        private static void ConfigureServices(IServiceCollection serviceCollection)
        {
            // Any platform other than iOS is reported as Android.
            string OsType = DeviceInfo.Platform == DevicePlatform.iOS ? "iOS" : "Android";
            // Android always reports Phone, so "Tablet" is sent only for a non-Android platform
            // whose idiom is not Phone.
            string deviceType = DeviceInfo.Idiom == DeviceIdiom.Phone ||
                                DeviceInfo.Platform == DevicePlatform.Android ?
                                "Phone" :
                                "Tablet";

            serviceCollection
                .AddHttpClient(HttpClientService.Name, x =>
                {
                    x.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    x.DefaultRequestHeaders.Add("Accept", "application/json");
                    // Every request from this named client carries the OS and device-type headers
                    // computed once at registration.
                    x.DefaultRequestHeaders.Add(BaseHttpHeaderValueList.HeaderIdOsType, OsType);
                    x.DefaultRequestHeaders.Add(BaseHttpHeaderValueList.HeaderIdDeviceType, deviceType);
                })
                .ConfigurePrimaryHttpMessageHandler(_ =>
                    new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                        ServerCertificateCustomValidationCallback = (message, cert, chain, errors) =>
                        {
                            // The pinning service is resolved from MvvmCross at each TLS
                            // handshake. A connection is accepted only when the platform reported
                            // no policy errors and the pinning check passes, and a null service
                            // rejects it.
                            var certPinningService = Mvx.IoCProvider.Resolve<ICertificatePinning>();

                            if (errors == System.Net.Security.SslPolicyErrors.None &&
                                certPinningService != null &&
                                certPinningService.ValidateCertificates(message, cert, chain, errors))
                            {
                                return true;
                            }

                            return false;
                        }
                    });

			serviceCollection.AddSingleton<IHttpClientService, HttpClientService>();
        }

        private static void MapServiceCollectionToMvx(IServiceProvider serviceProvider, IServiceCollection serviceCollection)
        {
            // Each descriptor is forwarded by its kind: implementation types, factories, or ready
            // instances. Any other kind throws.
            foreach (var serviceDescriptor in serviceCollection)
            {
                if (serviceDescriptor.ImplementationType != null)
                {
                    // Type singletons are built lazily by IoCConstruct, so their constructor
                    // dependencies come from the MvvmCross container, not the built provider.
                    // Transient and scoped lifetimes both become plain RegisterType.
                    if (serviceDescriptor.Lifetime == ServiceLifetime.Singleton)
                        Mvx.IoCProvider.RegisterSingleton(serviceDescriptor.ServiceType, () => Mvx.IoCProvider.IoCConstruct(serviceDescriptor.ImplementationType));
                    else
                        Mvx.IoCProvider.RegisterType(serviceDescriptor.ServiceType, serviceDescriptor.ImplementationType);
                }
                else if (serviceDescriptor.ImplementationFactory != null)
                {
                    if (serviceDescriptor.Lifetime == ServiceLifetime.Singleton)
                        Mvx.IoCProvider.RegisterSingleton(serviceDescriptor.ServiceType, () => serviceDescriptor.ImplementationFactory(serviceProvider));
                    else
                        Mvx.IoCProvider.RegisterType(serviceDescriptor.ServiceType, () => serviceDescriptor.ImplementationFactory(serviceProvider));
                }
                else if (serviceDescriptor.ImplementationInstance != null)
                {
                    Mvx.IoCProvider.RegisterSingleton(serviceDescriptor.ServiceType, serviceDescriptor.ImplementationInstance);
                }
                else
                {
                    throw new InvalidOperationException("Unsupported registration type");
                }
            }
        }
    }
}
