using System.Text.Json;
using System.Text.Json.Nodes;

namespace VetServer;

/// <summary>
/// Payments (sales checks): service and goods lines, money taken and given back, closing.
/// Every call answers with the whole payment (a copy, written out after the lock is left). The
/// sums follow the app's Service (price minus discount plus extra charge, each rounded up, times
/// the count) and TurnoverContent (price after discount rounded up, times the count, truncated).
/// A closed payment no longer changes.
/// </summary>
public static class Payments
{
    public static void Map(RouteGroupBuilder api, Db db)
    {
        api.MapGet("/payment/create", (HttpContext context, long clientId, long petId) =>
        {
            lock (db.Lock) return Results.Json(Create(db, context, clientId, petId).DeepClone());
        });

        api.MapGet("/payment/info", (long id) =>
        {
            lock (db.Lock) return Answer(Find(db, id));
        });

        api.MapGet("/payment/list/client", (long clientId) =>
        {
            lock (db.Lock) return Results.Json(db.Payments.Where(p => Number<long>(p["client_id"]) == clientId).OrderByDescending(p => Number<long>(p["id"])).Select(p => p.DeepClone()).ToList());
        });

        api.MapGet("/payment/service/add", (long id, long serviceId, int count) => Change(db, id, payment =>
        {
            var service = db.Services.FirstOrDefault(s => Number<long>(s["id"]) == serviceId);
            if (service == null || count < 1) return false;
            var line = Line(payment, "services", "id", serviceId.ToString());
            if (line == null)
            {
                line = new JsonObject
                {
                    ["id"] = serviceId, ["title"] = service["title"]?.DeepClone(), ["description"] = service["description"]?.DeepClone(),
                    ["price"] = Number<int>(service["price"]), ["discount"] = Number<int>(service["discount"]), ["extra_charge"] = Number<int>(service["extra_charge"]), ["total"] = 0
                };
                ((JsonArray)payment["services"]).Add(line);
            }
            line["total"] = Number<int>(line["total"]) + count;
            return true;
        }));

        api.MapDelete("/payment/service/remove", (long id, long serviceId, int count) => Change(db, id, payment =>
        {
            var line = Line(payment, "services", "id", serviceId.ToString());
            if (line == null || count < 1) return false;
            line["total"] = Number<int>(line["total"]) - count;
            if (Number<int>(line["total"]) <= 0) ((JsonArray)payment["services"]).Remove(line);
            return true;
        }));

        // The goods come from the main store (storage=True) or from what the clinic has in use,
        // and the line remembers how much came from the store, to give it back to where it was.
        api.MapGet("/payment/content/add", (HttpContext context, long id, string barcode, float count, bool storage) => Change(db, id, payment =>
        {
            var item = Storage.Find(storage ? db.Storage : db.Turnover, barcode);
            if (item == null || count <= 0 || count > Number<float>(item["total"])) return false;
            Take(db, context, item, count);
            var line = Line(payment, "contents", "barcode", barcode);
            if (line == null)
            {
                line = new JsonObject
                {
                    ["id"] = Number<long>(item["id"]), ["name"] = item["name"]?.DeepClone(), ["barcode"] = barcode,
                    ["price"] = Number<int>(item["price"]), ["discount"] = Number<int>(item["discount"]), ["total"] = 0f, ["from_storage"] = 0f
                };
                ((JsonArray)payment["contents"]).Add(line);
            }
            line["total"] = Number<float>(line["total"]) + count;
            if (storage) line["from_storage"] = Number<float>(line["from_storage"]) + count;
            return true;
        }));

        api.MapDelete("/payment/content/remove", (HttpContext context, long id, string barcode, float count) => Change(db, id, payment =>
        {
            var line = Line(payment, "contents", "barcode", barcode);
            if (line == null || count <= 0) return false;
            float removed = Math.Min(count, Number<float>(line["total"]));
            float toStorage = Math.Min(removed, Number<float>(line["from_storage"]));
            Take(db, context, Storage.Find(db.Storage, barcode), -toStorage);
            Take(db, context, Storage.Find(db.Turnover, barcode), toStorage - removed);
            line["from_storage"] = Number<float>(line["from_storage"]) - toStorage;
            line["total"] = Number<float>(line["total"]) - removed;
            if (Number<float>(line["total"]) <= 0) ((JsonArray)payment["contents"]).Remove(line);
            return true;
        }));

        api.MapGet("/payment/service/discount", (long id, long serviceId, int value) =>
            Change(db, id, payment => Percent(Line(payment, "services", "id", serviceId.ToString()), "discount", value)));

        api.MapGet("/payment/service/extracharge", (long id, long serviceId, int value) =>
            Change(db, id, payment => Percent(Line(payment, "services", "id", serviceId.ToString()), "extra_charge", value)));

        api.MapGet("/payment/content/discount", (long id, string barcode, int value) =>
            Change(db, id, payment => Percent(Line(payment, "contents", "barcode", barcode), "discount", value)));

        // Money taken (a negative amount is money given back): what is paid stays between 0 and
        // the sum of the lines.
        api.MapGet("/payment/pay", (long id, bool cash, int money) => Change(db, id, payment =>
        {
            int paid = Number<int>(payment["paid"]) + money;
            if (money == 0 || paid < 0 || paid > Sum(payment)) return false;
            payment["paid"] = paid;
            string kind = cash ? "paid_cash" : "paid_card";
            payment[kind] = Number<int>(payment[kind]) + money;
            return true;
        }));

        // Only a payment paid in full is closed.
        api.MapGet("/payment/close", (long id) => Change(db, id, payment =>
        {
            if (Number<int>(payment["paid"]) != Sum(payment)) return false;
            payment["closed"] = true;
            return true;
        }));

        // The other client id the payment now belongs to.
        api.MapGet("/payment/owner/update", (long id, long ownerId) => Change(db, id, payment =>
        {
            payment["client_id"] = ownerId;
            return true;
        }));

        // A new open payment with the same lines, for the given client and pet; its goods are taken
        // again from where the source's came from, so all must still be there.
        api.MapGet("/payment/clone", (HttpContext context, long clientId, long petId, long paymentId) =>
        {
            lock (db.Lock)
            {
                var source = Find(db, paymentId);
                if (source == null) return Results.NotFound();
                var contents = (JsonArray)source["contents"].DeepClone();
                foreach (var line in contents)
                {
                    float fromStorage = Number<float>(line["from_storage"]), total = Number<float>(line["total"]);
                    if (fromStorage > Number<float>(Storage.Find(db.Storage, (string)line["barcode"])?["total"])
                        || total - fromStorage > Number<float>(Storage.Find(db.Turnover, (string)line["barcode"])?["total"]))
                        return Results.BadRequest();
                }
                foreach (var line in contents)
                {
                    Take(db, context, Storage.Find(db.Storage, (string)line["barcode"]), Number<float>(line["from_storage"]));
                    Take(db, context, Storage.Find(db.Turnover, (string)line["barcode"]), Number<float>(line["total"]) - Number<float>(line["from_storage"]));
                }
                var payment = Create(db, context, clientId, petId);
                payment["services"] = source["services"].DeepClone();
                payment["contents"] = contents;
                return Results.Json(payment.DeepClone());
            }
        });
    }

