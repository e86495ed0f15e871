// Stand-in for the member's back-end: builds the server, its routes and the in-process start the tests use.
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace Dradanor.Server;

public static class DradanorServer
{
    public const string DefaultUrl = "http://127.0.0.1:5080";
    public const string DataFileName = "data.json";

    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = AppContext.BaseDirectory
        });

        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            builder.WebHost.UseUrls(DefaultUrl);

        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        builder.Services.AddSingleton(ServerData.Load(Path.Combine(AppContext.BaseDirectory, DataFileName)));
        builder.Services.AddSingleton<ServerState>();

        var app = builder.Build();
        app.Use(Auth.RequireMember);

        Auth.Map(app);
        Members.Map(app);
        Claims.Map(app);
        Benefits.Map(app);
        Costs.Map(app);
        Providers.Map(app);
        Content.Map(app);

        return app;
    }

    public static async Task<WebApplication> StartAsync()
    {
        var app = Create(new[] { "--urls", "http://127.0.0.1:0" });
        await app.StartAsync();
        return app;
    }

    public static string RootAddress(WebApplication app)
    {
        var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
        return address.EndsWith('/') ? address : address + "/";
    }
}
