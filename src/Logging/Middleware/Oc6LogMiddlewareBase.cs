/*
 * Provides the shared logging step for the middleware. A subclass fixes one log level in its
 * constructor and then calls Log with an entry. Log stamps the entry with the request's trace id,
 * the user's name-identifier claim, the full display URL, the level and the UTC time. It then
 * serializes the entry to JSON and writes it to the console as a single line with a fixed prefix.
 * Error and Critical go to standard error, and every other level goes to standard output.
 */
using Veldevo.Library.Logging.Model;
using Microsoft.AspNetCore.Http;
using System.Text;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Http.Extensions;
using System.Security.Claims;
using System;
using Veldevo.Library.Localization;
using System.IO;
using System.Text.Json;

namespace Veldevo.Library.Logging.Middleware
{
    internal abstract class Oc6LogMiddlewareBase
    {
        private const string LogPrefix = "Oc6Log: ";
        private LogLevel logLevel;

        protected Oc6LogMiddlewareBase(LogLevel logLevel)
        {
            this.logLevel = logLevel;
        }

        protected void Log<TLogEntry>(HttpContext httpContext, TLogEntry entry) where TLogEntry : Oc6LogEntry
        {
            entry.RequestId = httpContext.TraceIdentifier;
            // Null when the principal has no name-identifier claim, for example on anonymous
            // requests.
            entry.User = httpContext.User.FindFirstValue(ClaimTypes.NameIdentifier);
            entry.Url = httpContext.Request.GetDisplayUrl();
            entry.LogLevel = logLevel;
            entry.CreationDate = DateTimeOffset.UtcNow;

            var logText = Serialize(entry);

            var console = logLevel switch
            {
                LogLevel.Trace => Console.Out,
                LogLevel.Debug => Console.Out,
                LogLevel.Information => Console.Out,
                LogLevel.Warning => Console.Out,
                LogLevel.Error => Console.Error,
                LogLevel.Critical => Console.Error,
                LogLevel.None => Console.Out,
                _ => Console.Out
            };
            // The prefix, the JSON and the newline go out in one write, so lines from concurrent
            // requests can't interleave on the console.
            console.WriteLine($"{LogPrefix}{logText}");
        }

        /// <summary>
        /// T is inferred from the caller's static type, such as ExceptionLogEntry, so the
        /// properties of the derived entry are included. The JSON is written as UTF-8 bytes and
        /// then decoded back into characters.
        /// </summary>
        private static ReadOnlyMemory<char> Serialize<T>(T value)
        {
            using var stream = new MemoryStream();
            JsonSerializer.Serialize(stream, value);
            var bytes = stream.ToArray();
            return Encoding.UTF8.GetChars(bytes);
        }
    }
}
