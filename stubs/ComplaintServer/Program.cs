// Stand-in for the complaint server that ComplaintViewModel posts to, not its code. Listens on
// 127.0.0.1, keeps each posted complaint as one JSON line in a file and answers {"code":"200"},
// or {"code":"400"} when content or phone is missing.
// Usage: dotnet run --project stubs/ComplaintServer -- [port, 5005] [file, complaints.jsonl]
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

var port = args.Length > 0 ? args[0] : "5005";
var file = args.Length > 1 ? args[1] : "complaints.jsonl";
var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"Listening on http://127.0.0.1:{port}/, keeping complaints in {Path.GetFullPath(file)}");

while (true)
{
    var context = listener.GetContext();
    string code = "400";
    try
    {
        using var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8);
        using var complaint = JsonDocument.Parse(reader.ReadToEnd());
        if (HasText(complaint.RootElement, "content") && HasText(complaint.RootElement, "phone"))
        {
            File.AppendAllText(file, JsonSerializer.Serialize(complaint.RootElement) + "\n");
            code = "200";
        }
    }
    catch (JsonException)
    {
    }
    var reply = Encoding.UTF8.GetBytes("{\"code\":\"" + code + "\"}");
    context.Response.ContentType = "application/json";
    context.Response.OutputStream.Write(reply, 0, reply.Length);
    context.Response.Close();
}

static bool HasText(JsonElement complaint, string name)
{
    return complaint.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String && !string.IsNullOrWhiteSpace(value.GetString());
}
