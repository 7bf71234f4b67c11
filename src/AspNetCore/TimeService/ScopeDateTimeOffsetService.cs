/*
 * Reads the UTC clock once at construction, and every UtcNow read afterwards returns that instant.
 */
using System;

namespace Veldevo.Library.AspNetCore.TimeService
{

    internal sealed class ScopeDateTimeOffsetService : IDateTimeOffsetService
    {
        private readonly DateTimeOffset scopeTime = DateTimeOffset.UtcNow;

        public DateTimeOffset UtcNow => scopeTime;
    }

}
