using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Veldevo.Library.Time
{
    /// <summary>
    /// Stores a <see cref="SimpleDateTime"/> as a UTC <see cref="DateTimeOffset"/>.
    /// </summary>
    public class SimpleDateTimeValueConverter : ValueConverter<SimpleDateTime, DateTimeOffset>
    {
        public SimpleDateTimeValueConverter()
            : base(value => value.ToDateTimeOffset(), value => new SimpleDateTime(value))
        {
        }
    }
}
