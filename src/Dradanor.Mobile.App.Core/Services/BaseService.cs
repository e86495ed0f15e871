/*
 * Abstract root for the HTTP-backed services, holding the injected HTTP client service for
 * subclasses; the constructor stores it as given.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Utils;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.Services;

public abstract class BaseService
{
    protected readonly IHttpClientService _httpClientService;

    protected BaseService(IHttpClientService httpClientService)
    {
        _httpClientService = httpClientService;
    }
}
