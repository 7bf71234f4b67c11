/*
 * Middleware that writes an Information-level log line for each request before it passes the
 * request on, so the line is written even if later pipeline steps throw.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Veldevo.Library.Localization;
using Veldevo.Library.Logging.Model;
using System;
using System.Threading.Tasks;

namespace Veldevo.Library.Logging.Middleware
{
    internal class AuditLogMiddelware : Oc6LogMiddlewareBase
    {
        private RequestDelegate next;

        public AuditLogMiddelware(RequestDelegate next) : base(LogLevel.Information)
        {
            this.next = next;
        }

        public async Task InvokeAsync(HttpContext httpContext)
        {
            // The user claim is read at this point in the pipeline, so it is null unless
            // authentication already ran earlier.
            Log(httpContext, new AuditLogEntry());
            await next(httpContext);
        }
    }
}
