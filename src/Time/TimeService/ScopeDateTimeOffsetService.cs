namespace Veldevo.Library.Time.TimeService;

/// <summary>
/// Contains the static DateTimeOffset used for UtcNow.
/// </summary>
internal class ScopeDateTimeOffsetService() : FixedDateTimeOffsetService(DateTimeOffset.UtcNow)
{
}
