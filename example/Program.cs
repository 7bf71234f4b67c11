// The library's example: a web app started through a configurator, with CORS from appsettings.json,
// the request and exception log, and a clock that answers GET /time.
using Veldevo.Library.AspNetCore.DependencyInjection;
using Veldevo.Library.Logging;
using Veldevo.Library.Time;

await WebApplication.CreateBuilder(args).ConfigureAndRunAsync<ExampleConfigurator>();

public class ExampleConfigurator : WebApplicationConfiguratorBase
{
    public override void ConfigureServices(IServiceCollection services, IWebHostEnvironment environment, IConfiguration configuration)
    {
        services.AddCorsWithCorsConfig(configuration);
        services.AddExceptionLog();
        services.AddScopedDateTimeOffsetService();
    }

    public override void ConfigureApplication(WebApplication app, IWebHostEnvironment environment, IConfiguration configuration)
    {
        app.UseExceptionLog();
        app.UseAuditLog();
        app.UseCorsWithCorsConfig();
        app.MapGet("/time", (IDateTimeOffsetService clock) => clock.SimpleDateTime);
    }
}
