// Stand-in for the member's business service: benefit categories and benefit details by member, type and product prefix.
namespace Dradanor.Server;

public static class Benefits
{
    private static readonly Dictionary<string, string> BenefitTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Medical"] = "Medical",
        ["Dental"] = "Dental",
        ["Vision"] = "Vision",
        ["Contraceptive"] = "Contraceptive"
    };

    private static readonly Dictionary<int, string> BenefitTypeNumbers = new()
    {
        [0] = "Medical",
        [1] = "Dental",
        [2] = "Vision",
        [3] = "Contraceptive"
    };

    public static void Map(WebApplication app)
    {
        app.MapPost("/businessservice/MemberMobile/v2/Benefits/GetBenefits", (Delegate)GetBenefits);
        app.MapPost("/businessservice/MemberMobile/v2/Benefits/GetBenefitDetails", (Delegate)GetBenefitDetails);
    }

    private class BenefitsRequest
    {
        public string CimKey { get; set; }
        public string ContractId { get; set; }
        public string BenefitType { get; set; }
    }

    private class BenefitDetailsRequest
    {
        public string ProductPrefix { get; set; }
        public string SummaryType { get; set; }
        public int CurrentBenefitType { get; set; }
    }

    private static async Task<IResult> GetBenefits(HttpContext context)
    {
        var (request, ok) = await Api.Body<BenefitsRequest>(context.Request);
        if (!ok || string.IsNullOrEmpty(request?.CimKey) || string.IsNullOrEmpty(request.ContractId))
            return Api.BadRequest("CimKey and ContractId are required.");

        if (request.BenefitType == null || !BenefitTypes.TryGetValue(request.BenefitType, out var type))
            return Api.BadRequest($"BenefitType '{request.BenefitType}' is not one of {string.Join(", ", BenefitTypes.Keys)}.");

        var data = context.Data();
        var cimKey = context.Member().CimKey;
        var contract = data.ContractOf(cimKey, request.ContractId);
        var member = contract == null ? null : data.VisibleMembers(contract, cimKey).FirstOrDefault(m => m.CimKey == request.CimKey);
        if (member == null)
            return Api.Forbidden($"Member {request.CimKey} on contract {request.ContractId} is not visible to the signed-in member.");

        var covered = type switch
        {
            "Dental" => member.Dental,
            "Vision" => member.Vision,
            _ => member.Health
        };

        var categories = data.Benefits
            .Where(b => covered && b.Type == type)
            .Select(b => new
            {
                b.Name,
                b.Title,
                SubCategories = b.SubCategories
                    .Where(s => s.ProductPrefix == contract.Prefix)
                    .Select(s => new { s.Name, s.ProductPrefix, s.SummaryType })
                    .ToList()
            })
            .Where(b => b.SubCategories.Count > 0);

        return Api.Json(new { Benefits = categories });
    }

    private static async Task<IResult> GetBenefitDetails(HttpContext context)
    {
        var (request, ok) = await Api.Body<BenefitDetailsRequest>(context.Request);
        if (!ok || string.IsNullOrEmpty(request?.ProductPrefix) || string.IsNullOrEmpty(request.SummaryType))
            return Api.BadRequest("ProductPrefix and SummaryType are required.");

        if (!BenefitTypeNumbers.TryGetValue(request.CurrentBenefitType, out var type))
            return Api.BadRequest($"CurrentBenefitType {request.CurrentBenefitType} is not Medical (0), Dental (1), Vision (2) or Contraceptive (3).");

        var data = context.Data();
        if (data.ContractsOf(context.Member().CimKey).All(c => c.Prefix != request.ProductPrefix))
            return Api.Forbidden($"Product prefix {request.ProductPrefix} is not one of the member's contracts.");

        var benefit = data.Benefits
            .Where(b => b.Type == type)
            .SelectMany(b => b.SubCategories)
            .FirstOrDefault(s => s.ProductPrefix == request.ProductPrefix && s.SummaryType.Equals(request.SummaryType, StringComparison.OrdinalIgnoreCase));
        if (benefit == null)
            return Api.NotFound($"No {type} benefit {request.SummaryType} for prefix {request.ProductPrefix}.");

        return Api.Json(new { benefit.Description, benefit.Text });
    }
}
