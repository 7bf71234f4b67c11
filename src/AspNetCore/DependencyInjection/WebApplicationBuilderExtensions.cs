/*
 * Starts a web app through a configurator class. First any request-size limit is applied. The
 * configurator then registers services, the app is built, and the configurator sets up the
 * pipeline. Test data may be seeded, and finally the app runs until shutdown. The order is fixed
 * because services cannot be added after Build and pipeline setup needs the built app.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System.Threading.Tasks;

namespace Veldevo.Library.AspNetCore.DependencyInjection
{
    public static class WebApplicationBuilderExtensions
    {
        public static async Task ConfigureAndRunAsync<TWebApplicationConfigurator>(
            this WebApplicationBuilder builder, long? maxRequestBodySize = null)
            where TWebApplicationConfigurator : IWebApplicationConfigurator, new()
        {
            // One value caps both the raw body in Kestrel and multipart form bodies. For example,
            // 10485760 allows a 10 MiB upload, and null keeps the framework defaults.
            if (maxRequestBodySize != null)
            {
                builder.WebHost.ConfigureKestrel(options =>
                {
                    options.Limits.MaxRequestBodySize = maxRequestBodySize.Value;
                });

                builder.Services.Configure<FormOptions>(options =>
                {
                    options.MultipartBodyLengthLimit = maxRequestBodySize.Value;
                });
            }
            var configurator = new TWebApplicationConfigurator();
            configurator.ConfigureServices(builder.Services, builder.Environment, builder.Configuration);

            var app = builder.Build();
            configurator.ConfigureApplication(app, app.Environment, builder.Configuration);

            // Seeding runs only in Development and only when the configurator opts in. It uses its
            // own scope, so scoped services such as a DbContext can be resolved and are disposed
            // afterwards.
            if (app.Environment.IsDevelopment() && configurator.ShouldCreateTestData)
            {
                using var scope = app.Services.CreateScope();
                await configurator.CreateTestDataAsync(scope.ServiceProvider, app.Environment, builder.Configuration);
            }

            await app.RunAsync();
        }
    }
}
