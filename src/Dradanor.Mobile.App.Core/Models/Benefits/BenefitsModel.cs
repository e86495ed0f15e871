/*
 * Wraps the list of benefit categories. IsValid only requires the list to exist, so an empty list
 * passes.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Benefits;

public class BenefitsModel : BaseModel
{
    new public static string GetUri => "MemberMobile/v2/Benefits/GetBenefits";
    
    public List<BenefitsCategory> Benefits { get; set; }

    public override bool IsValid()
    {
        return Benefits != null;
    }
}
