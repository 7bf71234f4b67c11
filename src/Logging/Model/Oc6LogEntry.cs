/*
 * Common request details that the logging middleware fills in for every entry before writing it
 * out as one JSON object.
 */
using Microsoft.Extensions.Logging;

namespace Veldevo.Library.Logging.Model
{
    internal class Oc6LogEntry
    {
        public string? RequestId { get; set; }

        public string? User { get; set; }

        public string? Url { get; set; }

        public LogLevel LogLevel { get; set; }

        public DateTimeOffset CreationDate { get; set; }
    }
}
