using Veldevo.Library.Time.Simple;

namespace Veldevo.Library.Time.TimeService;

/// <summary>
/// Contains the static DateTimeOffset used for UtcNow.
/// </summary>
/// <param name="utcNow"></param>
internal class FixedDateTimeOffsetService(DateTimeOffset utcNow) : IDateTimeOffsetService
{
	private readonly DateTimeOffset dateTimeOffset = utcNow;
	private readonly SimpleDateTime simpleDateTime = new(utcNow);

	/// <summary>
	/// The current UTC time, this returns the same result every time within the scope.
	/// </summary>
	public virtual DateTimeOffset UtcNow => dateTimeOffset;

	/// <summary>
	/// The configured time, in either UTC or specifically the user's time zone.
	/// </summary>
	public virtual DateTimeOffset Specific => dateTimeOffset;

	/// <summary>
	/// The simplified and configured time.
	/// </summary>
	public virtual SimpleDateTime SimpleDateTime => simpleDateTime;
}
