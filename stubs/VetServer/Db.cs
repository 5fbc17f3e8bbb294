using System.Text.Json.Nodes;

namespace VetServer;

/// <summary>
/// What the server keeps: records as the JSON objects the client sends and reads, one lock for all.
/// Each area of the API keeps its records in its own part of this class.
/// </summary>
public partial class Db
{
    public readonly object Lock = new();
    public readonly string Secret;
    private readonly Dictionary<string, int> roles = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, long> tokens = new();
    private long lastId;

    public readonly List<JsonObject> Users = new();
    /// <summary>Codes for a new password, by e-mail.</summary>
    public readonly Dictionary<string, string> RestoreSecrets = new(StringComparer.OrdinalIgnoreCase);

    public Db(string secret, string roles)
    {
        Secret = secret;
        string[] names = { "DOCTOR", "ASSISTANT", "HEAD", "ADMINISTRATOR" };
        foreach (string pair in (roles ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = pair.Split('=');
            this.roles[parts[0].Trim()] = Array.IndexOf(names, parts[1].Trim().ToUpperInvariant());
        }
    }

    public long NextId()
    {
        return Interlocked.Increment(ref lastId);
    }

    /// <summary>The role a new account gets: the one the settings give its e-mail, else DOCTOR.</summary>
    public int RoleOf(string email)
    {
        return roles.TryGetValue(email, out int role) && role >= 0 ? role : 0;
    }

    public string IssueToken(long owner)
    {
        lock (Lock)
        {
            string token = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(16));
            tokens[token] = owner;
            return token;
        }
    }

    public long? Owner(string token)
    {
        lock (Lock) return token != null && tokens.TryGetValue(token, out long owner) ? owner : null;
    }

    public static long Now()
    {
        return DateTimeOffset.Now.ToUnixTimeMilliseconds();
    }
}
