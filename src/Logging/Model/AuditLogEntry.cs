/*
 * Information-level log record for a request, holding only the shared request fields.
 */
namespace Veldevo.Library.Logging.Model
{
    internal class AuditLogEntry : Oc6LogEntry
    {
    }
}
