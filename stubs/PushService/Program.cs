// Stand-in for the push service that PushSubscriptionConfig.PushServiceEndpoint names, an outside
// server that can't be had here. It does the real work with the WebPush package: GET /new makes a
// pair of VAPID keys, and POST / encrypts the payload and sends it to the subscription's push
// endpoint, answering 201 when it was delivered or the push endpoint's status code when it was not.
using Veldevo.Library.Net.Webpush.Models;
using WebPush;
using PushSubscription = WebPush.PushSubscription;

var app = WebApplication.CreateBuilder(args).Build();

app.MapGet("/new", () =>
{
    var keys = VapidHelper.GenerateVapidKeys();
    return new VAPIDKeys { PublicKey = keys.PublicKey, PrivateKey = keys.PrivateKey };
});

app.MapPost("/", async (SendPushNotificationRequest request) =>
{
    var subscription = new PushSubscription(request.Endpoint, request.Keys.P256dh, request.Keys.Auth);
    var vapid = new VapidDetails(request.Subject, request.PublicKey, request.PrivateKey);
    using var client = new WebPushClient();
    try
    {
        await client.SendNotificationAsync(subscription, request.Payload, vapid);
        return Results.StatusCode(StatusCodes.Status201Created);
    }
    catch (WebPushException exception)
    {
        return Results.StatusCode((int)exception.StatusCode);
    }
});

app.Run();
