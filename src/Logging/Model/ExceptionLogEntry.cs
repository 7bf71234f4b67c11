/*
 * Error-level log record that adds the exception's message and stack trace to the shared request
 * fields.
 */
using System;

namespace Veldevo.Library.Logging.Model
{
    internal class ExceptionLogEntry : Oc6LogEntry
    {
        public required string Exception { get; init; }

        public required string StackTrace { get; init; }
    }
}
