/*
 * Tests the authentication helpers. Oc6AuthorizeAttribute is checked to turn a set of scheme flags
 * into a comma-separated scheme list. The validate-login endpoint is checked to answer 401 until a
 * scheme authenticates the caller, and then to report who logged in. Data-protection keys are
 * checked to persist to a SQLite file through Oc6AuthDbContext. A small handler, registered under
 * both scheme names, authenticates any request that carries an X-User header.
 */
using System.Net;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Veldevo.Library.AspNetCore.Auth;
using Veldevo.Library.AspNetCore.Auth.Oc6Auth;

namespace Veldevo.Library.Tests;

public class AuthTests
{
    [Fact]
    public void Oc6AuthorizeNamesTheFlaggedSchemes()
    {
        Assert.Equal("ApiKey", new Oc6AuthorizeAttribute(Oc6AuthSchemeFlag.ApiKey).AuthenticationSchemes);
        Assert.Equal("Oc6Auth", new Oc6AuthorizeAttribute(Oc6AuthSchemeFlag.Oc6Auth).AuthenticationSchemes);
        // With both flags set, both names appear, ApiKey first, joined by a bare comma.
        Assert.Equal("ApiKey,Oc6Auth", new Oc6AuthorizeAttribute(Oc6AuthSchemeFlag.ApiKey | Oc6AuthSchemeFlag.Oc6Auth).AuthenticationSchemes);
    }

    /// <summary>Authenticates a request whose X-User header names the user.</summary>
    private class HeaderHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
        : AuthenticationHandler<AuthenticationSchemeOptions>(options, logger, encoder)
    {
        /// <summary>
        /// Returns NoResult rather than Fail when the header is missing, so the request stays
        /// anonymous and authorization answers with a challenge.
        /// </summary>
        protected override Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            if (!Request.Headers.TryGetValue("X-User", out var user))
            {
                return Task.FromResult(AuthenticateResult.NoResult());
            }
            // The header's value becomes the Name claim, which the endpoint's reply in the test
            // below is expected to carry.
            var identity = new ClaimsIdentity([new Claim(ClaimTypes.Name, user.ToString())], Scheme.Name);
            return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), Scheme.Name)));
        }
    }

    [Fact]
    public async Task ValidateAuthAnswersWhoIsLoggedIn()
    {
        // Both schemes use the same handler, but the endpoint asks for ApiKey only, so the
        // expected reply names ApiKey.
        await using var app = await TestApp.StartAsync(
            builder => builder.Services.AddAuthorization().AddAuthentication()
                .AddScheme<AuthenticationSchemeOptions, HeaderHandler>("ApiKey", null)
                .AddScheme<AuthenticationSchemeOptions, HeaderHandler>(Oc6AuthConstants.Identity.Scheme, null),
            app =>
            {
                app.UseAuthentication();
                app.UseAuthorization();
                app.UseValidateLoginEndpoint(Oc6AuthSchemeFlag.ApiKey);
            });
        var client = app.GetTestClient();

        // With no header, the handler gives no result, so the endpoint answers 401.
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/validate-auth")).StatusCode);

        client.DefaultRequestHeaders.Add("X-User", "alice");
        var identity = await client.GetFromJsonAsync<WebApplicationExtensions.IdentityDto>("/validate-auth");
        Assert.Equal(new WebApplicationExtensions.IdentityDto(true, "ApiKey", "alice"), identity);
    }

    [Fact]
    public void DataProtectionKeysAreKeptInOc6AuthDbContext()
    {
        // A fresh file for each run keeps runs apart. Pooling=False means no pooled connection
        // holds the file open when it is deleted at the end.
        var database = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.db");
        var services = new ServiceCollection();
        services.AddDbContext<Oc6AuthDbContext>(options => options.UseSqlite($"Data Source={database};Pooling=False"));
        services.AddDataProtection().PersistKeysToDbContext<Oc6AuthDbContext>();
        using var provider = services.BuildServiceProvider();
        using (var scope = provider.CreateScope())
        {
            // The tables must exist before the first Protect call, because that call writes the
            // first key of the key ring.
            scope.ServiceProvider.GetRequiredService<Oc6AuthDbContext>().Database.EnsureCreated();
        }

        var protector = provider.GetDataProtector("tests");
        Assert.Equal("secret", protector.Unprotect(protector.Protect("secret")));

        using (var scope = provider.CreateScope())
        {
            // One protect and unprotect round trip creates exactly one key, stored as one row.
            Assert.Single(scope.ServiceProvider.GetRequiredService<Oc6AuthDbContext>().DataProtectionKeys);
        }
        File.Delete(database);
    }
}
