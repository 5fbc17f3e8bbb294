// Stand-in for the clinic's server, which can't be had here: the endpoints VetDesktop calls, on
// 127.0.0.1 only, with every record kept in memory while it runs.
//
//   dotnet run --project stubs/VetServer -- --port=2000 --secret=CLINIC-SECRET --roles="head@clinic.ru=HEAD;admin@clinic.ru=ADMINISTRATOR"
//
// The settings can also come from the environment: VETSERVER_PORT, VETSERVER_SECRET, VETSERVER_ROLES.
namespace VetServer;

public static class Program
{
    public static void Main(string[] args)
    {
        Create(args).Run();
    }

    /// <summary>
    /// Builds the server; "--port=0" takes a free port, which app.Urls tells once it is started.
    /// </summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        builder.Configuration.AddEnvironmentVariables("VETSERVER_");
        builder.WebHost.UseUrls("http://127.0.0.1:" + (builder.Configuration["port"] ?? "2000"));
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var db = new Db(builder.Configuration["secret"], builder.Configuration["roles"]);
        builder.Services.AddSingleton(db);
        var app = builder.Build();

        var open = app.MapGroup("/api");
        open.MapGet("/utils/echo", () => "OK");

        // Every other call needs a token issued at sign-in, in the query or in the Token header.
        var api = app.MapGroup("/api").AddEndpointFilter(async (context, next) =>
        {
            var request = context.HttpContext.Request;
            string token = request.Query["token"].FirstOrDefault() ?? request.Headers["Token"].FirstOrDefault();
            long? owner = db.Owner(token);
            if (owner == null) return Results.Unauthorized();
            context.HttpContext.Items["owner"] = owner.Value;
            return await next(context);
        });

        Files.Map(app.MapGroup(""), db);
        Users.Map(open, api, db);
        Monitoring.Map(api, db);
        Storage.Map(api, db);
        Services.Map(api, db);
        Uploads.Map(api, db);
        Scheduler.Map(api, db);
        Crm.Map(api, db);
        Visits.Map(api, db);
        Payments.Map(api, db);
        return app;
    }
}
