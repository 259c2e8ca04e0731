// Stand-in for the ERP's backend API (not the real server): starts it on 127.0.0.1 with its data folder.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace ApiServer;

public static class Program
{
    /// <summary>
    /// Settings (appsettings.json, then environment, then command line, e.g.
    /// --Urls=http://127.0.0.1:0 --DataFolder=/tmp/x): Urls (any host is turned into 127.0.0.1),
    /// DataFolder (relative to the "apistandin" folder beside the program), SeedFolder, Jwt:Key, Jwt:Minutes, RequestLog.
    /// After StartAsync, app.Urls holds the bound address (port 0 picks a free one).
    /// </summary>
    public static WebApplication Build(string[] args)
    {
        var kok = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location) ?? AppContext.BaseDirectory, "apistandin");
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = kok,
            ApplicationName = typeof(Program).Assembly.GetName().Name
        });
        var ayar = builder.Configuration;
        builder.Logging.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Warning);

        var urls = (ayar["Urls"] ?? "http://127.0.0.1:5180").Split(';', StringSplitOptions.RemoveEmptyEntries).Select(Yerel).ToArray();
        builder.WebHost.UseUrls(urls);

        var klasor = ayar["DataFolder"] ?? "data";
        if (!Path.IsPathRooted(klasor))
            klasor = Path.Combine(kok, klasor);
        var seed = ayar["SeedFolder"] ?? "seed";
        if (!Path.IsPathRooted(seed))
            seed = Path.Combine(kok, seed);

        var store = new Store(klasor, seed);
        var rotalar = new RouteTable(Path.Combine(kok, "routes.tsv"));
        var auth = new Auth(store, ayar["Jwt:Key"], int.TryParse(ayar["Jwt:Minutes"], out var dk) ? dk : 720);
        var sunucu = new Sunucu(store, rotalar, auth, !string.Equals(ayar["RequestLog"], "false", StringComparison.OrdinalIgnoreCase));
        builder.Services.AddSingleton(store);
        builder.Services.AddSingleton(sunucu);

        var app = builder.Build();
        app.Run(sunucu.Calistir);
        return app;
    }

    private static string Yerel(string url)
    {
        if (!Uri.TryCreate(url.Replace("*", "localhost").Replace("+", "localhost"), UriKind.Absolute, out var u))
            return "http://127.0.0.1:5180";
        return $"{u.Scheme}://127.0.0.1:{u.Port}";
    }

    public static void Main(string[] args) => Build(args).Run();
}
