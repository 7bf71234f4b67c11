namespace Veldevo.Library.Time
{
    /// <summary>
    /// Implementation of <see cref="IDateTimeOffsetService"/> that captures the UTC time once per scope.
    /// The clock is fixed at the moment the service is constructed, providing a consistent timestamp
    /// throughout the request or operation.
    /// </summary>
    internal sealed class ScopeDateTimeOffsetService : BaseDateTimeOffsetService
    {
        /// <summary>
        /// The UTC time captured when this instance was constructed.
        /// Fixed for the lifetime of the scope.
        /// </summary>
        private readonly DateTimeOffset scopeTime = DateTimeOffset.UtcNow;

        /// <inheritdoc/>
        public override DateTimeOffset UtcNow => scopeTime;
    }
}
