// Stand-in for the member's content and configuration hosts: offices, FAQ, promotions, feature flags, versions, service availability, geocoding, site pages, secure inquiries and error reports.
using System.Globalization;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Dradanor.Server;

public static class Content
{
    private static readonly string[] PromotionDevices = { "Android_Phone", "Android_Tablet", "iPhone", "iPad" };

    public static void Map(WebApplication app)
    {
        app.MapGet("/businessservice/membermobile/v2/onlineforms/offices", Offices);
        app.MapPost("/businessservice/membermobile/v2/onlineforms/secureinquiry", (Delegate)SecureInquiry);
        app.MapGet("/businessservice/membermobile/v2/featureflags/flags/{name}", FeatureFlag);
        app.MapGet("/public-content/v1/help/sections", HelpSections);
        app.MapPost("/public-content/v1/errors", (Delegate)ErrorReport);
        app.MapGet("/public-content/promotions/{deviceType}", Promotions);
        app.MapGet("/images/promotions/{file}", PromotionImage);
        app.MapGet("/config/service-availability", ServiceAvailability);
        app.MapGet("/config/version-check", VersionCheck);
        app.MapGet("/googleapis/maps/api/geocode/json", Geocode);
        app.MapGet("/site/{**page}", SitePage);
    }

    private class SecureInquiryRequest
    {
        public int Type { get; set; }
        public string ClaimId { get; set; }
        public string ClaimSeq { get; set; }
        public string Text { get; set; }
        public string EMail { get; set; }
        public AddressData PhysicalAddress { get; set; }
    }

    private static IResult Offices(HttpContext context)
    {
        var offices = context.Data().Offices;
        IEnumerable<OfficeData> Of(string kind) => offices.Where(o => o.Kind == kind);

        return Api.Json(new
        {
            GetCustomerServiceInfoRecords = context.Data().CustomerService.Select(c => new { c.MemberPlan, c.Hours, c.Phone, c.Email }),
            GetHealthPlanSalesOfficesRecords = Of("Sales").Select(o => new
            {
                o.OfficeName,
                PhoneGroupSales = Phone(o, 0),
                PhoneIndividualSales = Phone(o, 1),
                HoursOfOperation = o.Hours,
                DaysOfOperation = o.Days,
                PhysicalAddress = o.Address,
                o.Latitude,
                o.Longitude
            }),
            GetLifeInsuranceSalesRecords = Of("LifeInsurance").Select(o => new
            {
                o.OfficeName,
                Phone = Phone(o, 0),
                HoursOfOperation = o.Hours,
                DaysOfOperation = o.Days,
                o.Email,
                PhysicalAddress = o.Address,
                o.Latitude,
                o.Longitude
            }),
            GetMemberInquiryOfficesRecords = Of("MemberInquiry").Select(o => new
            {
                o.OfficeName,
                o.PageTitle,
                o.DescriptionTitle,
                o.Description,
                o.HoursOfOperationTitle,
                RegularHoursOfOperation = o.Hours,
                RegularDaysOfOperation = o.Days,
                OtherHoursOfOperation = o.OtherHours,
                OtherDaysOfOperation = o.OtherDays,
                Phone1Title = o.Phones.ElementAtOrDefault(0)?.Title,
                Phone1Number = Phone(o, 0),
                Phone2Title = o.Phones.ElementAtOrDefault(1)?.Title,
                Phone2Number = Phone(o, 1),
                Phone3Title = o.Phones.ElementAtOrDefault(2)?.Title,
                Phone3Number = Phone(o, 2),
                Phone4Title = o.Phones.ElementAtOrDefault(3)?.Title,
                Phone4Number = Phone(o, 3),
                o.EmailTitle,
                o.Email,
                o.WebSite,
                PhysicalAddress = o.Address,
                o.Latitude,
                o.Longitude
            }),
            GetLocalOfficesRecords = Of("Local").Select(o => new
            {
                o.OfficeName,
                PhoneNumber = Phone(o, 0),
                HoursOfOperation = o.Hours,
                DaysOfOperation = o.Days,
                PhysicalAddress = o.Address,
                o.Latitude,
                o.Longitude
            })
        });
    }

    private static string Phone(OfficeData office, int index) => office.Phones.ElementAtOrDefault(index)?.Number;

