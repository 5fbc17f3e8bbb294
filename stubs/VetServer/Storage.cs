using System.Text.Json.Nodes;

namespace VetServer;

/// <summary>
/// The stock: items with their balance in the storage, the same items' balance in use in the
/// clinic (turnover, same ids), and a dated event for every change of an item, from which the
/// period report is drawn. Items are named by barcode; one sent without ("0") gets NO_BARCODE_{id}.
/// </summary>
public static class Storage
{
    /// <summary>Kinds of stock events (event_type).</summary>
    public const int Added = 0, Taken = 1, Audit = 2, TurnoverAudit = 3, Renamed = 4;

    public static void Map(RouteGroupBuilder api, Db db)
    {
        // count=0 means all; q (without paging) looks for the text in the names.
        api.MapGet("/storage", (int count = 0, int offset = 0, string q = null) =>
        {
            lock (db.Lock) return Results.Json(Page(db.Storage, count, offset, q));
        });

        api.MapGet("/storage/turnover", (int count = 0, int offset = 0, string q = null) =>
        {
            lock (db.Lock) return Results.Json(Page(db.Turnover, count, offset, q));
        });

        // An item not known by its barcode is created with count as its balance.
        api.MapPost("/storage/add", (HttpContext context, float count, JsonObject item) =>
        {
            lock (db.Lock)
            {
                string barcode = (string)item["barcode"];
                var content = db.Storage.FirstOrDefault(c => (string)c["barcode"] == barcode && barcode != "0");
                if (content == null)
                {
                    long id = db.NextId();
                    content = new JsonObject
                    {
                        ["id"] = id, ["name"] = (string)item["name"], ["barcode"] = barcode == "0" ? "NO_BARCODE_" + id : barcode,
                        ["total"] = 0f, ["min"] = 0, ["created_at"] = Db.Now(), ["updated_at"] = Db.Now(),
                        ["price"] = (int?)item["price"] ?? 0, ["discount"] = 0
                    };
                    db.Storage.Add(content);
                }
                content["total"] = (float)content["total"] + count;
                return Results.Json(Event(db, content, Added, count, (long)context.Items["owner"]));
            }
        });

        api.MapGet("/storage/rename", (HttpContext context, string barcode, string name) =>
        {
            lock (db.Lock)
            {
                var content = Find(db.Storage, barcode);
                if (content == null) return Results.NotFound();
                content["name"] = name;
                if (Find(db.Turnover, barcode) is JsonObject used) used["name"] = name;
                return Results.Json(Event(db, content, Renamed, 0, (long)context.Items["owner"]));
            }
        });

        api.MapGet("/storage/price", (string barcode, int price) =>
        {
            lock (db.Lock)
            {
                var content = Find(db.Storage, barcode);
                if (content == null) return Results.NotFound();
                content["price"] = price;
                content["updated_at"] = Db.Now();
                if (Find(db.Turnover, barcode) is JsonObject used) used["price"] = price;
                return Results.Json(content.DeepClone());
            }
        });

        // The counted figure becomes the balance: of the storage, or with turnover=True of the
        // clinic's own use.
        api.MapGet("/storage/audit", (HttpContext context, string barcode, float balance, bool turnover = false) =>
        {
            lock (db.Lock)
            {
                if (!db.IsHead(context)) return Results.StatusCode(403);
                var content = Find(db.Storage, barcode);
                if (content == null) return Results.NotFound();
                if (!turnover)
                {
                    content["total"] = balance;
                    return Results.Json(Event(db, content, Audit, balance, (long)context.Items["owner"]));
                }
                var used = Find(db.Turnover, barcode);
                if (used == null)
                {
                    used = new JsonObject
                    {
                        ["id"] = content["id"]!.DeepClone(), ["name"] = (string)content["name"], ["barcode"] = barcode,
                        ["price"] = content["price"]!.DeepClone(), ["discount"] = 0
                    };
                    db.Turnover.Add(used);
                }
                used["total"] = balance;
                used["updated_at"] = Db.Now();
                return Results.Json(Event(db, content, TurnoverAudit, balance, (long)context.Items["owner"]));
            }
        });

        // Per item: the balance at the start and at the end of [from, to), what came and went in
        // it, the balance now, and whether it was audited in it.
        api.MapGet("/storage/info", (HttpContext context, long from, long to) =>
        {
            lock (db.Lock)
            {
                if (!db.IsHead(context)) return Results.StatusCode(403);
                var rows = new JsonArray();
                foreach (var content in db.Storage)
                {
                    var events = db.StorageEvents.Where(e => (string)e["content"] == (string)content["barcode"]).ToList();
                    var within = events.Where(e => (long)e["created_at"] >= from && (long)e["created_at"] < to).ToList();
                    rows.Add(new JsonObject
                    {
                        ["id"] = content["id"]!.DeepClone(), ["name"] = (string)content["name"], ["barcode"] = (string)content["barcode"],
                        ["total"] = content["total"]!.DeepClone(),
                        ["initial"] = (float?)events.LastOrDefault(e => (long)e["created_at"] < from)?["balance"] ?? 0,
                        ["end"] = (float?)events.LastOrDefault(e => (long)e["created_at"] < to)?["balance"] ?? 0,
                        ["added"] = within.Where(e => (int)e["event_type"] == Added).Sum(e => (float)e["count"]),
                        ["taken"] = within.Where(e => (int)e["event_type"] == Taken).Sum(e => (float)e["count"]),
                        ["audit"] = within.Any(e => (int)e["event_type"] == Audit)
                    });
                }
                return Results.Json(rows);
            }
        });

        api.MapDelete("/storage/delete", (HttpContext context, string barcode) =>
        {
            lock (db.Lock)
            {
                if (!db.IsHead(context)) return Results.StatusCode(403);
                var content = Find(db.Storage, barcode);
                if (content == null) return Results.NotFound();
                db.Storage.Remove(content);
                db.Turnover.RemoveAll(c => (string)c["barcode"] == barcode);
                db.StorageEvents.RemoveAll(e => (string)e["content"] == barcode);
                return Results.Json(content);
            }
        });
    }

