/*
 * Adds the CORS services and binds CorsConfig, which UseCorsWithCorsConfig later resolves as
 * IOptions<CorsConfig>. The two methods are meant to be used together.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Veldevo.Library.AspNetCore.Options;
using Veldevo.Library.AspNetCore.Options.Config;
namespace Veldevo.Library.AspNetCore.DependencyInjection
{
  public static class IServiceCollectionExtensions
  {
    public static IServiceCollection AddCorsWithCorsConfig(this IServiceCollection services, IConfiguration configuration)
    {
      return services.AddCors().AddAutoIOptions<CorsConfig>(configuration);
    }

  }
}
