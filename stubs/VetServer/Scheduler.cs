using System.Text.Json;
using System.Text.Json.Nodes;

namespace VetServer;

/// <summary>
/// The doctors' schedule: events (appointments; type 7 is a day off, 8 a vacation), free doctors
/// and rooms, and each user's week. Times are epoch milliseconds; days are the server's local days
/// (the stand-in runs beside the program). An all-day event covers its days whole.
/// </summary>
public static class Scheduler
{
    public static void Map(RouteGroupBuilder api, Db db)
    {
        api.MapPost("/scheduler/event/create", (JsonObject ev) =>
        {
            lock (db.Lock)
            {
                ev["id"] = db.NextId();
                db.Events.Add(ev);
                return Results.Json(ev);
            }
        });

        // The id in the body names the event; the body replaces it whole.
        api.MapPost("/scheduler/event/update", (JsonObject ev) =>
        {
            lock (db.Lock)
            {
                int index = db.Events.FindIndex(e => (long)e["id"] == (long)ev["id"]);
                if (index < 0) return Results.NotFound();
                db.Events[index] = ev;
                return Results.Json(ev);
            }
        });

        api.MapDelete("/scheduler/event/delete", (long id) =>
        {
            lock (db.Lock)
                return db.Events.RemoveAll(e => (long)e["id"] == id) > 0 ? Results.Text("OK") : Results.NotFound();
        });

        api.MapDelete("/scheduler/event/deletebydate", (long owner, long start, long end, int type) =>
        {
            lock (db.Lock)
            {
                db.Events.RemoveAll(e => Of(e, owner, start, end) && (int)e["type"] == type);
                return Results.Text("OK");
            }
        });

        api.MapGet("/scheduler/event/list", (long start, long end, long? owner) =>
        {
            lock (db.Lock)
                return Results.Json(db.Events.Where(e => (owner == null || (long)e["doctor"] == owner) && Overlaps(e, start, end)).ToList());
        });

        // Every user who works in the range, with their events: one with a day off or a vacation
        // there is missing, and left out.
        api.MapGet("/scheduler/event/list/nomiss", (long start, long end) =>
        {
            lock (db.Lock)
            {
                var list = new List<object>();
                foreach (long owner in db.Users.Select(u => (long)u["id"]))
                {
                    var events = db.Events.Where(e => Of(e, owner, start, end)).ToList();
                    if (!events.Any(e => (int)e["type"] is 7 or 8))
                        list.Add(new { owner, events });
                }
                return Results.Json(list);
            }
        });

        api.MapGet("/scheduler/users/free/list", (long start, long end) =>
        {
            lock (db.Lock)
                return Results.Json(db.Users.Where(u => !db.Events.Any(e => Of(e, (long)u["id"], start, end))).Select(Users.Public).ToList());
        });

        api.MapGet("/scheduler/rooms/free/list", (long start, long end) =>
        {
            lock (db.Lock)
                return Results.Json(db.Rooms.Where(r => !db.Events.Any(e => e["room"] is JsonObject room && (long)room["id"] == (long)r["id"] && Overlaps(e, start, end))).ToList());
        });

        // Per user, the seven days (Monday to Sunday) of the week that holds the date: the number
        // of appointments, and whether the day is a day off or a vacation.
        api.MapGet("/scheduler/statistic", (long date) =>
        {
            lock (db.Lock)
            {
                DateTime day = Local(date).Date;
                DateTime monday = day.AddDays(-(((int)day.DayOfWeek + 6) % 7));
                return Results.Json(db.Users.Select(u => (long)u["id"]).Select(owner => new
                {
                    owner,
                    week = Enumerable.Range(0, 7).Select(i =>
                    {
                        long start = Ms(monday.AddDays(i)), end = Ms(monday.AddDays(i + 1)) - 1;
                        var types = db.Events.Where(e => Of(e, owner, start, end)).Select(e => (int)e["type"]).ToList();
                        return new { count = types.Count(t => t != 7 && t != 8), is_holiday = types.Contains(7), is_vacation = types.Contains(8), owner, start, end };
                    }).ToList()
                }).ToList());
            }
        });
    }

    private static bool Of(JsonObject e, long owner, long start, long end)
    {
        return (long)e["doctor"] == owner && Overlaps(e, start, end);
    }

    /// <summary>
    /// The event shares a moment with the range; one that ends as the range starts does not.
    /// </summary>
    private static bool Overlaps(JsonObject e, long start, long end)
    {
        long from = (long)e["from"], to = (long)e["to"];
        if ((bool?)e["all_day"] == true)
        {
            from = Ms(Local(from).Date);
            to = Ms(Local(to).Date.AddDays(1));
        }
        return from < end && to > start;
    }

    private static DateTime Local(long ms)
    {
        return DateTimeOffset.FromUnixTimeMilliseconds(ms).LocalDateTime;
    }

    private static long Ms(DateTime local)
    {
        return new DateTimeOffset(local).ToUnixTimeMilliseconds();
    }
}

public partial class Db
{
    public readonly List<JsonObject> Events = new();
    /// <summary>The clinic's rooms, from rooms.json beside the server.</summary>
    public readonly List<JsonObject> Rooms = JsonSerializer.Deserialize<List<JsonObject>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "rooms.json")));
}
