/*
 * Tests the dependency-injection and options helpers. Classes marked [AutoDependencyInject] are
 * checked to be registered under the lifetime they name, and unmarked classes not at all.
 * CorsConfig is checked to bind from the section of the same name and to drive the CORS headers.
 * ConfigureAndRunAsync is run on a real port with a configurator that maps an endpoint, signals
 * start-up through a static TaskCompletionSource and records whether test data was seeded.
 */
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Veldevo.Library.AspNetCore.DependencyInjection;
using Veldevo.Library.AspNetCore.Options;
using Veldevo.Library.AspNetCore.Options.Config;

namespace Veldevo.Library.Tests;

[AutoDependencyInject(ServiceLifetime.Singleton)]
public class SingletonThing;

/// <summary>
/// No lifetime is given here; the test below shows this gives one instance per scope.
/// </summary>
[AutoDependencyInject]
public class ScopedThing;

[AutoDependencyInject(ServiceLifetime.Transient)]
public class TransientThing;

public class UnmarkedThing;

public class DependencyInjectionTests
{
    [Fact]
    public void MarkedClassesAreRegisteredUnderTheirLifetime()
    {
        // The scan covers the calling assembly, which is this test assembly, where the four
        // classes above live.
        using var provider = new ServiceCollection().AddAutoDependencyInjectFromCallingAssembly().BuildServiceProvider();
        using var scope = provider.CreateScope();
        using var otherScope = provider.CreateScope();
        T Get<T>(IServiceScope s) where T : notnull => s.ServiceProvider.GetRequiredService<T>();

        Assert.Same(Get<SingletonThing>(scope), Get<SingletonThing>(otherScope));
        Assert.Same(Get<ScopedThing>(scope), Get<ScopedThing>(scope));
        Assert.NotSame(Get<ScopedThing>(scope), Get<ScopedThing>(otherScope));
        Assert.NotSame(Get<TransientThing>(scope), Get<TransientThing>(scope));
        // GetService is used, not GetRequiredService, so an unregistered class gives null instead
        // of throwing.
        Assert.Null(provider.GetService<UnmarkedThing>());
    }

