using System;

namespace Veldevo.Library.AspNetCore.TimeService
{
    public interface IDateTimeOffsetService
    {

        /// <summary>
        /// Gets the current time in UTC.
        /// </summary>
        DateTimeOffset UtcNow { get; }

    }
}
