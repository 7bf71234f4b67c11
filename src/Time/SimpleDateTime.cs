using System.Text.Json.Serialization;

namespace Veldevo.Library.Time
{
    /// <summary>
    /// A simple two-part date-time value combining a <see cref="DateOnly"/> and a <see cref="TimeOnly"/>.
    /// Serialises as a UTC ISO 8601 string (e.g. <c>2024-01-15T09:00:00Z</c>).
    /// </summary>
    [JsonConverter(typeof(SimpleDateTimeJsonConverter))]
    public readonly struct SimpleDateTime : IComparable, IComparable<SimpleDateTime>, IEquatable<SimpleDateTime>
    {
        /// <summary>
        /// The date component.
        /// </summary>
        public readonly DateOnly Date;

        /// <summary>
        /// The time component.
        /// </summary>
        public readonly TimeOnly Time;

        /// <summary>
        /// Initialises a new instance with the specified year, month, day, hour, minute, and second.
        /// </summary>
        public SimpleDateTime(int year, int month, int day, int hour, int minute, int second)
        {
            Date = new DateOnly(year, month, day);
            Time = new TimeOnly(hour, minute, second);
        }

        /// <summary>The year component.</summary>
        public int Year => Date.Year;

        /// <summary>The month component.</summary>
        public int Month => Date.Month;

        /// <summary>The day component.</summary>
        public int Day => Date.Day;

        /// <summary>The hour component.</summary>
        public int Hour => Time.Hour;

        /// <summary>The minute component.</summary>
        public int Minute => Time.Minute;

        /// <summary>The second component.</summary>
        public int Second => Time.Second;

        /// <summary>Initialises a new instance to 1 January 1970 00:00:00.</summary>
        public SimpleDateTime() : this(1970, 1, 1) { }

        /// <summary>Initialises a new instance with the specified year, month, and day at midnight.</summary>
        public SimpleDateTime(int year, int month, int day) : this(year, month, day, 0, 0, 0) { }

        /// <summary>Initialises a new instance from a <see cref="DateOnly"/> and <see cref="TimeOnly"/>.</summary>
        public SimpleDateTime(DateOnly date, TimeOnly time) : this(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second) { }

        /// <summary>Initialises a new instance from a <see cref="DateOnly"/> at midnight.</summary>
        public SimpleDateTime(DateOnly date) : this(date.Year, date.Month, date.Day) { }

        /// <summary>Initialises a new instance from a <see cref="DateTime"/>, discarding the kind.</summary>
        public SimpleDateTime(DateTime dateTime) : this(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second) { }

        /// <summary>Initialises a new instance from a <see cref="DateTimeOffset"/>, discarding the offset.</summary>
        public SimpleDateTime(DateTimeOffset dateTime) : this(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second) { }

        /// <summary>
        /// Converts this value to a <see cref="DateTimeOffset"/> at UTC (zero offset).
        /// </summary>
        public DateTimeOffset ToDateTimeOffset()
        {
            return new DateTimeOffset(Date.Year, Date.Month, Date.Day, Time.Hour, Time.Minute, Time.Second, TimeSpan.Zero);
        }

        // Comparison — compares Date first, then Time
        /// <inheritdoc/>
        public int CompareTo(object? obj)
        {
            if (obj is null) return 1;
            SimpleDateTime other = obj is SimpleDateTime sdt ? sdt : throw new ArgumentException("Must be SimpleDateTime");
            return CompareTo(other);
        }

        /// <inheritdoc/>
        public int CompareTo(SimpleDateTime other)
        {
            int datDif = Date.CompareTo(other.Date);
            if (datDif != 0) return datDif;

            int timDif = Time.CompareTo(other.Time);
            if (timDif != 0) return timDif;

            return 0;
        }

        /// <inheritdoc/>
        public bool Equals(SimpleDateTime other) => CompareTo(other) == 0;
        /// <summary>Returns <c>true</c> if <paramref name="left"/> is equal to <paramref name="right"/>.</summary>
        public static bool operator ==(SimpleDateTime left, SimpleDateTime right) => left.CompareTo(right) == 0;
        /// <summary>Returns <c>true</c> if <paramref name="left"/> is not equal to <paramref name="right"/>.</summary>
        public static bool operator !=(SimpleDateTime left, SimpleDateTime right) => left.CompareTo(right) != 0;
        /// <summary>Returns <c>true</c> if <paramref name="left"/> is earlier than <paramref name="right"/>.</summary>
        public static bool operator <(SimpleDateTime left, SimpleDateTime right) => left.CompareTo(right) < 0;
        /// <summary>Returns <c>true</c> if <paramref name="left"/> is later than <paramref name="right"/>.</summary>
        public static bool operator >(SimpleDateTime left, SimpleDateTime right) => left.CompareTo(right) > 0;
        /// <summary>Returns <c>true</c> if <paramref name="left"/> is later than or equal to <paramref name="right"/>.</summary>
        public static bool operator >=(SimpleDateTime left, SimpleDateTime right) => left.CompareTo(right) >= 0;
        /// <summary>Returns <c>true</c> if <paramref name="left"/> is earlier than or equal to <paramref name="right"/>.</summary>
        public static bool operator <=(SimpleDateTime left, SimpleDateTime right) => left.CompareTo(right) <= 0;

        /// <inheritdoc/>
        public override bool Equals(object? obj) => obj is SimpleDateTime other && Equals(other);
        /// <inheritdoc/>
        public override int GetHashCode() => HashCode.Combine(Date, Time);

        /// <inheritdoc/>
        public override string ToString() => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"{Date:yyyy-MM-dd}T{Time:HH:mm:ss}Z");

        /// <summary>Returns a new instance with the specified number of seconds added.</summary>
        public SimpleDateTime AddSeconds(int seconds)
        {
            var dto = ToDateTimeOffset().AddSeconds(seconds);
            return new SimpleDateTime(dto);
        }

        /// <summary>Returns a new instance with the specified number of days added.</summary>
        public SimpleDateTime AddDays(int days)
        {
            var dto = ToDateTimeOffset().AddDays(days);
            return new SimpleDateTime(dto);
        }

        /// <summary>Returns a new instance with the specified number of months added.</summary>
        public SimpleDateTime AddMonths(int months)
        {
            var dto = ToDateTimeOffset().AddMonths(months);
            return new SimpleDateTime(dto);
        }

        /// <summary>The day of the week of the date component.</summary>
        public DayOfWeek DayOfWeek => Date.DayOfWeek;

        /// <summary>
        /// Attempts to parse a string into a <see cref="SimpleDateTime"/>.
        /// Accepts UTC ISO 8601 strings ending in <c>Z</c> or any ISO 8601 day–time string.
        /// </summary>
        public static bool TryParse(string s, out SimpleDateTime result)
        {
            if (DateTimeOffset.TryParse(
                s,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.RoundtripKind,
                out DateTimeOffset dto))
            {
                result = new SimpleDateTime(dto.UtcDateTime);
                return true;
            }
            result = default;
            return false;
        }
    }
}
