/*
 * Builds a two-entry parameter list, contract identifier then member code, for a claim-provider
 * lookup. It has Parameters but does not implement IBaseRequest.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;

namespace Dradanor.Mobile.App.Core.Models.Claims;

public class ClaimProviderRequestModel
{
    public string ContractIdentifier { get; set; }

    public string MemberCode { get; set; }

    public ParameterList Parameters()
    {
        ParameterList parameterList = ParameterList.Create("ContractIdentifier", ContractIdentifier);
        parameterList.Add("MemberCode", MemberCode);
        return parameterList;
    }
}
