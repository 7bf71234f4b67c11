/*
 * Adds the logging middleware to the pipeline: the exception handler that AddExceptionLog
 * registered, and the audit line written for every request.
 */
using Microsoft.AspNetCore.Builder;
using Veldevo.Library.Logging.Middleware;

namespace Veldevo.Library.Logging
{
    public static class WebApplicationExtensions
    {
        public static IApplicationBuilder UseExceptionLog(this IApplicationBuilder app)
        {
            return app.UseExceptionHandler();
        }

        public static IApplicationBuilder UseAuditLog(this IApplicationBuilder app)
        {
            return app.UseMiddleware<AuditLogMiddelware>();
        }
    }
}
