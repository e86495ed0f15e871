/*
 * Fetches ID card data, the contracts that have valid cards, and wallet pass content from
 * MemberMobile endpoints via IHttpClientService. GetIdCard stores each card it receives locally
 * under a name built from the contract and member code. It falls back to that stored copy when the
 * server returns null or the call throws. ClearAllIdCards passes the shared file-name prefix to
 * ClearDataContains.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Models.IdCard;
using System.Threading.Tasks;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.Services.IdCard
{
    public class IdCardService : IIdCardService
    {
        private readonly IHttpClientService _httpClientService;
        private readonly ILocalDataService _localDataService;

        private const string IdCardUri = "MemberMobile/v2/IdCards/GetIdCardImage";
        private const string IdCardValidContractUri = "MemberMobile/v2/IdCards/GetContractsWithValidIdCards";
        private const string GoogleWalletUri = "membermobile/v2/Wallet/GooglePass?ContractId=";
        private const string AppleWalletUri = "membermobile/v2/Wallet/ApplePass?ContractId=";

        private const string BaseFileName = "IdCard";

        public IdCardService(IHttpClientService httpClientService, ILocalDataService localDataService)
        {
            _httpClientService = httpClientService;
            _localDataService = localDataService;
        }

        /// <summary>
        /// Resolves both dependencies from MvvmCross, so a subclass can be constructed without
        /// passing them.
        /// </summary>
        protected IdCardService()
            : this(Mvx.IoCProvider.Resolve<IHttpClientService>(), Mvx.IoCProvider.Resolve<ILocalDataService>())
        {
        }

        public async Task<IdCardModel> GetIdCard(IdCardRequest idCardRequest)
        {
            // Example: contract "C1" and member "01" give "IdCardC101".
            var idCardFileName = $"{BaseFileName}{idCardRequest.ContractId}{idCardRequest.MemberCode}";

            IdCardModel model;
            
            try
            {
                model = await _httpClientService.PostAsync<IdCardModel, IdCardRequest>(IdCardUri.CreateUrl(), idCardRequest);

                if (model == null)
                {
                    model = _localDataService.GetData<IdCardModel>(idCardFileName, false);
                }
                else
                {
                    _localDataService.WriteData(idCardFileName, model);
                }
            }
            catch
            {
                // Any exception, including one from WriteData after a successful fetch, falls back
                // to the stored copy.
                model = _localDataService.GetData<IdCardModel>(idCardFileName, false);
            }

            return model;
        }

        public async Task<IdCardValidContractsModel> GetContractsWithValidIdCards()
        {
            return await _httpClientService.PostAsync<IdCardValidContractsModel>(IdCardValidContractUri.CreateUrl(), null);
        }

        public void ClearAllIdCards()
        {
            // Every file name written by GetIdCard begins with this prefix.
            _localDataService.ClearDataContains(BaseFileName);
        }

        public async Task<byte[]> GetAppleWalletDetails(string contractId)
        {
            // The contract id is appended directly after the ContractId= query key. The Apple pass
            // is returned as raw bytes, whereas the Google pass comes back as a string.
            var response = await _httpClientService.GetAsync(AppleWalletUri.CreateUrl() + contractId);
            return await response.Content.ReadAsByteArrayAsync();
        }

        public virtual async Task<string> GetGoogleWalletDetails(string contractId)
        {
            return await _httpClientService.GetAsync<string>(GoogleWalletUri.CreateUrl() + contractId);
        }
    }
}
