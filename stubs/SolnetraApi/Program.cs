// Stands in for the Solnetra cloud service at https://api.solnetra.io: the accounts of
// accounts.json, held in memory with their devices, answering the requests that the watch
// programs send. Every answer is computed from that state.
using System.Text.Json;
using SolnetraApi;

using var file = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "accounts.json")));
var accounts = file.RootElement.GetProperty("accounts").Deserialize<List<Account>>(JsonSerializerOptions.Web);

Account AccountOf(HttpContext context) =>
    accounts.FirstOrDefault(account => context.Request.Headers.Authorization.ToString() == "Bearer " + account.Token);

Device DeviceOf(HttpContext context, long id) =>
    AccountOf(context).Devices.FirstOrDefault(device => device.SmartlockId == id);

IResult UnknownDevice() =>
    Results.Json(new { detailMessage = "Parameter 'smartlockId' is not a device of this account" }, statusCode: 404);

var app = WebApplication.CreateBuilder(args).Build();

app.Use(async (context, next) =>
{
    if (AccountOf(context) == null)
    {
        context.Response.StatusCode = 401;
        return;
    }
    await next();
});

app.MapGet("/smartlock", (HttpContext context) => AccountOf(context).Devices.Select(device => device.Now()));

app.MapGet("/smartlock/{id:long}", (HttpContext context, long id) =>
    DeviceOf(context, id) is Device device ? Results.Json(device.Now()) : UnknownDevice());

app.MapPost("/smartlock/{id:long}/action/{command}", (HttpContext context, long id, string command) =>
{
    var device = DeviceOf(context, id);
    if (device == null)
    {
        return UnknownDevice();
    }
    if (command == "lock")
    {
        device.Lock();
    }
    else if (command == "unlock")
    {
        device.Unlock();
    }
    else
    {
        return Results.NotFound();
    }
    return Results.NoContent();
});

app.MapPost("/smartlock/{id:long}/action", (HttpContext context, long id, JsonElement body) =>
{
    var device = DeviceOf(context, id);
    if (device == null)
    {
        return UnknownDevice();
    }
    string action = body.TryGetProperty("action", out var value) ? value.ToString() : "";
    return device.Act(action) ? Results.NoContent() : Results.Json(new { detailMessage = "Unknown action " + action }, statusCode: 400);
});

app.Run();
