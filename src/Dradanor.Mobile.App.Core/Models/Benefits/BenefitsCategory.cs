/*
 * Models a benefits category whose subcategories are read from the JSON field "SubCategories" and
 * exposed again as ISubSection items through SubSections. Each subcategory holds ProductPrefix and
 * SummaryType, the two values that BenefitDetailsRequestModel.Parameters sends.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Dradanor.Mobile.App.Core.Interfaces.Section;

namespace Dradanor.Mobile.App.Core.Models.Benefits;

public class BenefitsCategory : ISection
{
    public string Name { get; set; }
    public string Title { get; set; }
    
    [JsonPropertyName("SubCategories")]
    public List<BenefitSubCategory> SubCategory { get; set; }
    
    public override string ToString() => Name;
    
    [JsonIgnore]
    public List<ISubSection> SubSections
    {
        // Builds a new list on every read, so SubCategory must be non-null first, or Cast throws.
        get { return SubCategory.Cast<ISubSection>().ToList(); }
        set { throw new System.NotImplementedException(); }
    }
}

public class BenefitSubCategory : ISubSection
{
    public string Name { get; set; }

    public string ProductPrefix { get; set; }

    public string SummaryType { get; set; }

    public override string ToString() => Name;
}
