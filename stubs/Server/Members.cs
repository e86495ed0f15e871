// Stand-in for the member's business service: member summary, ID cards and wallet passes of the signed-in member.
using System.IO.Compression;
using System.Text.Json;

namespace Dradanor.Server;

public static class Members
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/businessservice/MemberMobile/v2/Members/GetMemberSummary", (Delegate)MemberSummary);
        app.MapPost("/businessservice/MemberMobile/v2/IdCards/GetContractsWithValidIdCards", ValidIdCardContracts);
        app.MapPost("/businessservice/MemberMobile/v2/IdCards/GetIdCardImage", (Delegate)IdCardImage);
        app.MapGet("/businessservice/membermobile/v2/Wallet/GooglePass", GooglePass);
        app.MapGet("/businessservice/membermobile/v2/Wallet/ApplePass", ApplePass);
        app.MapGet("/wallet/google/save/{passId}", SavedGooglePass);
    }

    private class MemberSummaryRequest
    {
        public string ContractIdentifier { get; set; }
        public int? MemberCode { get; set; }
    }

    private class IdCardRequest
    {
        public string ContractId { get; set; }
        public string MemberCode { get; set; }
    }

    private static async Task<IResult> MemberSummary(HttpContext context)
    {
        var (request, ok) = await Api.Body<MemberSummaryRequest>(context.Request);
        if (!ok)
            return Api.BadRequest("The body is not a member summary request.");

        var data = context.Data();
        var cimKey = context.Member().CimKey;
        var person = data.Person(cimKey);
        var contracts = data.ContractsOf(cimKey);
        if (contracts.Count == 0)
        {
            return Api.Json(new
            {
                MdmKey = cimKey,
                FirstName = person?.FirstName,
                DisplayName = person?.Name,
                Email = person?.Email,
                IsUnlinkedMember = true,
                ActiveMemberList = Array.Empty<object>(),
                CompleteMemberList = Array.Empty<object>(),
                OtherContracts = Array.Empty<object>()
            });
        }

        var contract = string.IsNullOrEmpty(request?.ContractIdentifier)
            ? data.DefaultContract(cimKey)
            : data.ContractOf(cimKey, request.ContractIdentifier);
        if (contract == null)
            return Api.Forbidden($"Contract {request.ContractIdentifier} is not one of the member's contracts.");

        var visible = data.VisibleMembers(contract, cimKey);
        var first = visible.FirstOrDefault(m => request?.MemberCode != null && int.TryParse(m.MemberCode, out var code) && code == request.MemberCode)
            ?? visible.First(m => m.CimKey == cimKey);
        var ordered = visible.OrderBy(m => m == first ? 0 : 1).ToList();

        return Api.Json(new
        {
            contract.ContractIdentifier,
            ContractPrefix = contract.Prefix,
            ContractIndex = contracts.IndexOf(contract),
            MdmKey = cimKey,
            MedicalNetworkName = contract.NetworkName,
            contract.CoverageStatus,
            DisplayName = person?.Name,
            FirstName = person?.FirstName,
            NameAndDateOfBirth = person == null ? null : $"{person.Name} ({Api.ShortDate(person.DateOfBirth)})",
            Email = person?.Email,
            AddressLine1 = person?.AddressLine1,
            AddressLine2 = person?.AddressLine2,
            City = person?.City,
            State = person?.State,
            Zip = person?.Zip,
            IsUnlinkedMember = false,
            ActiveMemberList = ordered.Select(m => new
            {
                m.CimKey,
                m.MemberCode,
                SubscriberIdentifier = contract.ContractIdentifier,
                Name = data.MemberName(m.CimKey),
                DateOfBirth = data.Person(m.CimKey) is { } p ? Api.ShortDate(p.DateOfBirth) : null,
                HasActiveCoverage = contract.IsActive,
                HasHealthBenefits = m.Health,
                HasDentalBenefits = m.Dental,
                HasVisionBenefits = m.Vision
            }),
            CompleteMemberList = ordered.Select(m => new { Name = data.MemberName(m.CimKey), Id = m.MemberCode, m.CimKey }),
            OtherContracts = contracts.Where(c => c != contract).Select(c => new
            {
                Index = contracts.IndexOf(c),
                Name = c.NetworkName,
                Number = c.ContractIdentifier
            })
        });
    }

    private static IResult ValidIdCardContracts(HttpContext context)
    {
        var data = context.Data();
        var cimKey = context.Member().CimKey;
        var active = data.ContractsOf(cimKey).Where(c => c.IsActive).ToList();

        return Api.Json(new
        {
            ActiveContracts = active.Select(c => new
            {
                ContractId = c.ContractIdentifier,
                ContractMembers = data.VisibleMembers(c, cimKey).Select(m => new
                {
                    m.MemberCode,
                    Name = data.MemberName(m.CimKey),
                    IsLoggedInMember = m.CimKey == cimKey
                })
            }),
            DefaultContract = active.FirstOrDefault()?.ContractIdentifier
        });
    }

    private static async Task<IResult> IdCardImage(HttpContext context)
    {
        var (request, ok) = await Api.Body<IdCardRequest>(context.Request);
        if (!ok || string.IsNullOrEmpty(request?.ContractId) || string.IsNullOrEmpty(request.MemberCode))
            return Api.BadRequest("ContractId and MemberCode are required.");

        var data = context.Data();
        var cimKey = context.Member().CimKey;
        var contract = data.ContractOf(cimKey, request.ContractId);
        if (contract == null || !contract.IsActive)
            return Api.NotFound($"No valid ID card for contract {request.ContractId}.");

        if (data.VisibleMembers(contract, cimKey).All(m => m.MemberCode != request.MemberCode))
            return Api.NotFound($"No ID card for member {request.MemberCode} on contract {request.ContractId}.");

        return Api.Json(new { FrontOfImage = Images.BlankPng, BackOfImage = Images.BlankPng });
    }

    private static IResult GooglePass(HttpContext context, string contractId)
    {
        var contract = ActiveContract(context, contractId);
        if (contract == null)
            return Api.NotFound($"No wallet pass for contract {contractId}.");

        var state = context.State();
        var pass = new WalletPass(ServerState.NewToken(), contract.ContractIdentifier, context.Member().CimKey);
        state.Passes[pass.Id] = pass;
        return Api.Json($"{Api.Root(context.Request)}wallet/google/save/{pass.Id}");
    }

    private static IResult ApplePass(HttpContext context, string contractId)
    {
        var contract = ActiveContract(context, contractId);
        if (contract == null)
            return Api.NotFound($"No wallet pass for contract {contractId}.");

        var data = context.Data();
        var cimKey = context.Member().CimKey;
        using var stream = new MemoryStream();
        using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
        {
            using (var entry = archive.CreateEntry("pass.json").Open())
            {
                JsonSerializer.Serialize(entry, new
                {
                    formatVersion = 1,
                    serialNumber = $"{contract.ContractIdentifier}-{cimKey}",
                    description = "Member ID card",
                    organizationName = "Example Health Plan",
                    memberName = data.MemberName(cimKey),
                    contractId = contract.ContractIdentifier,
                    network = contract.NetworkName
                });
            }

            using (var icon = archive.CreateEntry("icon.png").Open())
            {
                icon.Write(Images.BlankPng);
            }
        }

        return Results.File(stream.ToArray(), "application/vnd.apple.pkpass", $"{contract.ContractIdentifier}.pkpass");
    }

    private static IResult SavedGooglePass(HttpContext context, string passId)
    {
        if (!context.State().Passes.TryGetValue(passId, out var pass))
            return Results.NotFound();

        var name = context.Data().MemberName(pass.CimKey);
        return Results.Content($"<html><body><h1>Google Wallet</h1><p>ID card of {name} for contract {pass.ContractId} saved.</p></body></html>", "text/html");
    }

    private static ContractData ActiveContract(HttpContext context, string contractId)
    {
        var contract = string.IsNullOrEmpty(contractId) ? null : context.Data().ContractOf(context.Member().CimKey, contractId);
        return contract is { IsActive: true } ? contract : null;
    }
}
