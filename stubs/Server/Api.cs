// Stand-in for the member's back-end: the JSON and request helpers every area shares.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Dradanor.Server;

public static class Api
{
    public static readonly JsonSerializerOptions Out = new() { PropertyNamingPolicy = null, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static readonly JsonSerializerOptions In = new()
    {
        PropertyNameCaseInsensitive = true,
        NumberHandling = JsonNumberHandling.AllowReadingFromString
    };

    public static IResult Json(object value, int statusCode = 200) => Results.Json(value, Out, statusCode: statusCode);

    public static IResult BadRequest(string message) => Json(new { Message = message }, 400);

    public static IResult NotFound(string message) => Json(new { Message = message }, 404);

    public static IResult Forbidden(string message) => Json(new { Message = message }, 403);

    public static async Task<(T Value, bool Ok)> Body<T>(HttpRequest request)
    {
        try
        {
            return (await JsonSerializer.DeserializeAsync<T>(request.Body, In), true);
        }
        catch (JsonException)
        {
            return (default, false);
        }
    }

    public static string Root(HttpRequest request) => $"{request.Scheme}://{request.Host}{request.PathBase}/";

    public static DateTime DaysAgo(int days) => DateTime.SpecifyKind(DateTime.Today.AddDays(-days), DateTimeKind.Unspecified);

    public static string ShortDate(DateTime date) => date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

    public static bool TryParseDate(string value, out DateTime date)
    {
        foreach (var culture in new[] { CultureInfo.CurrentCulture, CultureInfo.GetCultureInfo("en-US"), CultureInfo.InvariantCulture })
        {
            if (DateTime.TryParse(value, culture, DateTimeStyles.None, out date))
                return true;
        }

        date = default;
        return false;
    }

    public static ServerData Data(this HttpContext context) => context.RequestServices.GetRequiredService<ServerData>();

    public static ServerState State(this HttpContext context) => context.RequestServices.GetRequiredService<ServerState>();

    public static MemberSession Member(this HttpContext context) => context.Items[Auth.SessionKey] as MemberSession;
}
