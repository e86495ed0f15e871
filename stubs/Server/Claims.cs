// Stand-in for the member's business service: claim groups, claim details and the claim providers of the signed-in member.
namespace Dradanor.Server;

public static class Claims
{
    private static readonly string[] SortColumns = { "BeginningServiceDate", "ProviderName", "ClaimStatus" };

    public static void Map(WebApplication app)
    {
        app.MapPost("/businessservice/MemberMobile/v2/Claims/ClaimGroups", (Delegate)ClaimGroups);
        app.MapPost("/businessservice/MemberMobile/v2/Claims/ClaimDetail", (Delegate)ClaimDetail);
        app.MapPost("/businessservice/MemberMobile/v2/Claims/GetListOfProvidersByMember", (Delegate)ClaimProviders);
    }

    private class ClaimsRequest
    {
        public string ContractIdentifier { get; set; }
        public string MemberCode { get; set; }
        public string ResultSetId { get; set; }
        public string SortColumn { get; set; }
        public string SortOrder { get; set; }
        public int PageNumber { get; set; }
        public string BeginningServiceDate { get; set; }
        public string EndingServiceDate { get; set; }
        public string ClaimType { get; set; }
        public string ClaimStatus { get; set; }
        public string ProviderId { get; set; }
        public List<string> ClaimIdentifiers { get; set; }
        public List<string> SelectedMembers { get; set; }
    }

    private class ClaimDetailRequest
    {
        public string ClaimIdentifier { get; set; }
        public string ClaimSequenceNumber { get; set; }
        public string ApplicationId { get; set; }
        public string SubscriberIdentifier { get; set; }
    }

    private class ClaimProviderRequest
    {
        public string ContractIdentifier { get; set; }
        public string MemberCode { get; set; }
    }

    private static async Task<IResult> ClaimGroups(HttpContext context)
    {
        var (request, ok) = await Api.Body<ClaimsRequest>(context.Request);
        if (!ok || string.IsNullOrEmpty(request?.ContractIdentifier))
            return Api.BadRequest("ContractIdentifier is required.");

        var data = context.Data();
        var cimKey = context.Member().CimKey;
        var contract = data.ContractOf(cimKey, request.ContractIdentifier);
        if (contract == null)
            return Api.Forbidden($"Contract {request.ContractIdentifier} is not one of the member's contracts.");

        DateTime begin = DateTime.MinValue, end = DateTime.MaxValue;
        if (!string.IsNullOrEmpty(request.BeginningServiceDate) && !Api.TryParseDate(request.BeginningServiceDate, out begin))
            return Api.BadRequest($"BeginningServiceDate '{request.BeginningServiceDate}' is not a date.");
        if (!string.IsNullOrEmpty(request.EndingServiceDate) && !Api.TryParseDate(request.EndingServiceDate, out end))
            return Api.BadRequest($"EndingServiceDate '{request.EndingServiceDate}' is not a date.");

        var sortColumn = string.IsNullOrEmpty(request.SortColumn) ? SortColumns[0] : SortColumns.FirstOrDefault(c => c.Equals(request.SortColumn, StringComparison.OrdinalIgnoreCase));
        if (sortColumn == null)
            return Api.BadRequest($"SortColumn '{request.SortColumn}' is not one of {string.Join(", ", SortColumns)}.");

        var descending = !string.Equals(request.SortOrder, "Ascending", StringComparison.OrdinalIgnoreCase);
        var selected = request.SelectedMembers is { Count: > 0 } ? request.SelectedMembers.ToHashSet() : null;

        var claims = VisibleClaims(data, contract, cimKey)
            .Where(c => Api.DaysAgo(c.ServiceDaysAgo) >= begin.Date && Api.DaysAgo(c.ServiceDaysAgo) <= end.Date)
            .Where(c => selected == null || selected.Contains(MemberCimKey(contract, c)))
            .Where(c => string.IsNullOrEmpty(request.ProviderId) || request.ProviderId == "All" || c.ProviderId == request.ProviderId)
            .Where(c => MatchesType(c, request.ClaimType))
            .Where(c => MatchesStatus(c, request.ClaimStatus))
            .Where(c => request.ClaimIdentifiers == null || request.ClaimIdentifiers.Contains(c.ClaimId));

        Func<ClaimData, object> key = sortColumn switch
        {
            "ProviderName" => c => data.Provider(c.ProviderId)?.Name ?? string.Empty,
            "ClaimStatus" => c => c.Status,
            _ => c => Api.DaysAgo(c.ServiceDaysAgo)
        };
        var sorted = (descending ? claims.OrderByDescending(key) : claims.OrderBy(key))
            .ThenBy(c => c.ServiceDaysAgo)
            .ThenBy(c => c.ClaimId);

        return Api.Json(new
        {
            ResultSetId = string.IsNullOrEmpty(request.ResultSetId) ? Guid.NewGuid().ToString("N") : request.ResultSetId,
            ClaimGroups = sorted.Select(c => Group(data, contract, c))
        });
    }

