/*
 * Android ID-card service that adds a Google Wallet lookup. It builds a URL from a fixed relative
 * path plus the contract id and fetches the reply as a string through the shared HTTP client.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Services;

namespace Dradanor.Mobile.App.Droid.Services
{
    public class DroidIdCardService : Core.Services.IdCard.IdCardService, IIdCardService
    {
        private readonly IHttpClientService _httpClient;
        /// <summary>
        /// The path ends in "ContractId=", so the contract id becomes the query value.
        /// </summary>
        private const string GoogleWalletUri = "membermobile/v2/Wallet/GooglePass?ContractId=";

        public DroidIdCardService(IHttpClientService httpClient, ILocalDataService localDataService)
            : base(httpClient, localDataService)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// Declared with new, so it hides the base member: calls through a variable typed as
        /// IdCardService reach the base version, not this one.
        /// </summary>
        public new async System.Threading.Tasks.Task<string> GetGoogleWalletDetails(string contractId)
        {
            // contractId is appended exactly as given, with no URL encoding.
            var url = ExtensionMethods.CreateUrl(GoogleWalletUri) + contractId;
            return await _httpClient.GetAsync<string>(url);
        }
    }
}
