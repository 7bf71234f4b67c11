/*
 * Exception handler that logs each unhandled exception's message and stack trace at Error level,
 * which goes to standard error, and leaves the exception unhandled.
 */
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Veldevo.Library.Localization;
using Veldevo.Library.Logging.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Veldevo.Library.Logging.Middleware
{
    internal class ExceptionLogMiddelware : Oc6LogMiddlewareBase, IExceptionHandler
    {
        public ExceptionLogMiddelware() : base(LogLevel.Error) { }

        public async ValueTask<bool> TryHandleAsync(HttpContext httpContext, Exception exception, CancellationToken cancellationToken)
        {
            Log(httpContext, new ExceptionLogEntry()
            {
                Exception = exception.Message,
                StackTrace = exception.StackTrace ?? string.Empty
            });
            // Returning false tells the framework the exception is not handled, so any further
            // registered handler or the default error response still produces the reply.
            return false;
        }
    }
}