    private static async Task<IResult> ClaimDetail(HttpContext context)
    {
        var (request, ok) = await Api.Body<ClaimDetailRequest>(context.Request);
        if (!ok || string.IsNullOrEmpty(request?.ClaimIdentifier) || string.IsNullOrEmpty(request.ClaimSequenceNumber))
            return Api.BadRequest("ClaimIdentifier and ClaimSequenceNumber are required.");

        var data = context.Data();
        var cimKey = context.Member().CimKey;
        var contracts = data.ContractsOf(cimKey)
            .Where(c => string.IsNullOrEmpty(request.SubscriberIdentifier) || c.ContractIdentifier.Equals(request.SubscriberIdentifier, StringComparison.OrdinalIgnoreCase));

        foreach (var contract in contracts)
        {
            var claim = VisibleClaims(data, contract, cimKey).FirstOrDefault(c => c.ClaimId == request.ClaimIdentifier);
            if (claim == null)
                continue;

            if (!int.TryParse(request.ClaimSequenceNumber, out var sequence) || sequence < 1 || sequence > claim.Lines.Count)
                return Api.NotFound($"Claim {claim.ClaimId} has no sequence {request.ClaimSequenceNumber}.");

            return Api.Json(Detail(data, contract, claim, sequence));
        }

        return Api.NotFound($"Claim {request.ClaimIdentifier} was not found for the member.");
    }

    private static async Task<IResult> ClaimProviders(HttpContext context)
    {
        var (request, ok) = await Api.Body<ClaimProviderRequest>(context.Request);
        if (!ok || string.IsNullOrEmpty(request?.ContractIdentifier))
            return Api.BadRequest("ContractIdentifier is required.");

        var data = context.Data();
        var cimKey = context.Member().CimKey;
        var contract = data.ContractOf(cimKey, request.ContractIdentifier);
        if (contract == null)
            return Api.Forbidden($"Contract {request.ContractIdentifier} is not one of the member's contracts.");

        var providers = VisibleClaims(data, contract, cimKey)
            .Select(c => c.ProviderId)
            .Distinct()
            .Select(id => new { ProviderId = id, ProviderName = data.Provider(id)?.Name ?? id })
            .OrderBy(p => p.ProviderName);

        return Api.Json(new
        {
            Provider = new[] { new { ProviderId = "All", ProviderName = "All Providers" } }.Concat(providers)
        });
    }

    public static IEnumerable<ClaimData> VisibleClaims(ServerData data, ContractData contract, string cimKey)
    {
        var codes = data.VisibleMembers(contract, cimKey).Select(m => m.MemberCode).ToHashSet();
        return data.Claims.Where(c => c.Contract == contract.ContractIdentifier && codes.Contains(c.MemberCode));
    }

    public static string MemberCimKey(ContractData contract, ClaimData claim) =>
        contract.Members.FirstOrDefault(m => m.MemberCode == claim.MemberCode)?.CimKey;

    private static bool MatchesType(ClaimData claim, string type) => type switch
    {
        null or "" or "All" => true,
        "Medical" => claim.Type is "Medical" or "Pharmacy",
        _ => string.Equals(claim.Type, type, StringComparison.OrdinalIgnoreCase)
    };

    private static bool MatchesStatus(ClaimData claim, string status) => status switch
    {
        null or "" or "All" => true,
        "Completed" => !claim.InProgress,
        _ => string.Equals(claim.Status.Replace(" ", string.Empty), status.Replace(" ", string.Empty), StringComparison.OrdinalIgnoreCase)
    };

