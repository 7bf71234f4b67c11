using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Veldevo.Library.Time.Simple;

/// <summary>
/// Stores a <see cref="SimpleDateTime"/> as a UTC <see cref="DateTimeOffset"/>.
/// </summary>
public class SimpleDateTimeValueConverter() : ValueConverter<SimpleDateTime, DateTimeOffset>(
	value => value.ToDateTimeOffset(), value => new SimpleDateTime(value))
{
}
