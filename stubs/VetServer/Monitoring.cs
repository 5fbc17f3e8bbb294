using System.Text.Json.Nodes;

namespace VetServer;

/// <summary>
/// Inpatient monitoring sheets (one a pet a day, kept as the client sends them) and the upload of
/// an exported sheet, whose answer is the address this server serves it at.
/// </summary>
public static class Monitoring
{
    public static void Map(RouteGroupBuilder api, Db db)
    {
        api.MapPost("/monitor/create", (JsonObject monitor) =>
        {
            lock (db.Lock)
            {
                monitor["id"] = db.NextId();
                db.Monitors.Add(monitor);
                return Results.Json(monitor);
            }
        });

        // The whole sheet is sent: it replaces the kept one with the same id.
        api.MapPost("/monitor/update", (JsonObject monitor) =>
        {
            lock (db.Lock)
            {
                int index = db.Monitors.FindIndex(m => (long)m["id"] == (long?)monitor["id"]);
                if (index < 0) return Results.NotFound();
                db.Monitors[index] = monitor;
                return Results.Json(monitor);
            }
        });

        api.MapGet("/monitor/list", (long pet) =>
        {
            lock (db.Lock) return Results.Json(new JsonArray(db.Monitors.Where(m => (long)m["pet"] == pet).Select(m => m.DeepClone()).ToArray()));
        });

        // The sheets of the pet whose date falls in the (local) day of date.
        api.MapGet("/monitor/item", (long pet, long date) =>
        {
            var day = DateTimeOffset.FromUnixTimeMilliseconds(date).ToLocalTime().Date;
            long from = new DateTimeOffset(day).ToUnixTimeMilliseconds();
            long to = new DateTimeOffset(day.AddDays(1)).ToUnixTimeMilliseconds();
            lock (db.Lock)
                return Results.Json(new JsonArray(db.Monitors
                    .Where(m => (long)m["pet"] == pet && (long)m["date"] >= from && (long)m["date"] < to)
                    .Select(m => m.DeepClone()).ToArray()));
        });

        // Multipart part "file"; the answer is plain text: the file's full address here.
        api.MapPost("/files/cards/upload", async (HttpRequest request) =>
        {
            var part = (await request.ReadFormAsync()).Files["file"];
            using var bytes = new MemoryStream();
            await part.CopyToAsync(bytes);
            var file = db.StoreFile(part.FileName, bytes.ToArray());
            return Results.Text(request.Scheme + "://" + request.Host + "/files/" + (string)file["name"]);
        });
    }
}

public partial class Db
{
    public readonly List<JsonObject> Monitors = new();
}
