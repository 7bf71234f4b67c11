using Veldevo.Library.Time.Simple;

namespace Veldevo.Library.Time.TimeService;

/// <summary>
/// Contains the static DateTimeOffset used for UtcNow, static DateTimeOffset used with specific timezone and static DateTime used for specific timezone without offset.
/// </summary>
internal class ScopeLocalDateTimeOffsetService : ScopeDateTimeOffsetService
{
	private TimeZoneInfo timeZone;

	public ScopeLocalDateTimeOffsetService(TimeZoneInfo timeZone)
	{
		this.timeZone = timeZone;
	}

	/// <summary>
	/// The configured time, using the user's timezone transforms to the same result as <see cref="DateTime.Now"/>.
	/// </summary>
	public override DateTimeOffset Specific => TimeZoneInfo.ConvertTime(UtcNow, timeZone);

	/// <summary>
	/// The configured time, using the user's timezone transforms to the same result as <see cref="DateTime.Now"/>.
	/// </summary>
	public override SimpleDateTime SimpleDateTime => new(Specific);
}
