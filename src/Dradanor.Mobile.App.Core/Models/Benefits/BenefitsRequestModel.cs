/*
 * Carries the CimKey, ContractId and BenefitType strings for a benefits request under the
 * IBaseRequest contract.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;

namespace Dradanor.Mobile.App.Core.Models.Benefits;

public class BenefitsRequestModel : IBaseRequest
{
    public string CimKey { get; set; }

    public string ContractId { get; set; }

    public string BenefitType { get; set; }

    public ParameterList Parameters()
    {
        throw new System.NotImplementedException();
    }
}
