using Dradanor.Mobile.App.Core.ApplicationObjects;

namespace Dradanor.Mobile.App.Core.Models.Claims;

public class ClaimProviderRequestModel
{
    public string ContractIdentifier { get; set; }

    public string MemberCode { get; set; }

    public ParameterList Parameters()
    {
        ParameterList obj = ParameterList.Create("ContractIdentifier", ContractIdentifier);
        obj.Add("MemberCode", MemberCode);
        return obj;
    }
}
