namespace Veldevo.Library.Time
{
    /// <summary>
    /// Base implementation of <see cref="IDateTimeOffsetService"/> that provides the <see cref="SimpleDateTime"/> projection.
    /// </summary>
    internal abstract class BaseDateTimeOffsetService : IDateTimeOffsetService
    {
        /// <inheritdoc/>
        public abstract DateTimeOffset UtcNow { get; }

        /// <inheritdoc/>
        public SimpleDateTime SimpleDateTime => new SimpleDateTime(UtcNow);
    }
}