    private static object Group(ServerData data, ContractData contract, ClaimData claim)
    {
        var providerName = data.Provider(claim.ProviderId)?.Name ?? claim.ProviderId;
        var memberName = data.MemberName(MemberCimKey(contract, claim));
        var lines = claim.Lines.Select((line, i) => new
        {
            ProviderName = providerName,
            ServiceDate = Api.DaysAgo(claim.ServiceDaysAgo - line.DayOffset),
            FormattedMember = memberName,
            claim.Status,
            ClaimIdentifier = claim.ClaimId,
            ClaimSequenceNumber = (i + 1).ToString(),
            Charged = (decimal?)line.Charged,
            Covered = claim.InProgress ? null : (decimal?)line.PlanPaid,
            MayOwe = claim.InProgress ? null : (decimal?)line.MemberLiability,
            IsPharmacyClaim = claim.IsPharmacy,
            ShowClaimDetails = true
        }).ToList();

        return new
        {
            ClaimId = claim.ClaimId,
            Claims = lines,
            Provider = providerName,
            TotalCharged = lines.Sum(l => l.Charged ?? 0),
            TotalCovered = lines.Sum(l => l.Covered ?? 0),
            TotalMayOwe = lines.Sum(l => l.MayOwe ?? 0),
            claim.Status,
            NumClaims = lines.Count,
            Member = memberName,
            IsPharmacyClaim = claim.IsPharmacy,
            ShowClaimDetails = true,
            IsShowClaimDetails = false
        };
    }

    private static object Detail(ServerData data, ContractData contract, ClaimData claim, int sequence)
    {
        var line = claim.Lines[sequence - 1];
        var patient = data.Person(MemberCimKey(contract, claim));
        var subscriber = data.Person(contract.Members.FirstOrDefault(m => m.Subscriber)?.CimKey);
        var serviceDate = Api.DaysAgo(claim.ServiceDaysAgo - line.DayOffset);
        var paymentDate = Api.DaysAgo(claim.ServiceDaysAgo - claim.PaidDaysAfter);
        var paid = !claim.InProgress && paymentDate <= DateTime.Today;
        decimal? Amount(decimal value) => claim.InProgress ? null : value;

        return new
        {
            BeginningServiceDate = serviceDate,
            EndingServiceDate = serviceDate,
            ReceivedDate = Api.DaysAgo(claim.ServiceDaysAgo - claim.ReceivedDaysAfter),
            PaymentDate = paid ? paymentDate : (DateTime?)null,
            ChargeAmount = (decimal?)line.Charged,
            CoinsuranceAmount = Amount(line.Coinsurance),
            CopayAmount = Amount(line.Copay),
            DeductibleAmount = Amount(line.Deductible),
            ExcludedAmount = Amount(line.Excluded),
            NetworkDiscountAmount = Amount(line.Discount),
            NonCoveredAmount = Amount(line.NotCovered),
            OtherCarrierPaymentAmount = Amount(line.OtherCarrier),
            CoinsuranceAndCopay = Amount(line.Coinsurance + line.Copay),
            MemberLiability = Amount(line.MemberLiability),
            PaidToMember = Amount(0m),
            PaidToProvider = Amount(line.PlanPaid),
            CheckIdentifier = paid && line.PlanPaid > 0 ? $"EFT{claim.ClaimId[^6..]}{sequence:D2}" : null,
            ClaimIdentifier = claim.ClaimId,
            ClaimNumber = claim.ClaimId,
            ClaimSequence = sequence.ToString(),
            ClaimStatus = claim.Status,
            PatientFirstName = patient?.FirstName,
            PatientLastName = patient?.LastName,
            PaymentRecipient = paid && line.PlanPaid > 0 ? "Provider" : null,
            ProcessingSystem = claim.IsPharmacy ? "Pharmacy" : claim.Type == "Dental" ? "Dental" : "Medical",
            ProviderName = data.Provider(claim.ProviderId)?.Name ?? claim.ProviderId,
            SubscriberIdentifier = contract.ContractIdentifier,
            SubscriberName = subscriber?.Name,
            TypeOfService = claim.TypeOfService ?? claim.Type,
            ExclusionReasons = claim.Exclusions.Select(e => new { ExclusionType = e.Type, e.Message })
        };
    }
}
