/*
 * Reads a SimpleDateTime from an ISO 8601 JSON string and writes it back through ToString with a Z
 * suffix. Because the SimpleDateTime constructor converts to UTC, a value at 10:00:00+02:00 is
 * read as 08:00:00 and written with the time 08:00:00Z.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Veldevo.Library.Time.Simple;

internal class SimpleDateTimeJsonConverter : JsonConverter<SimpleDateTime>
{
    public override SimpleDateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        return new SimpleDateTime(reader.GetDateTimeOffset());
    }
    public override void Write(Utf8JsonWriter writer, SimpleDateTime value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(value.ToString());
    }
}
