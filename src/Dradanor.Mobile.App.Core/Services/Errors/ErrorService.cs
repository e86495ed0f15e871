/*
 * Posts an error report, through the HTTP client held by BaseService, to the URL formed from
 * AppConfig's PublicUriBase followed by ErrorResponse.Uri.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Logging;
using Dradanor.Mobile.App.Core.Models.Errors;

namespace Dradanor.Mobile.App.Core.Services.Errors
{
    public class ErrorService : BaseService, IErrorService
    {
        public ErrorService(IHttpClientService httpClientService) : base(httpClientService)
        {
        }

        public async Task SubmitError(IBaseRequest request, Action<ErrorResponse> successAction, Action<Exception> errorAction)
        {
            // AppConfig is resolved from the MvvmCross container on every call rather than
            // injected.
            var errorUrl = $"{Mvx.IoCProvider.Resolve<AppConfig>().PublicUriBase}{ErrorResponse.Uri}";

            var response = await _httpClientService.PostAsync<ErrorResponse>(errorUrl, request);
        }
    }
}
