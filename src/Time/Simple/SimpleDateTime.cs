using System.Globalization;
using System.Text.Json.Serialization;

namespace Veldevo.Library.Time.Simple;


/// <summary>
/// <para>
/// A simple and lightweight structure for representing a specific date and time, comparable to <see cref="DateTime"/> except that this class contains no time zone data.
/// </para>
/// <para>
/// This class uses two <see cref = "DateOnly" /> and <see cref = "TimeOnly" /> to store the date and time respectively. Which results in a total size of 12 bytes (4 bytes + 8 bytes).  
/// </para>
/// <para>
/// Uses calculations similar to <see cref="DateTimeOffset"/> to determine the current date and time, converting a local date and time to a UTC date and time.
/// </para>
/// <para>
/// When used in Entity Framework Core there is an easy solution to map this type to a <see cref="DateTimeOffset"/> database type.
/// Use the value converter <see cref="SimpleDateTimeValueConverter"/> and <see cref="PropertyBuilderExtensions.HasSimpleDateTimeConversion(Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder{SimpleDateTime})"/> to configure a property.
/// </para>
/// <code>
/// modelBuilder
///		.Entity(typeof(EmployeeDto), entityTypeBuilder
///		=> entityTypeBuilder.Property(nameof(EmployeeDto.CreatedAt))
///		.HasSimpleDateTimeConversion());
/// </code>
/// </summary>
[JsonConverter(typeof(SimpleDateTimeJsonConverter))]
public readonly struct SimpleDateTime : IComparable, IComparable<SimpleDateTime>, IEquatable<SimpleDateTime>
{

	/// <summary>
	/// Represents the specific date.
	/// </summary>
	public readonly DateOnly Date;

	/// <summary>
	/// Represents the specific time.
	/// </summary>
	public readonly TimeOnly Time;

	/// <summary>
	/// Initializes a new instance of the <see cref="SimpleDateTime"/> structure to the specified year, month, day, hour, minute, and second.
	/// </summary>
	/// <param name="year">The year (1 through 9999).</param>
	/// <param name="month">The month (1 through 12).</param>
	/// <param name="day">The day (1 through the number of days in month).</param>
	/// <param name="hour">The hours (0 through 23).</param>
	/// <param name="minute">The minutes (0 through 59).</param>
	/// <param name="second">The seconds (0 through 59).</param>
	public SimpleDateTime(int year, int month, int day, int hour, int minute, int second)
	{
		Date = new(year, month, day);
		Time = new(hour, minute, second);
	}

	/// <summary>
	/// Gets the year component of the date.
	/// </summary>
	public int Year => Date.Year;

	/// <summary>
	/// Gets the month component of the date.
	/// </summary>
	public int Month => Date.Month;

	/// <summary>
	/// Gets the day component of the date.
	/// </summary>
	public int Day => Date.Day;

	/// <summary>
	/// Gets the hour component of the time.
	/// </summary>
	public int Hour => Time.Hour;

	/// <summary>
	/// Gets the minute component of the time.
	/// </summary>
	public int Minute => Time.Minute;

	/// <summary>
	///	Gets the second component of the time.
	/// </summary>
	public int Second => Time.Second;

	/// <summary>
	/// Initializes a new instance of the <see cref="SimpleDateTime"/> structure to a default Unix epoch: 1970-01-01 00:00:00.
	/// </summary>
	public SimpleDateTime() : this(1970, 1, 1) { }

	/// <summary>
	/// Initializes a new instance of the <see cref="SimpleDateTime"/> structure to the specified year, month, day. Times default to zero.
	/// </summary>
	/// <param name="year">The year (1 through 9999).</param>
	/// <param name="month">The month (1 through 12).</param>
	/// <param name="day">The day (1 through the number of days in month).</param>
	public SimpleDateTime(int year, int month, int day) : this(year, month, day, 0, 0, 0) { }

	/// <summary>
	/// Initializes a new instance of the <see cref="SimpleDateTime"/> structure to the specified date and time.
	/// </summary>
	/// <param name="date"></param>
	/// <param name="time"></param>
	public SimpleDateTime(DateOnly date, TimeOnly time) : this(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second) { }

	/// <summary>
	/// Initializes a new instance of the <see cref="SimpleDateTime"/> structure to the specified date.
	/// </summary>
	/// <param name="date"></param>
	public SimpleDateTime(DateOnly date) : this(date.Year, date.Month, date.Day) { }

	/// <summary>
	/// Initializes a new instance of the <see cref="SimpleDateTime"/> structure from the specified <see cref="DateTime"/>.
	/// </summary>
	/// <param name="dateTime"></param>
	public SimpleDateTime(DateTime dateTime) : this(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second) { }

	/// <summary>
	/// Initializes a new instance of the <see cref="SimpleDateTime"/> structure from the specified <see cref="DateTimeOffset"/>.
	/// </summary>
	/// <param name="dateTime"></param>
	public SimpleDateTime(DateTimeOffset dateTime) : this(dateTime.UtcDateTime) { }

	/// <summary>
	/// Converts the <see cref="SimpleDateTime"/> structure from local prospective to a computed unix timestamp, resulting in a <see cref="DateTimeOffset"/> value.
	/// </summary>
	public DateTimeOffset ToDateTimeOffset()
	{
		return new DateTimeOffset(Date.Year, Date.Month, Date.Day, Time.Hour, Time.Minute, Time.Second, TimeSpan.Zero);
	}

	/// <summary>
	/// Returns a new <see cref="SimpleDateTime"/> that adds the specified number of seconds to this instance.
	/// </summary>
	public SimpleDateTime AddSeconds(int seconds)
	{
		return new SimpleDateTime(ToDateTimeOffset().AddSeconds(seconds));
	}

	/// <summary>
	/// Returns a new <see cref="SimpleDateTime"/> that adds the specified number of days to this instance.
	/// </summary>
	public SimpleDateTime AddDays(int days)
	{
		return new SimpleDateTime(ToDateTimeOffset().AddDays(days));
	}

	/// <summary>
	/// Returns a new <see cref="SimpleDateTime"/> that adds the specified number of months to this instance.
	/// </summary>
	public SimpleDateTime AddMonths(int months)
	{
		return new SimpleDateTime(ToDateTimeOffset().AddMonths(months));
	}

	/// <summary>
	/// Gets the day of the week.
	/// </summary>
	public DayOfWeek DayOfWeek => Date.DayOfWeek;

	/// <inheritdoc cref="CompareTo(SimpleDateTime)"/>
	public int CompareTo(object? obj)
	{
		if (obj == null)
			return 1;

		SimpleDateTime otherSimpleDateTime;

		if (obj is SimpleDateTime)
			otherSimpleDateTime = (SimpleDateTime)obj;
		else
			throw new ArgumentException("Must be SimpleDateTime");

		return CompareTo(otherSimpleDateTime);
	}

	/// <summary>
	/// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
	/// </summary>
	/// <param name="other">An object to compare with the current instance.</param>
	/// <returns>A value that indicates the relative order of the objects being compared.</returns>
	public int CompareTo(SimpleDateTime other)
	{
		if (Date != other.Date)
			return Date.CompareTo(other.Date);

		if (Time != other.Time)
			return Time.CompareTo(other.Time);

		return 0;
	}

	/// <summary>
	/// Determines whether this instance and another <see cref="SimpleDateTime"/> have the same date and time.
	/// </summary>
	public bool Equals(SimpleDateTime other)
	{
		return CompareTo(other) == 0;
	}

	/// <inheritdoc cref="Equals(SimpleDateTime)"/>
	public static bool operator ==(SimpleDateTime left, SimpleDateTime right)
	{
		return left.CompareTo(right) == 0;
	}

	/// <inheritdoc cref="Equals(SimpleDateTime)"/>
	public static bool operator !=(SimpleDateTime left, SimpleDateTime right)
	{
		return left.CompareTo(right) != 0;
	}

	/// <inheritdoc cref="Equals(SimpleDateTime)"/>
	public static bool operator <(SimpleDateTime left, SimpleDateTime right)
	{
		return left.CompareTo(right) < 0;
	}

	/// <inheritdoc cref="Equals(SimpleDateTime)"/>
	public static bool operator >(SimpleDateTime left, SimpleDateTime right)
	{
		return left.CompareTo(right) > 0;
	}

	/// <inheritdoc cref="Equals(SimpleDateTime)"/>
	public static bool operator >=(SimpleDateTime left, SimpleDateTime right)
	{
		return left.CompareTo(right) >= 0;
	}

	/// <inheritdoc cref="Equals(SimpleDateTime)"/>
	public static bool operator <=(SimpleDateTime left, SimpleDateTime right)
	{
		return left.CompareTo(right) <= 0;
	}

	/// <summary>
	/// Determine whether two specified System.Object instances have the same value.
	/// </summary>
	/// <param name="obj"> An System.Object.</param>
	/// <returns>
	/// True if other is an instance of SimpleDateTime and equals the value of this instance; otherwise, False.
	/// </returns>
	public override bool Equals(object? obj)
	{
		SimpleDateTime otherSimpleDateTime;

		if (obj is SimpleDateTime)
			otherSimpleDateTime = (SimpleDateTime)obj;
		else
			return false;

		return Equals(otherSimpleDateTime);
	}

	/// <inheritdoc cref="DateTimeOffset.GetHashCode()"/>
	public override int GetHashCode()
	{
		return HashCode.Combine(Date, Time);
	}

	/// <summary>
	/// Converts the value of this instance to local time prospective using "yyyy-MM-ddTHH:mm:ss" formatting with a "Z" suffix. 
	/// </summary>
	public override string ToString()
	{
		return string.Create(CultureInfo.InvariantCulture, $"{Date:yyyy-MM-dd}T{Time:HH:mm:ss}Z");
	}

	/// <summary>
	/// Tries to parse the specified text into a <see cref="SimpleDateTime"/>.
	/// </summary>
	public static bool TryParse(string? s, out SimpleDateTime result)
	{
		if (DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTimeOffset dto))
		{
			result = new(dto);
			return true;
		}
		result = default;
		return false;
	}
}