    private static async Task<IResult> SecureInquiry(HttpContext context)
    {
        var (request, ok) = await Api.Body<SecureInquiryRequest>(context.Request);
        if (!ok || request == null)
            return Api.BadRequest("The body is not a secure inquiry.");

        var errors = new List<string>();
        if (string.IsNullOrWhiteSpace(request.Text))
            errors.Add("Text is required.");
        if (request.Type is < 0 or > 2)
            errors.Add("Type must be Claim (0), Benefit (1) or Other (2).");
        if (request.Type == 0 && (string.IsNullOrWhiteSpace(request.ClaimId) || string.IsNullOrWhiteSpace(request.ClaimSeq)))
            errors.Add("ClaimId and ClaimSeq are required for a claim inquiry.");
        if (!string.IsNullOrEmpty(request.EMail) && !Regex.IsMatch(request.EMail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
            errors.Add("EMail is not an e-mail address.");
        if (request.PhysicalAddress != null && (string.IsNullOrWhiteSpace(request.PhysicalAddress.Address1) || string.IsNullOrWhiteSpace(request.PhysicalAddress.City) || string.IsNullOrWhiteSpace(request.PhysicalAddress.Zip)))
            errors.Add("PhysicalAddress needs Address1, City and Zip.");
        if (errors.Count > 0)
            return Api.Json(new { Message = string.Join(" ", errors) }, 400);

        var state = context.State();
        var id = $"SI{state.NextId():D6}";
        state.SecureInquiries.Enqueue(new JsonObject
        {
            ["Id"] = id,
            ["CimKey"] = context.Member().CimKey,
            ["Type"] = request.Type,
            ["ClaimId"] = request.ClaimId,
            ["ClaimSeq"] = request.ClaimSeq,
            ["Text"] = request.Text,
            ["EMail"] = request.EMail,
            ["PhysicalAddress"] = JsonSerializer.SerializeToNode(request.PhysicalAddress)
        });

        return Api.Json(new { Id = id });
    }

    private static IResult FeatureFlag(HttpContext context, string name)
    {
        var flag = context.Data().FeatureFlags.FirstOrDefault(f => f.Key.Equals(name, StringComparison.OrdinalIgnoreCase));
        return flag.Key == null ? Results.Text("null", "application/json") : Api.Json(new { FlagIsEnabled = flag.Value });
    }

    private static IResult HelpSections(HttpContext context) =>
        Api.Json(new
        {
            HelpModels = context.Data().Help.OrderBy(s => s.Id, StringComparer.Ordinal).Select(s => new
            {
                s.Id,
                SubsectionList = s.SubsectionList.OrderBy(x => x.Id, StringComparer.Ordinal).Select(x => new { x.Id, Text = Regex.Replace(x.Text, @"(?<!\S)site/", Api.Root(context.Request) + "site/") })
            })
        });

    private static async Task<IResult> ErrorReport(HttpContext context)
    {
        var (report, ok) = await Api.Body<JsonNode>(context.Request);
        if (!ok || report is not JsonObject fields || fields.Count == 0)
            return Api.BadRequest("An error report is a JSON object with at least one field.");

        var state = context.State();
        var id = $"ER{state.NextId():D6}";
        fields["Id"] = id;
        state.ErrorReports.Enqueue(fields);
        return Api.Json(new { Id = id });
    }

    private static IResult Promotions(HttpContext context, string deviceType)
    {
        var device = PromotionDevices.FirstOrDefault(d => d.Equals(deviceType, StringComparison.OrdinalIgnoreCase));
        if (device == null)
            return Api.BadRequest($"Device type '{deviceType}' is not one of {string.Join(", ", PromotionDevices)}.");

        var root = Api.Root(context.Request);
        var today = DateTime.UtcNow.Date;
        return Api.Json(new
        {
            Promotions = context.Data().Promotions
                .Where(p => p.Devices.Contains(device, StringComparer.OrdinalIgnoreCase))
                .Select(p => new
                {
                    p.Id,
                    Url = Uri.IsWellFormedUriString(p.Url, UriKind.Absolute) ? p.Url : root + p.Url,
                    ImageUrl = $"{root}images/promotions/{p.Id}.png",
                    p.Order,
                    StartDate = DateTime.SpecifyKind(today.AddDays(-p.StartDaysAgo), DateTimeKind.Utc),
                    EndDate = DateTime.SpecifyKind(today.AddDays(p.EndInDays + 1).AddSeconds(-1), DateTimeKind.Utc),
                    p.Default
                })
                .Where(p => p.StartDate <= DateTime.UtcNow && DateTime.UtcNow <= p.EndDate)
                .OrderBy(p => p.Order),
            CachedTime = DateTime.UtcNow
        });
    }

    private static IResult PromotionImage(HttpContext context, string file) =>
        context.Data().Promotions.Any(p => $"{p.Id}.png".Equals(file, StringComparison.OrdinalIgnoreCase))
            ? Results.File(Images.BlankPng, "image/png")
            : Results.NotFound();

    private static IResult ServiceAvailability(HttpContext context)
    {
        var availability = context.Data().ServiceAvailability;
        return Api.Json(new
        {
            availability.Title,
            availability.Message,
            Services = availability.Services.Select(s => new { s.ServiceType, s.Available, s.MessageHeader, s.MessageBody })
        });
    }

    private static IResult VersionCheck(HttpContext context)
    {
        string osType = context.Request.Headers["X-OS-Type"];
        var versions = context.Data().Versions;
        var version = versions.FirstOrDefault(v => v.Key.Equals(string.IsNullOrEmpty(osType) ? "Android" : osType, StringComparison.OrdinalIgnoreCase)).Value;
        if (version == null)
            return Api.NotFound($"No versions for OS '{osType}'.");

        string osVersion = context.Request.Headers["X-OS-Version"];
        var supported = !TryParseVersion(osVersion, out var os) || !TryParseVersion(version.MinimumOsVersion, out var minimum) || os >= minimum;

        return Api.Json(new
        {
            version.VersionNumber,
            version.MinimumVersionNumber,
            IsOsSupported = supported
        });
    }

    private static bool TryParseVersion(string value, out Version version)
    {
        version = null;
        if (string.IsNullOrWhiteSpace(value))
            return false;

        var text = value.Trim();
        return Version.TryParse(text.Contains('.') ? text : text + ".0", out version);
    }

    /// <summary>
    /// Only an address that contains a listed place's address or alias, as whole words after
    /// lower-casing and stripping punctuation, geocodes here, and the longest matching alias wins.
    /// Google's Geocoding API resolves any address it knows, and it turns down a request without an
    /// API key with REQUEST_DENIED; this method never reads a key.
    /// </summary>
    private static IResult Geocode(HttpContext context, string address)
    {
        if (string.IsNullOrWhiteSpace(address))
            return Api.Json(new { results = Array.Empty<object>(), status = "INVALID_REQUEST", error_message = "Missing the 'address' parameter." });

        var normalized = Normalize(address);
        var place = context.Data().Places
            .SelectMany(p => p.Aliases.Append(p.Address).Select(alias => (Place: p, Alias: Normalize(alias))))
            .Where(x => $" {normalized} ".Contains($" {x.Alias} "))
            .OrderByDescending(x => x.Alias.Length)
            .Select(x => x.Place)
            .FirstOrDefault();

        if (place == null)
            return Api.Json(new { results = Array.Empty<object>(), status = "ZERO_RESULTS" });

        // A match always gives exactly one result with fixed locality and political types and an
        // APPROXIMATE location type. It has no address_components or place_id, which Google
        // includes in each result.
        return Api.Json(new
        {
            results = new[]
            {
                new
                {
                    formatted_address = place.Address,
                    geometry = new
                    {
                        location = new { lat = place.Lat, lng = place.Lng },
                        location_type = "APPROXIMATE"
                    },
                    types = new[] { "locality", "political" }
                }
            },
            status = "OK"
        });
    }

    private static string Normalize(string text) =>
        Regex.Replace(Regex.Replace(text.ToLower(CultureInfo.InvariantCulture), "[^a-z0-9]+", " "), " +", " ").Trim();

    private static IResult SitePage(HttpContext context, string page)
    {
        var key = (page ?? string.Empty).Trim('/');
        var title = context.Data().SitePages.FirstOrDefault(p => p.Key.Equals(key, StringComparison.OrdinalIgnoreCase)).Value;
        if (title == null)
            return Results.NotFound();

        return Results.Content($"<html><head><title>{WebUtility.HtmlEncode(title)}</title></head><body><h1>{WebUtility.HtmlEncode(title)}</h1></body></html>", "text/html");
    }
}
