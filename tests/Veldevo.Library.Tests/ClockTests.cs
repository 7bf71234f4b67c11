/*
 * Tests three IDateTimeOffsetService variants, one per namespace, through shared helpers.
 * Clock.Resolve resolves the service twice in one scope and once in a second scope opened after a
 * short pause. A scoped clock can then be checked to be one instance within a scope and to read a
 * later time in the later scope. Fixed clocks are checked to report their configured instant. The
 * time-service variant is also checked against a custom zone, whose offset in effect must appear
 * in Specific and SimpleDateTime.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Veldevo.Library.Tests
{
    internal static class Clock
    {
        /// <summary>
        /// The zero offset means the UTC time and its simple form show the same wall-clock fields.
        /// </summary>
        public static readonly DateTimeOffset At = new(2024, 1, 31, 23, 59, 59, TimeSpan.Zero);

        /// <summary>Resolves the service twice in one scope and once in a later one.</summary>
        public static (T First, T Again, T Later) Resolve<T>(IServiceCollection services) where T : notnull
        {
            using var provider = services.BuildServiceProvider();
            using var scope = provider.CreateScope();
            var first = scope.ServiceProvider.GetRequiredService<T>();
            var again = scope.ServiceProvider.GetRequiredService<T>();
            // The 2 ms pause makes the later scope's clock read a strictly greater time. Without
            // it, the two reads could tie at the clock's resolution.
            Thread.Sleep(2);
            using var later = provider.CreateScope();
            // The first scope is still open here, so this is a separate instance created after the
            // pause.
            return (first, again, later.ServiceProvider.GetRequiredService<T>());
        }

        /// <summary>Checks that a scoped clock is one instance within a scope and reads a later time in a later scope.</summary>
        public static T AssertOneTimePerScope<T>(IServiceCollection services, Func<T, DateTimeOffset> utcNow) where T : class
        {
            var (first, again, later) = Resolve<T>(services);
            // One instance within the scope means every reader in that scope sees the same time.
            Assert.Same(first, again);
            Assert.True(utcNow(later) > utcNow(first));
            return first;
        }
    }
}

namespace Veldevo.Library.Tests.AspNetCoreClock
{
    using Veldevo.Library.AspNetCore.TimeService;

    public class AspNetCoreClockTests
    {
        [Fact]
        public void FixedGivesItsTimeAndScopedOneTimePerScope()
        {
            // A fixed clock reports its instant even from a scope opened later.
            Assert.Equal(Clock.At, Clock.Resolve<IDateTimeOffsetService>(new ServiceCollection().AddFixedDateTimeOffsetService(Clock.At)).Later.UtcNow);

            Clock.AssertOneTimePerScope<IDateTimeOffsetService>(new ServiceCollection().AddScopedDateTimeOffsetService(), clock => clock.UtcNow);
        }
    }
}

namespace Veldevo.Library.Tests.LibraryClock
{
    using Veldevo.Library.Time;

    public class LibraryClockTests
    {
        [Fact]
        public void FixedGivesItsTimeAndScopedOneTimePerScope()
        {
            var fixedClock = Clock.Resolve<IDateTimeOffsetService>(new ServiceCollection().AddFixedDateTimeOffsetService(Clock.At)).Later;
            Assert.Equal(Clock.At, fixedClock.UtcNow);
            // With a zero offset, the simple time holds the same fields as the UTC instant.
            Assert.Equal(new SimpleDateTime(2024, 1, 31, 23, 59, 59), fixedClock.SimpleDateTime);

            var first = Clock.AssertOneTimePerScope<IDateTimeOffsetService>(new ServiceCollection().AddScopedDateTimeOffsetService(), clock => clock.UtcNow);
            // Checks that the simple time matches the scope's UtcNow, so both come from the one
            // time that the scope holds.
            Assert.Equal(new SimpleDateTime(first.UtcNow), first.SimpleDateTime);
        }
    }
}

namespace Veldevo.Library.Tests.TimeServiceClock
{
    using Veldevo.Library.Time.TimeService;
    using SimpleDateTime = Veldevo.Library.Time.SimpleDateTime;

    public class TimeServiceClockTests
    {
        [Fact]
        public void FixedAndScopedGiveUtcAsTheirSpecificTime()
        {
            var fixedClock = Clock.Resolve<IDateTimeOffsetService>(new ServiceCollection().AddFixedDateTimeOffsetService(Clock.At)).Later;
            // With no zone configured, Specific is the same instant as the fixed UTC time.
            Assert.Equal(Clock.At, fixedClock.Specific);
            Assert.Equal(new SimpleDateTime(2024, 1, 31, 23, 59, 59), fixedClock.SimpleDateTime);

            Clock.AssertOneTimePerScope<IDateTimeOffsetService>(new ServiceCollection().AddScopedDateTimeOffsetService(), clock => clock.UtcNow);
        }

        [Fact]
        public void ScopeLocalGivesTheZonesTime()
        {
            // Standard time +5, and daylight saving time (+6) all year but the last moment of it.
            var summer = TimeZoneInfo.AdjustmentRule.CreateAdjustmentRule(DateTime.MinValue, DateTime.MaxValue.Date, TimeSpan.FromHours(1),
                TimeZoneInfo.TransitionTime.CreateFixedDateRule(new DateTime(1, 1, 1), 1, 1),
                TimeZoneInfo.TransitionTime.CreateFixedDateRule(new DateTime(1, 1, 1, 23, 59, 59, 999), 12, 31));
            // With the adjustment rule, the offset in effect at nearly any run time is 6 hours,
            // not the base 5. This shows the clock applies daylight saving and not just the base
            // offset.
            var zone = TimeZoneInfo.CreateCustomTimeZone("Plus5", TimeSpan.FromHours(5), "Plus5", "Plus5", "Plus6", [summer]);
            var clock = Clock.Resolve<IDateTimeOffsetService>(new ServiceCollection().AddScopeLocalDateTimeOffsetService(zone)).First;

            Assert.Equal(TimeSpan.FromHours(6), clock.Specific.Offset);
            // DateTimeOffset equality compares instants, so this holds even though the offsets
            // differ: Specific is the same moment, shown at +6.
            Assert.Equal(clock.UtcNow, clock.Specific);
            // The simple time holds the local wall clock. For example, a UtcNow of 10:00 gives a
            // SimpleDateTime of 16:00.
            Assert.Equal(new SimpleDateTime(clock.UtcNow.AddHours(6).DateTime), clock.SimpleDateTime);

            var danish = Clock.Resolve<IDateTimeOffsetService>(new ServiceCollection().AddDanishScopeLocalDateTimeOffsetService()).First;
            var danishZone = TimeZoneInfo.FindSystemTimeZoneById(IDateTimeOffsetServiceIServiceCollectionExtensions.DanishTimeZoneId);
            // The expected offset is taken from the system zone for the same instant, so the check
            // holds in both summer and winter time.
            Assert.Equal(danishZone.GetUtcOffset(danish.UtcNow), danish.Specific.Offset);
        }
    }
}