    private static JsonObject Create(Db db, HttpContext context, long clientId, long petId)
    {
        var payment = new JsonObject
        {
            ["id"] = db.NextId(), ["client_id"] = clientId, ["owner_id"] = (long)context.Items["owner"], ["pet_id"] = petId,
            ["services"] = new JsonArray(), ["contents"] = new JsonArray(), ["paid"] = 0, ["closed"] = false, ["created_at"] = Db.Now()
        };
        db.Payments.Add(payment);
        return payment;
    }

    private static JsonObject Find(Db db, long id)
    {
        return db.Payments.FirstOrDefault(p => Number<long>(p["id"]) == id);
    }

    private static IResult Answer(JsonObject payment)
    {
        return payment == null ? Results.NotFound() : Results.Json(payment.DeepClone());
    }

    /// <summary>Applies a change to an open payment; a change that does not apply is refused.</summary>
    private static IResult Change(Db db, long id, Func<JsonObject, bool> change)
    {
        lock (db.Lock)
        {
            var payment = Find(db, id);
            if (payment == null) return Results.NotFound();
            return (bool)payment["closed"] || !change(payment) ? Results.BadRequest() : Results.Json(payment.DeepClone());
        }
    }

    private static JsonObject Line(JsonObject payment, string lines, string key, string value)
    {
        return ((JsonArray)payment[lines]).OfType<JsonObject>().FirstOrDefault(l => l[key]?.ToString() == value);
    }

    private static bool Percent(JsonObject line, string key, int value)
    {
        if (line == null || value < 0 || value > 100) return false;
        line[key] = value;
        return true;
    }


    /// <summary>
    /// Lowers a stock balance (raises it for a negative count); no item, no change. What leaves the
    /// main store or comes back to it is recorded for the storage period report.
    /// </summary>
    private static void Take(Db db, HttpContext context, JsonObject item, float count)
    {
        if (item == null || count == 0) return;
        item["total"] = Number<float>(item["total"]) - count;
        item["updated_at"] = Db.Now();
        if (db.Storage.Contains(item))
            Storage.Event(db, item, count > 0 ? Storage.Taken : Storage.Added, Math.Abs(count), (long)context.Items["owner"]);
    }

    /// <summary>What the lines come to, by the app's rules for Service and TurnoverContent.</summary>
    private static int Sum(JsonObject payment)
    {
        int sum = 0;
        foreach (var line in (JsonArray)payment["services"])
        {
            int price = Number<int>(line["price"]);
            int cost = price - (int)Math.Ceiling(price / 100.0 * Number<int>(line["discount"])) + (int)Math.Ceiling(price / 100.0 * Number<int>(line["extra_charge"]));
            sum += cost * Number<int>(line["total"]);
        }
        foreach (var line in (JsonArray)payment["contents"])
        {
            int price = Number<int>(line["price"]), discount = Number<int>(line["discount"]);
            int cost = discount != 0 ? (int)Math.Ceiling((double)price / 100 * (100 - discount)) : price;
            sum += (int)(cost * Number<float>(line["total"]));
        }
        return sum;
    }

    /// <summary>A number of a record, however it was stored; a missing one is 0.</summary>
    private static T Number<T>(JsonNode node)
    {
        return node == null ? default : node.Deserialize<T>();
    }
}

public partial class Db
{
    public readonly List<JsonObject> Payments = new();
}
