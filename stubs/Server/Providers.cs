// Stand-in for the public provider directory: networks, provider search with facets and distances, suggestions, the find-care web pages and seal images.
using System.Globalization;
using System.Net;
using System.Text;

namespace Dradanor.Server;

public static class Providers
{
    private const int DefaultPageSize = 50;
    private const double DefaultRadius = 25;
    private static readonly string[] FacetKeys = { "specialties", "gender", "languages" };

    public static void Map(WebApplication app)
    {
        app.MapPost("/businessservice/public/v1/ProviderNetwork/All", Networks);
        app.MapPost("/businessservice/public/v2/Provider/Search", (Delegate)Search);
        app.MapPost("/businessservice/public/v1/Provider/SuggestedSearch", (Delegate)Suggest);
        app.MapGet("/findcare", (HttpContext context, double? lat, double? lng) => FindCarePage(context, "Find Care", lat, lng));
        app.MapGet("/findcare/member", (HttpContext context, double? lat, double? lng) => FindCarePage(context, "Find Care for Members", lat, lng));
        app.MapGet("/images/seals/{code}", Seal);
    }

    private class SearchRequest
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string Query { get; set; }
        public SearchLocation Location { get; set; }
        public Dictionary<string, string[]> Facets { get; set; }
        public Dictionary<string, string> ExtraQueryParameters { get; set; }
        public Dictionary<string, string> ExtraOrQueryParameters { get; set; }
        public int SortOrder { get; set; }
        public int SortColumn { get; set; }
    }

    private class SearchLocation
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Radius { get; set; }
        public int RadiusUnit { get; set; }
    }

    private class SuggestRequest
    {
        public string Query { get; set; }
    }

    private record Match(ProviderData Provider, int Score, double? Distance, LocationData Primary);

    private static IResult Networks(HttpContext context) =>
        Api.Json(context.Data().Networks.Select(n => new { n.Name, n.ShortName, n.Category, n.Prefix }));

    private static async Task<IResult> Search(HttpContext context)
    {
        var (request, ok) = await Api.Body<SearchRequest>(context.Request);
        if (!ok || request == null)
            return Api.BadRequest("The body is not a provider search query.");

        var data = context.Data();
        var pageSize = request.PageSize > 0 ? request.PageSize : DefaultPageSize;
        var pageNumber = Math.Max(1, request.PageNumber);
        var location = request.Location is { } l && (l.Latitude != 0 || l.Longitude != 0) ? l : null;
        var kilometres = location?.RadiusUnit == 1;
        var radius = location?.Radius > 0 ? location.Radius : DefaultRadius;
        var terms = Terms(request.Query);
        var selected = (request.Facets ?? new()).Where(f => f.Value is { Length: > 0 }).ToDictionary(f => f.Key, f => f.Value);

        var matches = data.Providers
            .Select(p => Evaluate(p, terms, location?.Latitude, location?.Longitude, kilometres))
            .Where(m => m != null && (m.Distance == null || m.Distance <= radius))
            .Where(m => InNetworks(m.Provider, request.ExtraOrQueryParameters))
            .Where(m => (request.ExtraQueryParameters ?? new()).All(p => m.Provider.Attributes.TryGetValue(p.Key, out var v) && v.Equals(p.Value, StringComparison.OrdinalIgnoreCase)))
            .ToList();

        var facets = FacetKeys.Select(key => new
        {
            Key = key,
            Values = matches
                .Where(m => selected.Where(s => s.Key != key).All(s => HasFacet(m.Provider, s.Key, s.Value)))
                .SelectMany(m => FacetValues(m.Provider, key))
                .Concat(selected.TryGetValue(key, out var chosen) ? chosen : Array.Empty<string>())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(v => v)
                .Select(v => new { Value = v, IsSelected = chosen?.Contains(v, StringComparer.OrdinalIgnoreCase) == true })
                .ToList()
        }).Where(f => f.Values.Count > 0);

        var results = matches.Where(m => selected.All(s => HasFacet(m.Provider, s.Key, s.Value)));
        var ascending = request.SortOrder == 1;
        var sorted = request.SortColumn switch
        {
            1 => ascending ? results.OrderBy(m => m.Provider.Name) : results.OrderByDescending(m => m.Provider.Name),
            2 => ascending ? results.OrderBy(m => m.Distance ?? double.MaxValue) : results.OrderByDescending(m => m.Distance ?? -1),
            _ => results.OrderByDescending(m => m.Score).ThenBy(m => m.Distance ?? double.MaxValue)
        };
        var all = sorted.ThenBy(m => m.Provider.Name).ToList();

        return Api.Json(new
        {
            Result = new
            {
                CurrentPage = pageNumber,
                TotalRecords = all.Count,
                PageCount = (all.Count + pageSize - 1) / pageSize,
                Results = all.Skip((pageNumber - 1) * pageSize).Take(pageSize).Select(m => Provider(m, kilometres))
            },
            Facets = facets
        });
    }

    private static async Task<IResult> Suggest(HttpContext context)
    {
        var (request, ok) = await Api.Body<SuggestRequest>(context.Request);
        if (!ok || request?.Query == null)
            return Api.BadRequest("Query is required.");

        var prefix = request.Query.Trim();
        bool Starts(string text) => prefix.Length > 0 && text != null
            && (text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || text.Split(' ', ',').Any(w => w.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)));

        var providers = context.Data().Providers;
        var specialties = providers.Select(p => p.Specialty).Where(Starts).Distinct().OrderBy(s => s)
            .Select(s => new { Text = s, ProviderType = "specialty" });
        var names = providers.Where(p => Starts(p.Name)).OrderBy(p => p.Name)
            .Select(p => new { Text = p.Name, ProviderType = p.Type.ToString().ToLowerInvariant() });

        return Api.Json(specialties.Concat(names).Take(10));
    }

    private static IResult FindCarePage(HttpContext context, string title, double? lat, double? lng)
    {
        var matches = context.Data().Providers
            .Select(p => Evaluate(p, Array.Empty<string>(), lat, lng, false))
            .Where(m => m.Distance == null || m.Distance <= DefaultRadius)
            .OrderBy(m => m.Distance ?? 0).ThenBy(m => m.Provider.Name);

        var html = new StringBuilder($"<html><body><h1>{title}</h1><ul>");
        foreach (var m in matches)
        {
            html.Append($"<li>{WebUtility.HtmlEncode(m.Provider.Name)}, {WebUtility.HtmlEncode(m.Provider.Specialty)}, {WebUtility.HtmlEncode(m.Primary.City)}{(m.Distance.HasValue ? $" ({Distance(m.Distance, false)})" : string.Empty)}</li>");
        }

        return Results.Content(html.Append("</ul></body></html>").ToString(), "text/html");
    }

    private static IResult Seal(HttpContext context, string code) =>
        context.Data().Providers.Any(p => p.BlueDistinctionCodes.Contains(code, StringComparer.OrdinalIgnoreCase))
            ? Results.File(Images.BlankPng, "image/png")
            : Results.NotFound();

    private static string[] Terms(string query) =>
        (query ?? string.Empty).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

    private static Match Evaluate(ProviderData provider, string[] terms, double? lat, double? lng, bool kilometres)
    {
        var score = 0;
        foreach (var term in terms)
        {
            if (Contains(provider.Name, term))
                score += 3;
            else if (Contains(provider.Specialty, term))
                score += 2;
            else if (Contains(provider.Type.ToString(), term) || provider.Locations.Any(l => Contains(l.City, term)))
                score += 1;
            else
                return null;
        }

        if (lat == null || lng == null)
            return new Match(provider, score, null, provider.Locations.First());

        var nearest = provider.Locations
            .Select(l => (Location: l, Distance: Haversine(lat.Value, lng.Value, l.Latitude, l.Longitude, kilometres)))
            .OrderBy(x => x.Distance)
            .First();
        return new Match(provider, score, nearest.Distance, nearest.Location);
    }

    private static bool Contains(string text, string term) => text?.Contains(term, StringComparison.OrdinalIgnoreCase) == true;

    private static bool InNetworks(ProviderData provider, Dictionary<string, string> tiers) =>
        tiers == null || tiers.Count == 0
        || tiers.Any(t => provider.Tiers.TryGetValue(t.Key, out var networks) && networks.Contains(t.Value, StringComparer.OrdinalIgnoreCase));

    private static IEnumerable<string> FacetValues(ProviderData provider, string key) => key switch
    {
        "specialties" => new[] { provider.Specialty },
        "gender" => provider.Gender == null ? Array.Empty<string>() : new[] { provider.Gender },
        "languages" => provider.Languages,
        _ => Array.Empty<string>()
    };

    private static bool HasFacet(ProviderData provider, string key, string[] values) =>
        FacetValues(provider, key).Any(v => values.Contains(v, StringComparer.OrdinalIgnoreCase));

    private static object Provider(Match match, bool kilometres)
    {
        var p = match.Provider;
        return new
        {
            UniqueIdentifier = p.Id,
            FullName = p.Name,
            p.Specialty,
            DistanceString = Distance(match.Distance, kilometres),
            p.Gender,
            p.AcceptingNewPatients,
            MedicalSchoolName = p.MedicalSchool,
            ResidencyName1 = p.Residencies.ElementAtOrDefault(0)?.Name,
            ResidencyName2 = p.Residencies.ElementAtOrDefault(1)?.Name,
            YearOfResidency1 = ResidencyDate(p.Residencies.ElementAtOrDefault(0)),
            YearOfResidency2 = ResidencyDate(p.Residencies.ElementAtOrDefault(1)),
            p.BlueDistinctionCodes,
            LatitiudeDouble = match.Primary.Latitude,
            LongitudeDouble = match.Primary.Longitude,
            PrimaryLocation = match.Primary,
            OtherLocations = p.Locations.Where(l => l != match.Primary),
            ProviderType = p.Type,
            SavedDoctor = false
        };
    }

    private static string ResidencyDate(ResidencyData residency) => residency == null ? null : $"{residency.Year:D4}-06-30";

    private static string Distance(double? distance, bool kilometres) =>
        distance.HasValue ? string.Format(CultureInfo.InvariantCulture, "{0:0.0} {1}", distance.Value, kilometres ? "km" : "miles") : "Unknown Distance";

    public static double Haversine(double lat1, double lng1, double lat2, double lng2, bool kilometres)
    {
        const double milesRadius = 3958.8, kilometresRadius = 6371.0;
        double Radians(double degrees) => degrees * Math.PI / 180;
        var dLat = Radians(lat2 - lat1);
        var dLng = Radians(lng2 - lng1);
        var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(Radians(lat1)) * Math.Cos(Radians(lat2)) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
        return 2 * (kilometres ? kilometresRadius : milesRadius) * Math.Asin(Math.Sqrt(a));
    }
}