    /// <summary>
    /// Records a change of an item whose balance (total) is already set: the event keeps the
    /// balance after it, which the period report reads. Call under db.Lock.
    /// </summary>
    public static JsonObject Event(Db db, JsonObject content, int type, float count, long owner)
    {
        content["updated_at"] = Db.Now();
        var e = new JsonObject
        {
            ["id"] = db.NextId(), ["content"] = (string)content["barcode"], ["created_at"] = Db.Now(), ["count"] = count,
            ["event_type"] = type, ["owner"] = owner, ["balance"] = content["total"]!.DeepClone()
        };
        db.StorageEvents.Add(e);
        return e;
    }

    internal static JsonObject Find(List<JsonObject> list, string barcode)
    {
        return list.FirstOrDefault(c => (string)c["barcode"] == barcode);
    }

    private static List<JsonNode> Page(List<JsonObject> list, int count, int offset, string q)
    {
        var found = list.Where(c => q == null || ((string)c["name"]).Contains(q, StringComparison.OrdinalIgnoreCase)).Skip(offset);
        return (count > 0 ? found.Take(count) : found).Select(c => c.DeepClone()).ToList();
    }
}

public partial class Db
{
    /// <summary>Stock items (StorageContent), their balance in use (TurnoverContent, same ids) and the dated changes (StorageEvent + balance).</summary>
    public readonly List<JsonObject> Storage = new();
    public readonly List<JsonObject> Turnover = new();
    public readonly List<JsonObject> StorageEvents = new();

    /// <summary>HEAD and ADMINISTRATOR: stock audits, deletion and the period report; changes to the services.</summary>
    public bool IsHead(HttpContext context)
    {
        var user = Users.First(u => (long)u["id"] == (long)context.Items["owner"]);
        return (int)user["rights"] >= 2;
    }
}
