/*
 * Holds a benefit detail's Description and Text, with a static GetUri giving the details endpoint
 * path.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Benefits;

public class BenefitDetailsModel
{
    public static string GetUri => "MemberMobile/v2/Benefits/GetBenefitDetails";
    
    public string Description { get; set; }

    public string Text { get; set; }
}
