namespace Veldevo.Library.Time.TimeService;

/// <summary>
/// Gives the time of the current scope, in UTC and in the configured time zone.
/// </summary>
public interface IDateTimeOffsetService
{
	/// <summary>
	/// The current UTC time, the same every time within the scope.
	/// </summary>
	DateTimeOffset UtcNow { get; }

	/// <summary>
	/// The configured time, in either UTC or specifically the user's time zone.
	/// </summary>
	DateTimeOffset Specific { get; }

	/// <summary>
	/// The simplified and configured time.
	/// </summary>
	SimpleDateTime SimpleDateTime { get; }
}
