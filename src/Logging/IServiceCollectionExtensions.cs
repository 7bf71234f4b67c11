/*
 * Registers the exception log as an exception handler. UseExceptionHandler needs problem details
 * to start, and since the handler leaves the exception unhandled, their 500 is the reply.
 */
using Microsoft.Extensions.DependencyInjection;
using Veldevo.Library.Logging.Middleware;

namespace Veldevo.Library.Logging
{
    public static class IServiceCollectionExtensions
    {
        public static IServiceCollection AddExceptionLog(this IServiceCollection services)
        {
            services.AddExceptionHandler<ExceptionLogMiddelware>();
            return services.AddProblemDetails();
        }
    }
}
