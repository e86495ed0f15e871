/*
 * Abstract base for services that pair remote calls with a local data store: it adds the local
 * data service to BaseService and requires each subclass to name the file it stores data under.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Utils;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.Services;

public abstract class BaseDataService : BaseService
{
    protected readonly ILocalDataService _localDataService;

    protected BaseDataService(IHttpClientService httpClientService, ILocalDataService localDataService)
        : base(httpClientService)
    {
        _localDataService = localDataService;
    }

    public abstract string Filename { get;  }
}
