// Stand-in for the member's costs service: coinsurance, copays, deductibles, out-of-pocket and HRA, accumulated from the member's claims of this year.
namespace Dradanor.Server;

public static class Costs
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/businessservice/members/v2/Costs/All", (Delegate)All);
    }

    private class CostsRequest
    {
        public string ContractId { get; set; }
        public string CimKey { get; set; }
    }

    private static async Task<IResult> All(HttpContext context)
    {
        var (request, ok) = await Api.Body<CostsRequest>(context.Request);
        if (!ok || string.IsNullOrEmpty(request?.ContractId) || string.IsNullOrEmpty(request.CimKey))
            return Api.BadRequest("ContractId and CimKey are required.");

        var data = context.Data();
        var cimKey = context.Member().CimKey;
        var contract = data.ContractOf(cimKey, request.ContractId);
        if (contract == null || data.VisibleMembers(contract, cimKey).All(m => m.CimKey != request.CimKey))
            return Api.Forbidden($"Member {request.CimKey} on contract {request.ContractId} is not visible to the signed-in member.");

        var costs = data.Costs.FirstOrDefault(c => c.Contract == contract.ContractIdentifier) ?? new CostsData();
        var yearClaims = data.Claims
            .Where(c => c.Contract == contract.ContractIdentifier && !c.InProgress && Api.DaysAgo(c.ServiceDaysAgo).Year == DateTime.Today.Year)
            .ToList();
        var memberName = data.MemberName(request.CimKey);
        var hasFamily = contract.Members.Count > 1;

        decimal Met(AccumulatorData entry, string memberCimKey, Func<ClaimLineData, decimal> amount) => yearClaims
            .Where(c => memberCimKey == null || Claims.MemberCimKey(contract, c) == memberCimKey)
            .Where(c => Counts(c, entry.BenefitType) && data.IsInNetwork(data.Provider(c.ProviderId), contract) == entry.InNetwork)
            .Sum(c => c.Lines.Sum(amount));

        decimal Deductible(ClaimLineData line) => line.Deductible;
        decimal OutOfPocket(ClaimLineData line) => line.Deductible + line.Copay + line.Coinsurance;
        decimal Remaining(decimal? maximum, decimal met) => maximum.HasValue ? Math.Max(0, maximum.Value - met) : 0;

        var deductibles = costs.Deductibles.Select((d, i) => new
        {
            Name = memberName,
            CostType = CostType.Deductible,
            d.BenefitType,
            d.Description,
            DisplayRank = (double)(costs.Deductibles.Count - i),
            CoverageLevelType = CoverageLevelType.Individual,
            Maximum = d.Individual,
            Remaining = (decimal?)Remaining(d.Individual, Met(d, request.CimKey, Deductible)),
            d.DeductibleType
        }).Where(d => d.Maximum.HasValue);

        var familyDeductibles = costs.Deductibles.Select((d, i) => new
        {
            Name = "Family",
            CostType = CostType.Deductible,
            d.BenefitType,
            d.Description,
            DisplayRank = (double)(costs.Deductibles.Count - i),
            CoverageLevelType = CoverageLevelType.Family,
            Maximum = d.Family,
            Remaining = (decimal?)Remaining(d.Family, Met(d, null, Deductible)),
            d.DeductibleType,
            DeductibleRuleType = DeductibleRuleType.Aggregate,
            DeductibleCountRemaining = DeductibleCountRemaining.NotApplicable,
            DeductibleCounter = DeductibleCounter.NotApplicable
        }).Where(d => hasFamily && d.Maximum.HasValue);

        var outOfPocket = costs.OutOfPocket.SelectMany((o, i) => new[]
        {
            new
            {
                Name = memberName,
                CostType = CostType.OutOfPocket,
                o.BenefitType,
                o.Description,
                DisplayRank = (double)(costs.OutOfPocket.Count - i),
                Maximum = o.Individual,
                Remaining = Remaining(o.Individual, Met(o, request.CimKey, OutOfPocket)),
                o.OutOfPocketType,
                CoverageLevelType = CoverageLevelType.Individual
            },
            new
            {
                Name = "Family",
                CostType = CostType.OutOfPocket,
                o.BenefitType,
                o.Description,
                DisplayRank = (double)(costs.OutOfPocket.Count - i),
                Maximum = o.Family,
                Remaining = Remaining(o.Family, Met(o, null, OutOfPocket)),
                o.OutOfPocketType,
                CoverageLevelType = CoverageLevelType.Family
            }
        }).Where(o => o.CoverageLevelType == CoverageLevelType.Individual || hasFamily);

        var hra = costs.Hra == null ? Array.Empty<object>() : new object[] { Hra(costs.Hra, memberName, Met(new AccumulatorData { BenefitType = CostBenefitType.Medical, InNetwork = true }, null, Deductible)) };

        return Api.Json(new
        {
            CoinsuranceCollection = costs.Coinsurance.Select((c, i) => new
            {
                Name = contract.NetworkName,
                CostType = CostType.Coinsurance,
                BenefitType = CostBenefitType.Medical,
                c.Description,
                DisplayRank = (double)(costs.Coinsurance.Count - i),
                c.CoinsuranceType,
                c.MemberShare,
                c.HealthPlanShare
            }),
            FamilyDeductibleCollection = familyDeductibles,
            CopayCollection = costs.Copays.Select((c, i) => new
            {
                Name = contract.NetworkName,
                CostType = CostType.Copay,
                c.BenefitType,
                c.Description,
                DisplayRank = (double)(costs.Copays.Count - i),
                c.CopayType,
                c.Amount
            }),
            DeductibleCollection = deductibles,
            OutOfPocketCollection = outOfPocket,
            ThirdPartyCollection = costs.ThirdParty.Select((t, i) => new
            {
                Name = contract.NetworkName,
                CostType = CostType.ThirdParty,
                t.BenefitType,
                t.Description,
                DisplayRank = (double)(costs.ThirdParty.Count - i),
                t.ThirdPartyType
            }),
            HealthReimbursementArrangementCollection = hra,
            ErrorCollection = Array.Empty<object>()
        });
    }

    private static object Hra(HraData hra, string memberName, decimal deductiblesPaid)
    {
        var available = hra.PriorYearCarryover + hra.AnnualAllocation;
        var distribution = Math.Min(available, deductiblesPaid);
        return new
        {
            Name = memberName,
            CostType = CostType.HealthReimbursementArrangement,
            BenefitType = CostBenefitType.Medical,
            hra.Description,
            DisplayRank = 1.0,
            hra.PriorYearCarryover,
            hra.AnnualAllocation,
            AnnualDistribution = distribution,
            AccountBalance = available - distribution
        };
    }

    private static bool Counts(ClaimData claim, CostBenefitType benefitType) => benefitType switch
    {
        CostBenefitType.Medical => claim.Type is "Medical" or "Pharmacy",
        CostBenefitType.Dental or CostBenefitType.PediatricDental => claim.Type == "Dental",
        CostBenefitType.Vision or CostBenefitType.PediatricVision => claim.Type == "Vision",
        _ => false
    };
}
