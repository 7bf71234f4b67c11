/*
 * Adds the CORS middleware with a policy built from CorsConfig. An origin of "*" allows any
 * origin, header and method without credentials. Any other origin is allowed alone, with any
 * header and method, and credentials follow AllowCredentials.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Cors;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Veldevo.Library.AspNetCore.Options.Config;

namespace Veldevo.Library.AspNetCore.DependencyInjection
{
    public static class WebApplicationExtensions
    {
        public static IApplicationBuilder UseCorsWithCorsConfig(this IApplicationBuilder app)
        {
            return app.UseCors(options =>
            {
                // Read from the root service provider when the policy is built, so
                // IOptions<CorsConfig> must already be registered, for example by
                // AddCorsWithCorsConfig.
                var config = app.ApplicationServices.GetRequiredService<IOptions<CorsConfig>>().Value;

                if (config.AllowedOrigin == "*")
                {
                    options
                        .AllowAnyOrigin()
                        .AllowAnyHeader()
                        .AllowAnyMethod();
                    // With the wildcard, credentials are always refused and AllowCredentials is
                    // ignored, because the CORS policy builder rejects any origin combined with
                    // credentials.
                    options.DisallowCredentials();
                    return;
                }

                options.WithOrigins(config.AllowedOrigin)
                    .AllowAnyHeader()
                    .AllowAnyMethod();

                if (config.AllowCredentials)
                {
                    options.AllowCredentials();
                }
                else
                {
                    options.DisallowCredentials();
                }
            });
        }
    }
}
