/*
 * Turns SummaryType and ProductPrefix into the two query parameters for the benefit-details path
 * in GetUri. CurrentBenefitType is carried on the object but not sent.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;

namespace Dradanor.Mobile.App.Core.Models.Benefits;

public class BenefitDetailsRequestModel : IBaseRequest
{
    public static string GetUri => "MemberMobile/v2/Benefits/GetBenefitDetails";

    public string ProductPrefix { get; set; }

    public string SummaryType { get; set; }

    public BenefitType CurrentBenefitType { get; set; }

    public ParameterList Parameters()
    {
        // The summary type goes in first under benefitsSummaryType, then the prefix under
        // productComponentPrefix.
        ParameterList parameterList = ParameterList.Create("benefitsSummaryType", SummaryType);
        parameterList.Add("productComponentPrefix", ProductPrefix);
        return parameterList;
    }
}
