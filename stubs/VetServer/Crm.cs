/*
 * Serves the client, pet, confidant and inpatient routes over JSON lists held in memory by Db, and
 * each handler does its work inside db.Lock. Pets and confidants sit inside their client's object,
 * so each lookup scans db.Clients, and Pet searches the pets of all clients together. A request
 * body is passed through Pick, which copies only the keys listed for that kind of record. Reads
 * answer with deep copies of the stored records. Changes answer through Event, which builds a new
 * record holding the caller's owner from context.Items and the changed record as a JSON string.
 */
using System.Text.Json.Nodes;

namespace VetServer;

/// <summary>
/// Clients with their pets and confidants, the search over them, and the inpatients. A client is
/// kept whole: its "pets" and "confidants" arrays inside it, as the app's Client reads it.
/// </summary>
public static class Crm
{
    static readonly string[] ClientKeys = { "id", "surname", "name", "patronymic", "phone", "other_phones", "email", "birthday", "sex", "address", "passport", "pets", "confidants" };
    static readonly string[] PetKeys = { "id", "owner", "nickname", "kind", "breed", "birthday", "sterilised", "sex", "alive", "weight", "hospital" };
    static readonly string[] ConfidantKeys = { "id", "surname", "name", "patronymic", "phone", "sex" };
    static readonly string[] AddressKeys = { "region", "city", "district", "street", "house", "apartment" };
    static readonly string[] PassportKeys = { "series", "number", "code", "place", "date" };