    /// <summary>
    /// Builds the in-memory CorsConfig section that both AddAutoIOptions and AddCorsWithCorsConfig
    /// read. The bool is written as text, which the binder parses back.
    /// </summary>
    private static IConfiguration Cors(string origin, bool credentials) => new ConfigurationBuilder()
        .AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["CorsConfig:AllowedOrigin"] = origin,
            ["CorsConfig:AllowCredentials"] = credentials.ToString(),
        })
        .Build();

    [Fact]
    public void AddAutoIOptionsBindsTheSectionNamedAfterTheClass()
    {
        using var provider = new ServiceCollection().AddAutoIOptions<CorsConfig>(Cors("https://a.test", true)).BuildServiceProvider();
        var config = provider.GetRequiredService<IOptions<CorsConfig>>().Value;

        Assert.Equal("https://a.test", config.AllowedOrigin);
        Assert.True(config.AllowCredentials);
    }

    /// <summary>
    /// The cases are as follows. A wildcard is answered with * and no credentials header, even when
    /// credentials are allowed. A matching origin is echoed, with the credentials header only when
    /// credentials are allowed. A different origin gets no CORS headers at all.
    /// </summary>
    [Theory]
    [InlineData("*", true, "https://a.test", "*", null)]
    [InlineData("https://a.test", true, "https://a.test", "https://a.test", "true")]
    [InlineData("https://a.test", false, "https://a.test", "https://a.test", null)]
    [InlineData("https://a.test", true, "https://b.test", null, null)]
    public async Task CorsFollowsCorsConfig(string allowed, bool credentials, string origin, string? allowOrigin, string? allowCredentials)
    {
        await using var app = await TestApp.StartAsync(
            builder => builder.Services.AddCorsWithCorsConfig(Cors(allowed, credentials)),
            app =>
            {
                app.UseCorsWithCorsConfig();
                app.MapGet("/", () => "ok");
            });
        var request = new HttpRequestMessage(HttpMethod.Get, "/");
        request.Headers.Add("Origin", origin);

        var response = await app.GetTestClient().SendAsync(request);

        Assert.Equal(allowOrigin, response.Headers.TryGetValues("Access-Control-Allow-Origin", out var o) ? o.Single() : null);
        Assert.Equal(allowCredentials, response.Headers.TryGetValues("Access-Control-Allow-Credentials", out var c) ? c.Single() : null);
    }

    /// <summary>
    /// Registered as scoped so CreateTestDataAsync can check that it reaches services from
    /// ConfigureServices.
    /// </summary>
    private class Seeded;

    private class TestConfigurator : WebApplicationConfiguratorBase
    {
        /// <summary>
        /// Static, so the test can read these without holding the configurator, which
        /// ConfigureAndRunAsync is given only as a type.
        /// </summary>
        public static TaskCompletionSource<WebApplication> Started = new();
        public static bool HasSeeded;

        public override void ConfigureServices(IServiceCollection services, IWebHostEnvironment environment, IConfiguration configuration)
            => services.AddScoped<Seeded>();

        public override void ConfigureApplication(WebApplication app, IWebHostEnvironment environment, IConfiguration configuration)
        {
            app.MapPost("/length", async (HttpRequest request, Seeded seeded) =>
            {
                using var body = new MemoryStream();
                await request.Body.CopyToAsync(body);
                return body.Length;
            });
            // ApplicationStarted fires after the server has bound its port, so app.Urls holds the
            // real port when the test reads it.
            app.Lifetime.ApplicationStarted.Register(() => Started.SetResult(app));
        }

        public override bool ShouldCreateTestData => true;

        public override Task CreateTestDataAsync(IServiceProvider services, IWebHostEnvironment environment, IConfiguration configuration)
        {
            HasSeeded = services.GetService<Seeded>() is not null;
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Runs the configurator in the given environment with a 10-byte body limit. It posts one body
    /// at the limit and one a byte over it, and reports both statuses and whether seeding ran.
    /// </summary>
    private static async Task<(HttpStatusCode Small, HttpStatusCode Large, bool Seeded)> RunConfigurator(string environment)
    {
        TestConfigurator.Started = new();
        TestConfigurator.HasSeeded = false;
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { EnvironmentName = environment });
        // Port 0 lets the operating system pick a free port, which is read back from app.Urls once
        // the app has started.
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        // Not awaited here: the task runs until the app stops, so it is awaited in finally, after
        // StopAsync.
        var run = builder.ConfigureAndRunAsync<TestConfigurator>(maxRequestBodySize: 10);
        // The 30 s limit turns a start-up that never signals into a failure instead of a hung
        // test.
        var app = await TestConfigurator.Started.Task.WaitAsync(TimeSpan.FromSeconds(30));
        try
        {
            using var client = new HttpClient { BaseAddress = new(app.Urls.Single()) };
            var small = await client.PostAsync("/length", new ByteArrayContent(new byte[10]));
            var large = await client.PostAsync("/length", new ByteArrayContent(new byte[11]));
            return (small.StatusCode, large.StatusCode, TestConfigurator.HasSeeded);
        }
        finally
        {
            await app.StopAsync();
            await run;
        }
    }

    [Fact]
    public async Task ConfigureAndRunAsyncServesTheConfiguratorsAppAndSeedsOnlyInDevelopment()
    {
        // In Development, 10 bytes pass the 10-byte limit, 11 bytes give 413, and test data is
        // seeded.
        Assert.Equal((HttpStatusCode.OK, HttpStatusCode.RequestEntityTooLarge, true), await RunConfigurator(Environments.Development));
        // Production does not seed, even though ShouldCreateTestData is true.
        Assert.False((await RunConfigurator(Environments.Production)).Seeded);
    }
}
