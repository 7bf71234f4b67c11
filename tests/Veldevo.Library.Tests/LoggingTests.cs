/*
 * Checks that the audit log writes one "Oc6Log: " line per request to standard output, and that
 * the exception log writes one to standard error with the message and stack trace. Both consoles
 * are captured around one good request and one failing request.
 */
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.TestHost;
using Veldevo.Library.Logging;

namespace Veldevo.Library.Tests;

public class LoggingTests
{
    [Fact]
    public async Task RequestsAndExceptionsAreLoggedAsOc6LogLines()
    {
        // Console writers are process-wide, so the originals are kept here and restored in
        // finally, even if a request fails.
        var (stdout, stderr) = (Console.Out, Console.Error);
        var (output, error) = (new StringWriter(), new StringWriter());
        Console.SetOut(output);
        Console.SetError(error);
        try
        {
            await using var app = await TestApp.StartAsync(
                builder => builder.Services.AddExceptionLog(),
                app =>
                {
                    app.UseExceptionLog();
                    app.UseAuditLog();
                    app.MapGet("/fine", () => "ok");
                    app.MapGet("/broken", string () => throw new InvalidOperationException("broken on purpose"));
                });
            var client = app.GetTestClient();

            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/fine?x=1")).StatusCode);
            // The thrown exception reaches the handler that AddExceptionLog registered, and the
            // reply is a 500.
            Assert.Equal(HttpStatusCode.InternalServerError, (await client.GetAsync("/broken")).StatusCode);
        }
        finally
        {
            Console.SetOut(stdout);
            Console.SetError(stderr);
        }

        var audit = output.ToString().Split('\n').Where(line => line.StartsWith("Oc6Log: ")).ToList();
        // Two lines, one per request, so the failing request is audited too.
        Assert.Equal(2, audit.Count);
        Assert.Contains("\"Url\":\"http://localhost/fine?x=1\"", audit[0]);
        var exception = Assert.Single(error.ToString().Split('\n'), line => line.StartsWith("Oc6Log: "));
        Assert.Contains("\"Exception\":\"broken on purpose\"", exception);
        Assert.Contains("\"StackTrace\":", exception);
    }
}
