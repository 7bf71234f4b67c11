namespace Veldevo.Library.Time
{
    /// <summary>
    /// Implementation of <see cref="IDateTimeOffsetService"/> that always returns a fixed UTC time.
    /// Useful for deterministic behaviour in tests and database seeding.
    /// </summary>
    internal sealed class FixedDateTimeOffsetService : BaseDateTimeOffsetService
    {
        private DateTimeOffset utcNow;

        /// <summary>
        /// Initialises a new instance of the <see cref="FixedDateTimeOffsetService"/> class with the specified UTC time.
        /// </summary>
        /// <param name="utcNow">The fixed UTC time to report.</param>
        public FixedDateTimeOffsetService(DateTimeOffset utcNow)
        {
            this.utcNow = utcNow;
        }

        /// <inheritdoc/>
        public override DateTimeOffset UtcNow => utcNow;
    }
}
