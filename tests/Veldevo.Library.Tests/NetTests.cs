/*
 * Runs RestClient and WebPushClient against endpoints served by an in-process Kestrel app. The
 * Client helper registers a client from in-memory settings, then resolves it from a scope.
 * RestClient is checked for each verb, for sending X-Api-Key only when a key is configured, and
 * for throwing on a 400 reply. WebPushClient is checked to fetch keys from the configured
 * endpoint's /new path and to post the payload with the configured subject and keys. It must
 * report 201 as true and any other status, here 410, as false.
 */
using System.Net;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Veldevo.Library.Net.Rest;
using Veldevo.Library.Net.Webpush;
using Veldevo.Library.Net.Webpush.Models;

namespace Veldevo.Library.Tests;

public class NetTests
{
    public record Item(string Name, string? Key = null);

    /// <summary>Resolves a client after its registration reads the given settings from configuration.</summary>
    private static T Client<T>(Func<IServiceCollection, IConfiguration, IServiceCollection> add, Dictionary<string, string?> settings) where T : notnull
    {
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
        return add(new ServiceCollection(), configuration).BuildServiceProvider().CreateScope().ServiceProvider.GetRequiredService<T>();
    }

    [Fact]
    public async Task RestClientRoundTripsThroughTheServer()
    {
        // Gives the header's first value, or null when the header is absent, so the reply shows
        // whether the client sent a key.
        static string? Key(HttpRequest request) => request.Headers["X-Api-Key"].FirstOrDefault();
        await using var app = await TestApp.StartAsync(_ => { }, app =>
        {
            app.MapGet("/items/{id}", (string id, HttpRequest request) => new Item(id, Key(request)));
            app.MapPost("/items", (Item item, HttpRequest request) => item with { Key = Key(request) });
            app.MapPut("/items/{id}", (string id, Item item) => item with { Name = item.Name + id });
            app.MapPost("/created", (Item item) => Results.Created("/items/1", item));
            // Only id 1 exists, so deleting 2 gives 404, which the client reports as false.
            app.MapDelete("/items/{id}", (string id) => id == "1" ? Results.Ok() : Results.NotFound());
            // Both verbs get a 400 that carries a body, so the tests show that a body on an error
            // reply still leads to a throw.
            app.MapMethods("/bad", ["POST", "PUT"], () => Results.BadRequest(new Item("bad input")));
        }, kestrel: true);
        // The base address is the running app's own URL, which is known only once Kestrel has
        // bound it.
        RestClient RestClientFor(string? apiKey) => Client<RestClient>((s, c) => s.AddRestClient(c), new()
        {
            ["RestClientConfig:BaseAddress"] = app.Urls.Single(),
            ["RestClientConfig:ApiKey"] = apiKey,
        });
        var client = RestClientFor("secret");

        Assert.Equal(new Item("7", "secret"), await client.Get<Item>("items", "7"));
        Assert.Equal(new Item("new", "secret"), await client.Post(new Item("new"), "items"));
        // This route appends the id to the name ("new" + "7" = "new7") and does not echo the key,
        // so Key stays null.
        Assert.Equal(new Item("new7"), await client.Put(new Item("new"), "items", "7"));
        Assert.Equal(HttpStatusCode.Created, await client.PostResponse(new Item("new"), "created"));
        Assert.True(await client.Delete<Item>("items", "1"));
        Assert.False(await client.Delete<Item>("items", "2"));
        await Assert.ThrowsAsync<HttpRequestException>(() => client.Post(new Item("new"), "bad"));
        await Assert.ThrowsAsync<HttpRequestException>(() => client.Put(new Item("new"), "bad"));
        // With no ApiKey configured, no X-Api-Key header is sent, so Key comes back null.
        Assert.Equal(new Item("7"), await RestClientFor(null).Get<Item>("items", "7"));
    }

    [Fact]
    public async Task WebPushClientAsksThePushServiceForKeysAndSends()
    {
        var sent = new List<string>();
        await using var app = await TestApp.StartAsync(_ => { }, app =>
        {
            // Answers with camel-case publicKey and privateKey, which the client is expected to
            // read into its keys.
            app.MapGet("/push/new", () => new { publicKey = "public", privateKey = "private" });
            app.MapPost("/push", (JsonElement body) =>
            {
                sent.Add(body.GetRawText());
                // An endpoint ending in "gone" gets 410, the status a push service gives for an
                // expired subscription; any other endpoint gets 201.
                return Results.StatusCode(body.GetProperty("endpoint").GetString()!.EndsWith("gone") ? 410 : 201);
            });
        }, kestrel: true);
        var client = Client<WebPushClient>((s, c) => s.AddWebPushClient(c), new()
        {
            ["PushSubscriptionConfig:Subject"] = "mailto:dev@veldevo.test",
            ["PushSubscriptionConfig:PublicKey"] = "configured-public",
            ["PushSubscriptionConfig:PrivateKey"] = "configured-private",
            ["PushSubscriptionConfig:PushServiceEndpoint"] = $"{app.Urls.Single()}/push",
        });

        var keys = await client.GenerateVAPIDKeys();
        Assert.Equal(("public", "private"), (keys.PublicKey, keys.PrivateKey));

        Assert.True(await client.SendAsync("hello", new PushSubscription { Endpoint = "https://push.test/1", P256dh = "dh", Auth = "auth" }));
        // The exact body sent: the payload, then the configured subject and keys, then the
        // subscription's endpoint and keys, all under lower-case names.
        Assert.Equal(
            """{"payload":"hello","subject":"mailto:dev@veldevo.test","publickey":"configured-public","privatekey":"configured-private","endpoint":"https://push.test/1","keys":{"p256dh":"dh","auth":"auth"}}""",
            Assert.Single(sent));
        Assert.False(await client.SendAsync("hello", new PushSubscription { Endpoint = "https://push.test/gone", P256dh = "dh", Auth = "auth" }));
    }
}
