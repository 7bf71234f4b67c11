/*
 * Registers RestClient with the container and binds RestClientConfig from configuration, so
 * RestClient can be built with both its HttpClient and its options.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Veldevo.Library.AspNetCore.Options;

namespace Veldevo.Library.Net.Rest;
public static class IServiceCollectionExtensions
{
    public static IServiceCollection AddRestClient(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddHttpClient<RestClient>();
        services.AddScoped<RestClient>();

        services.AddAutoIOptions<RestClientConfig>(configuration);

        return services;
    }
}
