/*
 * Lists the active contracts and names the default one as a string.
 */
namespace Dradanor.Mobile.App.Core.Models.IdCard
{
    public class IdCardValidContractsModel
    {
        public List<ActiveContract> ActiveContracts { get; set; }

        public string DefaultContract { get; set; }
    }
}
