using System.Text.Json;
using System.Text.Json.Serialization;

namespace Veldevo.Library.Time
{
    /// <summary>
    /// Serialises <see cref="SimpleDateTime"/> to and from its UTC ISO 8601 string representation.
    /// </summary>
    internal class SimpleDateTimeJsonConverter : JsonConverter<SimpleDateTime>
    {
        /// <inheritdoc/>
        public override SimpleDateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            return new SimpleDateTime(reader.GetDateTimeOffset().UtcDateTime);
        }

        /// <inheritdoc/>
        public override void Write(Utf8JsonWriter writer, SimpleDateTime value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.ToString()); // "2024-01-15T09:00:00Z"
        }
    }
}
