using System.Text.Json.Nodes;

namespace VetServer;

/// <summary>
/// Sign-in, registration, password restore and the staff list.
/// </summary>
public static class Users
{
    public static void Map(RouteGroupBuilder open, RouteGroupBuilder api, Db db)
    {
        open.MapPost("/auth", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            string login = form["login"], password = form["password"];
            lock (db.Lock)
            {
                var user = db.Users.FirstOrDefault(u => Same((string)u["email"], login) && (string)u["password"] == password);
                return user == null ? Refused() : Session(db, (long)user["id"]);
            }
        });

        open.MapPost("/users/create", (string secret, JsonObject user) =>
        {
            lock (db.Lock)
            {
                string email = (string)user["email"];
                if (string.IsNullOrEmpty(db.Secret) || secret != db.Secret || db.Users.Any(u => Same((string)u["email"], email)))
                    return Refused();
                long id = db.NextId();
                user["id"] = id;
                user["rights"] = db.RoleOf(email);
                user["phone"] ??= 0;
                db.Users.Add(user);
                return Session(db, id);
            }
        });

        open.MapGet("/users/restore/secret", (string email) =>
        {
            lock (db.Lock)
            {
                if (!db.Users.Any(u => Same((string)u["email"], email))) return Results.NotFound();
                string code = Random.Shared.Next(100000, 1000000).ToString();
                db.RestoreSecrets[email] = code;
                // A real server e-mails the code; this one writes it here.
                Console.WriteLine($"Password restore code for {email}: {code}");
                return Results.Text("OK");
            }
        });

        open.MapGet("/users/restore", (string email, string password, string secret) =>
        {
            lock (db.Lock)
            {
                var user = db.Users.FirstOrDefault(u => Same((string)u["email"], email));
                if (user == null || !db.RestoreSecrets.TryGetValue(email, out string code) || code != secret)
                    return Refused();
                db.RestoreSecrets.Remove(email);
                user["password"] = password;
                return Session(db, (long)user["id"]);
            }
        });

        api.MapGet("/users/get", (long id) =>
        {
            lock (db.Lock)
            {
                var user = db.Users.FirstOrDefault(u => (long)u["id"] == id);
                return user == null ? Results.NotFound() : Results.Json(Public(user));
            }
        });

        api.MapGet("/users", () =>
        {
            lock (db.Lock) return Results.Json(db.Users.Select(Public).ToList());
        });

        // Only one's own profile: names and phone.
        api.MapPost("/users/update", (HttpContext context, JsonObject changed) =>
        {
            lock (db.Lock)
            {
                var user = db.Users.First(u => (long)u["id"] == (long)context.Items["owner"]);
                if ((long?)changed["id"] != (long)user["id"]) return Results.StatusCode(403);
                foreach (string key in new[] { "name", "surname", "patronymic", "phone" })
                    user[key] = changed[key]?.DeepClone();
                return Results.Json(Public(user));
            }
        });
    }

    private static bool Same(string a, string b)
    {
        return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }

    private static IResult Session(Db db, long owner)
    {
        return Results.Json(new JsonObject { ["alive"] = true, ["token"] = db.IssueToken(owner), ["owner"] = owner });
    }

    /// <summary>A refused sign-in: a session that is not alive.</summary>
    private static IResult Refused()
    {
        return Results.Json(new JsonObject { ["alive"] = false, ["token"] = "", ["owner"] = 0 });
    }

    /// <summary>A user as others see it: without the password.</summary>
    public static JsonObject Public(JsonObject user)
    {
        var copy = (JsonObject)user.DeepClone();
        copy.Remove("password");
        return copy;
    }
}
