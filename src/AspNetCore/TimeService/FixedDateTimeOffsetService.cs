/*
 * Returns one caller-supplied time on every read of UtcNow, so code using the time service sees a
 * constant clock.
 */
using System;

namespace Veldevo.Library.AspNetCore.TimeService
{

    internal sealed class FixedDateTimeOffsetService : IDateTimeOffsetService
    {
        private DateTimeOffset _UtcNow;

        public FixedDateTimeOffsetService(DateTimeOffset utcNow)
        {
            _UtcNow = utcNow;
        }

        public DateTimeOffset UtcNow => _UtcNow;
    }

}
