/*
 * Binds an [AutoIOptions] class to the configuration section named after the class, so
 * CorsConfig reads the "CorsConfig" section, and registers it as IOptions<T>.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Veldevo.Library.AspNetCore.Options
{
    public static class AutoIOptionsIServiceCollectionExtensions
    {
        public static IServiceCollection AddAutoIOptions<T>(this IServiceCollection services, IConfiguration configuration)
            where T : class
        {
            services.Configure<T>(configuration.GetSection(typeof(T).Name));
            return services;
        }
    }
}
