using System.Text.Json.Nodes;
using Microsoft.AspNetCore.StaticFiles;

namespace VetServer;

/// <summary>
/// Uploaded files, served back without a token at /files/{name}: a link is the files address
/// (the app's VETDESKTOP_FILES) + path + name.
/// </summary>
public static class Files
{
    public static void Map(RouteGroupBuilder root, Db db)
    {
        root.MapGet("/files/{name}", (string name) =>
        {
            lock (db.Lock)
            {
                if (!db.Files.TryGetValue(name, out var file)) return Results.NotFound();
                new FileExtensionContentTypeProvider().TryGetContentType(name, out string type);
                return Results.File(file.Bytes, type ?? "application/octet-stream", (string)file.Info["filename"]);
            }
        });
    }
}

public partial class Db
{
    public readonly Dictionary<string, (byte[] Bytes, JsonObject Info)> Files = new();

    /// <summary>
    /// Keeps a file under a new name of its own, with its extension, and tells where it lies:
    /// {name, path, filename}, as the app's VetFile reads it.
    /// </summary>
    public JsonObject StoreFile(string filename, byte[] bytes)
    {
        lock (Lock)
        {
            string name = NextId() + Path.GetExtension(filename);
            var info = new JsonObject { ["name"] = name, ["path"] = "files/", ["filename"] = filename };
            Files[name] = (bytes, info);
            return info;
        }
    }
}
