using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Logging;

namespace Veldevo.Library.Tests;

/// <summary>Starts a web application on the in-memory test server, or on Kestrel at 127.0.0.1 and a free port.</summary>
internal static class TestApp
{
    public static async Task<WebApplication> StartAsync(Action<WebApplicationBuilder> services, Action<WebApplication> pipeline, bool kestrel = false)
    {
        var builder = WebApplication.CreateBuilder();
        if (kestrel)
        {
            builder.WebHost.UseUrls("http://127.0.0.1:0");
        }
        else
        {
            builder.WebHost.UseTestServer();
        }
        builder.Logging.ClearProviders();
        services(builder);
        var app = builder.Build();
        pipeline(app);
        await app.StartAsync();
        return app;
    }
}
