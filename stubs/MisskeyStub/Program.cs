// A stand-in for a Misskey server, not Misskey itself: a small in-memory server with the
// accounts of accounts.json, serving only the API endpoints VaNiiTweetHelper calls (plus the
// replyId/renoteId a second account needs to reply, quote and renote), and GET /update.json,
// the update-info file (update.json beside it, or the file named by the UpdateFile setting).
// Start: dotnet run --project stubs/MisskeyStub -- --urls http://127.0.0.1:5080
using System.Text.Json.Nodes;

var app = WebApplication.CreateBuilder(args).Build();
var accounts = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "accounts.json")))!.AsArray()
    .ToDictionary(a => (string)a!["token"]!, a => (string)a!["username"]!);
var notes = new List<Note>();
var files = new Dictionary<string, DriveFile>();
int lastId = 0;
string NewId() => (++lastId).ToString("x8");

IResult Error(int status, string code, string message) =>
    Results.Json(new { error = new { message, code } }, statusCode: status);

IResult WithUser(string? token, Func<string, IResult> action)
{
    lock (notes)
    {
        return token != null && accounts.TryGetValue(token, out var user)
            ? action(user)
            : Error(401, "AUTHENTICATION_FAILED", "Credential required.");
    }
}

JsonObject NoteJson(Note n)
{
    var json = new JsonObject
    {
        ["id"] = n.Id,
        ["createdAt"] = n.CreatedAt.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'"),
        ["text"] = n.Text,
        ["cw"] = n.Cw,
        ["visibility"] = n.Visibility,
        ["localOnly"] = n.LocalOnly,
        ["fileIds"] = new JsonArray(n.FileIds.Select(f => (JsonNode)f).ToArray()),
        ["user"] = new JsonObject { ["username"] = n.User },
    };
    if (n.RenoteId != null)
    {
        json["renote"] = NoteJson(notes.First(r => r.Id == n.RenoteId));
    }
    return json;
}

// This returns the username as the id as well, unlike Misskey, whose ids are generated strings
// distinct from usernames.
app.MapPost("/api/i", (JsonObject body) => WithUser((string?)body["i"], user =>
    Results.Json(new { id = user, username = user })));

app.MapPost("/api/drive/files/create", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    var upload = form.Files["file"];
    var data = new MemoryStream();
    if (upload != null)
    {
        await upload.CopyToAsync(data);
    }
    return WithUser(form["i"].FirstOrDefault(), user =>
    {
        if (upload == null)
        {
            return Error(400, "NO_FILE", "No file.");
        }
        var file = new DriveFile(NewId(), form["name"].FirstOrDefault() ?? upload.FileName, upload.ContentType, data.ToArray());
        files[file.Id] = file;
        return Results.Json(new { id = file.Id, name = file.Name, type = file.Type, size = file.Data.Length });
    });
});

app.MapPost("/api/notes/create", (JsonObject body) => WithUser((string?)body["i"], user =>
{
    var fileIds = body["fileIds"]?.AsArray().Select(f => (string)f!).ToArray() ?? [];
    if (fileIds.Any(f => !files.ContainsKey(f)))
    {
        return Error(400, "NO_SUCH_FILE", "No such file.");
    }
    var replyId = (string?)body["replyId"];
    var renoteId = (string?)body["renoteId"];
    if (new[] { replyId, renoteId }.Any(id => id != null && !notes.Any(n => n.Id == id)))
    {
        return Error(400, "NO_SUCH_NOTE", "No such note.");
    }
    var note = new Note(NewId(), DateTime.UtcNow, user, (string?)body["text"], (string?)body["cw"],
        (string?)body["visibility"] ?? "public", (bool?)body["localOnly"] ?? false, fileIds, replyId, renoteId);
    notes.Add(note);
    return Results.Json(new JsonObject { ["createdNote"] = NoteJson(note) });
}));

// This returns every note, newest first, and ignores any limit, unlike Misskey, which returns ten
// by default.
app.MapPost("/api/notes/timeline", (JsonObject body) => WithUser((string?)body["i"], user =>
    Results.Json(new JsonArray(notes.AsEnumerable().Reverse().Select(n => (JsonNode)NoteJson(n)).ToArray()))));

app.MapPost("/api/i/notifications", (JsonObject body) => WithUser((string?)body["i"], user =>
{
    var types = body["includeTypes"]?.AsArray().Select(t => (string)t!).ToList();
    bool Mine(string? id) => notes.Any(n => n.Id == id && n.User == user);
    var list = new JsonArray();
    foreach (var n in notes.AsEnumerable().Reverse().Where(n => n.User != user))
    {
        string? type = Mine(n.ReplyId) ? "reply"
            : Mine(n.RenoteId) && (n.Text != null || n.FileIds.Length > 0) ? "quote"
            : n.Text != null && n.Text.Contains("@" + user) ? "mention"
            : null;
        if (type != null && (types == null || types.Contains(type)))
        {
            var note = NoteJson(n);
            list.Add(new JsonObject
            {
                ["id"] = "n" + n.Id,
                ["createdAt"] = note["createdAt"]!.DeepClone(),
                ["type"] = type,
                ["user"] = new JsonObject { ["username"] = n.User },
                ["note"] = note,
            });
        }
    }
    return Results.Json(list);
}));

app.MapGet("/update.json", () => Results.Text(
    File.ReadAllText(app.Configuration["UpdateFile"] ?? Path.Combine(AppContext.BaseDirectory, "update.json")),
    "application/json"));

app.Run();

record Note(string Id, DateTime CreatedAt, string User, string? Text, string? Cw, string Visibility,
    bool LocalOnly, string[] FileIds, string? ReplyId, string? RenoteId);

record DriveFile(string Id, string Name, string Type, byte[] Data);
