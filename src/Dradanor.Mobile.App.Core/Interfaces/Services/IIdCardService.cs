/*
 * Fetches ID cards and the contracts that have valid cards, and clears all stored cards. It also
 * gets wallet data for each contract, as bytes for Apple Wallet and as a string for Google Wallet.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Services
{
    using Models.IdCard;
    using System.Threading.Tasks;

    public interface IIdCardService
    {
        Task<IdCardModel> GetIdCard(IdCardRequest idCardRequest);
        Task<IdCardValidContractsModel> GetContractsWithValidIdCards();
        void ClearAllIdCards();
        Task<byte[]> GetAppleWalletDetails(string contractId);
        Task<string> GetGoogleWalletDetails(string contractId);
    }
}