    public static void Map(RouteGroupBuilder api, Db db)
    {
        // One page (count, offset; newest first) or a search: every given field must match.
        api.MapGet("/crm/client/get/list", (int? count, int? offset, string qid, string qname, string qsurname, string qpet, long? qphone, string qdiagnosis, long? qdoctor) =>
        {
            lock (db.Lock)
            {
                IEnumerable<JsonObject> clients = Enumerable.Reverse(db.Clients);
                if (count != null)
                    return Copy(clients.Skip(offset ?? 0).Take(count.Value));
                if (!string.IsNullOrEmpty(qid))
                    clients = clients.Where(c => c["id"].ToString() == qid);
                if (!string.IsNullOrEmpty(qname))
                    clients = clients.Where(c => Has(c, "name", qname));
                if (!string.IsNullOrEmpty(qsurname))
                    clients = clients.Where(c => Has(c, "surname", qsurname));
                if (!string.IsNullOrEmpty(qpet))
                    clients = clients.Where(c => c["pets"].AsArray().Any(p => Has((JsonObject)p, "nickname", qpet)));
                if (qphone > 0)
                    clients = clients.Where(c => Has(c, "phone", qphone.ToString()) || Has(c, "other_phones", qphone.ToString()));
                // The diagnosis of the client's visits; the doctor of its visits and examinations.
                if (!string.IsNullOrEmpty(qdiagnosis))
                    clients = clients.Where(c => db.Visits.Any(v => Of(v, c) && Has(v, "clinical_diagnosis", qdiagnosis)));
                if (qdoctor != null && qdoctor != -1)
                    clients = clients.Where(c => db.Visits.Concat(db.Examinations).Any(v => Of(v, c) && (long?)v["doctor"] == qdoctor));
                return Copy(clients);
            }
        });

        api.MapGet("/crm/client/get", (long client) =>
        {
            lock (db.Lock)
            {
                var found = Client(db, client);
                return found == null ? Results.NotFound() : Results.Json(found.DeepClone());
            }
        });

        // A new client has no pets or confidants yet, and an empty e-mail when none is given.
        api.MapPost("/crm/client/create", (HttpContext context, JsonObject client) =>
        {
            lock (db.Lock)
            {
                var created = Pick(client, ClientKeys);
                created["id"] = db.NextId();
                created["email"] ??= "";
                created["pets"] = new JsonArray();
                created["confidants"] = new JsonArray();
                db.Clients.Add(created);
                return Event(context, db, (long)created["id"], created);
            }
        });

        // The client's own fields; address, passport, pets and confidants have calls of their own.
        api.MapPost("/crm/client/update", (HttpContext context, long client, JsonObject changed) =>
        {
            lock (db.Lock)
            {
                var found = Client(db, client);
                if (found == null) return Results.NotFound();
                foreach (string key in new[] { "surname", "name", "patronymic", "phone", "other_phones", "email", "birthday", "sex" })
                    found[key] = changed[key]?.DeepClone();
                found["email"] ??= "";
                return Event(context, db, client, found);
            }
        });

        // The address and the passport are replaced whole.
        foreach (var (part, keys) in new[] { ("address", AddressKeys), ("passport", PassportKeys) })
        {
            api.MapPost("/crm/client/update/" + part, (HttpContext context, long client, JsonObject changed) =>
            {
                lock (db.Lock)
                {
                    var found = Client(db, client);
                    if (found == null) return Results.NotFound();
                    found[part] = Pick(changed, keys);
                    return Event(context, db, client, found[part]);
                }
            });
        }

        // A new pet is alive and not in hospital.
        api.MapPost("/crm/client/create/pet", (HttpContext context, long owner, JsonObject pet) =>
        {
            lock (db.Lock)
            {
                var found = Client(db, owner);
                if (found == null) return Results.NotFound();
                var created = Pick(pet, PetKeys);
                created["id"] = db.NextId();
                created["owner"] = owner;
                created["alive"] = true;
                created["hospital"] = false;
                found["pets"].AsArray().Add(created);
                return Event(context, db, owner, created);
            }
        });

        // What the pet dialog edits; id, owner, life and hospital stay the server's.
        api.MapPost("/crm/pet/update", (HttpContext context, long pet, JsonObject changed) =>
        {
            lock (db.Lock)
            {
                var found = Pet(db, pet);
                if (found == null) return Results.NotFound();
                foreach (string key in new[] { "nickname", "kind", "breed", "birthday", "sterilised", "sex", "weight" })
                    found[key] = changed[key]?.DeepClone();
                return Event(context, db, (long)found["owner"], found);
            }
        });

        // The pet stays in its owner's card, marked dead.
        api.MapDelete("/crm/pet/delete", (HttpContext context, long pet) =>
        {
            lock (db.Lock)
            {
                var found = Pet(db, pet);
                if (found == null) return Results.NotFound();
                found["alive"] = false;
                return Event(context, db, (long)found["owner"], found);
            }
        });

        // Moves the pet into the other client's pets (and its inpatient record to that owner).
        api.MapGet("/crm/pet/owner/change", (long pet, long owner) =>
        {
            lock (db.Lock)
            {
                var found = Pet(db, pet);
                var newOwner = Client(db, owner);
                if (found == null || newOwner == null) return Results.NotFound();
                found.Parent.AsArray().Remove(found);
                found["owner"] = owner;
                newOwner["pets"].AsArray().Add(found);
                foreach (var patient in db.Hospital.Where(h => (long)h["pet"] == pet))
                {
                    patient["owner"] = owner;
                    patient["client_name"] = Fullname(newOwner);
                }
                return Results.Json(found.DeepClone());
            }
        });

        api.MapPost("/crm/client/create/confidant", (HttpContext context, long principal, JsonObject confidant) =>
        {
            lock (db.Lock)
            {
                var found = Client(db, principal);
                if (found == null) return Results.NotFound();
                var created = Pick(confidant, ConfidantKeys);
                created["id"] = db.NextId();
                found["confidants"].AsArray().Add(created);
                return Event(context, db, principal, created);
            }
        });

        api.MapPost("/crm/confidant/update", (HttpContext context, long confidant, JsonObject changed) =>
        {
            lock (db.Lock)
            {
                var client = db.Clients.FirstOrDefault(c => c["confidants"].AsArray().Any(p => (long)p["id"] == confidant));
                if (client == null) return Results.NotFound();
                var found = (JsonObject)client["confidants"].AsArray().First(p => (long)p["id"] == confidant);
                foreach (string key in new[] { "surname", "name", "patronymic", "phone", "sex" })
                    found[key] = changed[key]?.DeepClone();
                return Event(context, db, (long)client["id"], found);
            }
        });

        api.MapGet("/hospital/list", () =>
        {
            lock (db.Lock) return Copy(db.Hospital);
        });

        // Admits the pet (once) and answers with its inpatient record.
        api.MapPost("/hospital/add", (JsonObject patient) =>
        {
            lock (db.Lock)
            {
                long id = (long)patient["pet"];
                var pet = Pet(db, id);
                if (pet == null) return Results.NotFound();
                var record = db.Hospital.FirstOrDefault(h => (long)h["pet"] == id);
                if (record == null)
                {
                    var owner = Client(db, (long)pet["owner"]);
                    record = new JsonObject { ["owner"] = owner["id"].DeepClone(), ["pet"] = id, ["nickname"] = pet["nickname"]?.DeepClone(), ["client_name"] = Fullname(owner), ["since"] = Db.Now() };
                    db.Hospital.Add(record);
                    pet["hospital"] = true;
                }
                return Results.Json(record.DeepClone());
            }
        });

        // Discharges the pet and answers with the record it had.
        api.MapDelete("/hospital/delete", (long pet) =>
        {
            lock (db.Lock)
            {
                var record = db.Hospital.FirstOrDefault(h => (long)h["pet"] == pet);
                if (record == null) return Results.NotFound();
                db.Hospital.Remove(record);
                var found = Pet(db, pet);
                if (found != null) found["hospital"] = false;
                return Results.Json(record);
            }
        });
    }

