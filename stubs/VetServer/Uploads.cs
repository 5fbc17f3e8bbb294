using System.Text.Json.Nodes;

namespace VetServer;

/// <summary>
/// Uploads (multipart parts "files", tagged by the "label" header) and the files of one label.
/// Each file is kept by db.StoreFile and served back at /files/{name}.
/// </summary>
public static class Uploads
{
    public static void Map(RouteGroupBuilder api, Db db)
    {
        api.MapPost("/files/upload", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            string label = request.Headers["label"].FirstOrDefault();
            var stored = new JsonArray();
            foreach (var part in form.Files.GetFiles("files"))
            {
                using var bytes = new MemoryStream();
                await part.CopyToAsync(bytes);
                var file = db.StoreFile(part.FileName, bytes.ToArray());
                lock (db.Lock) db.Uploads.Add((label, file));
                stored.Add(file.DeepClone());
            }
            return Results.Json(stored);
        });

        // Oldest first.
        api.MapGet("/files/list/bylabel", (string label) =>
        {
            lock (db.Lock)
                return Results.Json(new JsonArray(db.Uploads.Where(u => u.Label == label).Select(u => u.File.DeepClone()).ToArray()));
        });
    }
}

public partial class Db
{
    /// <summary>Uploaded files with the label each was sent with.</summary>
    public readonly List<(string Label, JsonObject File)> Uploads = new();
}
