using System.Text.Json.Nodes;

namespace VetServer;

/// <summary>
/// A pet's visits and examinations: create, update, list by pet, delete. Both are changed or
/// deleted only while the app's rule allows it: no more than 2 whole days after creation.
/// </summary>
public static class Visits
{
    public static void Map(RouteGroupBuilder api, Db db)
    {
        MapRecords(api, db, db.Visits, "visit");
        MapRecords(api, db, db.Examinations, "examination");
    }

    private static void MapRecords(RouteGroupBuilder api, Db db, List<JsonObject> records, string kind)
    {
        api.MapPost($"/crm/{kind}/create", (HttpContext context, JsonObject record) =>
        {
            lock (db.Lock)
            {
                record["id"] = db.NextId();
                record["created_at"] = Db.Now();
                records.Add(record);
                return Crm.Event(context, db, (long)record["client"], record, 1);
            }
        });

        // The sent record replaces the stored one; who made it, for whom and when stay.
        api.MapPost($"/crm/{kind}/update", (HttpContext context, JsonObject record) =>
        {
            lock (db.Lock)
            {
                int index = records.FindIndex(r => (long)r["id"] == (long?)record["id"]);
                if (index < 0) return Results.NotFound();
                if (!CanBeUpdated(records[index])) return Results.StatusCode(403);
                foreach (string key in new[] { "doctor", "pet", "client", "created_at" })
                    record[key] = records[index][key]?.DeepClone();
                records[index] = record;
                return Crm.Event(context, db, (long)record["client"], record, 2);
            }
        });

        // Newest first, as the app inserts new ones at the top.
        api.MapGet($"/crm/pet/{kind}/list", (long pet) =>
        {
            lock (db.Lock)
                return Results.Json(records.Where(r => (long?)r["pet"] == pet).OrderByDescending(r => (long)r["created_at"]).ToList());
        });

        api.MapDelete($"/crm/{kind}/delete", (HttpContext context, long id) =>
        {
            lock (db.Lock)
            {
                var record = records.FirstOrDefault(r => (long)r["id"] == id);
                if (record == null) return Results.NotFound();
                if (!CanBeUpdated(record)) return Results.StatusCode(403);
                records.Remove(record);
                return Crm.Event(context, db, (long)record["client"], record, 3);
            }
        });
    }

    private static bool CanBeUpdated(JsonObject record)
    {
        return (Db.Now() - (long)record["created_at"]) / 86400000L <= 2;
    }

}

public partial class Db
{
    public readonly List<JsonObject> Visits = new();
    public readonly List<JsonObject> Examinations = new();
}