    static JsonObject Client(Db db, long id)
    {
        return db.Clients.FirstOrDefault(c => (long)c["id"] == id);
    }

    static JsonObject Pet(Db db, long id)
    {
        return db.Clients.SelectMany(c => c["pets"].AsArray()).Cast<JsonObject>().FirstOrDefault(p => (long)p["id"] == id);
    }

    static string Fullname(JsonObject client)
    {
        return $"{client["surname"]} {client["name"]} {client["patronymic"]}".Trim();
    }

    /// <summary>Whether a visit or an examination record is of this client.</summary>
    static bool Of(JsonObject record, JsonObject client)
    {
        return (long?)record["client"] == (long)client["id"];
    }

    /// <summary>Whether the field, as text, holds the part, whatever the case.</summary>
    static bool Has(JsonObject record, string key, string part)
    {
        return record[key] != null && record[key].ToString().Contains(part, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>A record of the app's shape: only its data class's keys (those given), copied.</summary>
    static JsonObject Pick(JsonObject from, string[] keys)
    {
        var record = new JsonObject();
        foreach (string key in keys.Where(from.ContainsKey))
            record[key] = from[key]?.DeepClone();
        return record;
    }

    static IResult Copy(IEnumerable<JsonObject> records)
    {
        return Results.Json(new JsonArray(records.Select(r => r.DeepClone()).ToArray()));
    }

    /// <summary>The reply to a change: an UpdateEvent whose content is the changed record's JSON.</summary>
    internal static IResult Event(HttpContext context, Db db, long client, JsonNode content, int type = 0)
    {
        return Results.Json(new JsonObject
        {
            ["id"] = db.NextId(),
            ["owner"] = (long)context.Items["owner"],
            ["client"] = client,
            ["event_type"] = type,
            ["content"] = content.ToJsonString(),
            ["created_at"] = Db.Now(),
        });
    }
}

public partial class Db
{
    public readonly List<JsonObject> Clients = new();
    /// <summary>Inpatients: {owner, pet, nickname, client_name, since}, one per pet.</summary>
    public readonly List<JsonObject> Hospital = new();
}
