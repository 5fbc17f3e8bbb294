using System.Text.Json.Nodes;

namespace VetServer;

/// <summary>
/// The clinic's services (Service): the whole list, and adding or changing one (HEAD and
/// ADMINISTRATOR only).
/// </summary>
public static class Services
{
    public static void Map(RouteGroupBuilder api, Db db)
    {
        api.MapGet("/services/list", () =>
        {
            lock (db.Lock) return Results.Json(db.Services.Select(s => s.DeepClone()).ToList());
        });

        api.MapPost("/services/add", (HttpContext context, JsonObject service) =>
        {
            lock (db.Lock)
            {
                if (!db.IsHead(context)) return Results.StatusCode(403);
                var added = new JsonObject { ["id"] = db.NextId(), ["extra_charge"] = 0, ["total"] = 0 };
                Copy(service, added, "title", "description", "price", "discount");
                db.Services.Add(added);
                return Results.Json(added.DeepClone());
            }
        });

        // Title, description and price; the discount has a call of its own.
        api.MapPost("/services/update", (HttpContext context, JsonObject service) =>
        {
            lock (db.Lock)
            {
                if (!db.IsHead(context)) return Results.StatusCode(403);
                var stored = db.Services.FirstOrDefault(s => (long)s["id"] == (long)service["id"]);
                if (stored == null) return Results.NotFound();
                Copy(service, stored, "title", "description", "price");
                return Results.Json(stored.DeepClone());
            }
        });

        // value: the default discount in percent.
        api.MapGet("/services/discount/set", (HttpContext context, int value, long id) =>
        {
            lock (db.Lock)
            {
                if (!db.IsHead(context)) return Results.StatusCode(403);
                var stored = db.Services.FirstOrDefault(s => (long)s["id"] == id);
                if (stored == null) return Results.NotFound();
                stored["discount"] = value;
                return Results.Json(stored.DeepClone());
            }
        });
    }

    private static void Copy(JsonObject from, JsonObject to, params string[] keys)
    {
        foreach (string key in keys) to[key] = from[key]?.DeepClone();
    }
}

public partial class Db
{
    public readonly List<JsonObject> Services = new();
}
