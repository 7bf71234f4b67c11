using Microsoft.Extensions.DependencyInjection;

namespace Veldevo.Library.Time.TimeService;

public static class IDateTimeOffsetServiceIServiceCollectionExtensions
{
    /// <summary>
    ///     A constant value for the European/Danish TimeZone on Windows.
    /// </summary>
    public const string DanishTimeZoneId = "Romance Standard Time";

    /// <summary>
    ///     Adds the DateTimeOffsetService to the collection, this instance returns the <see cref="DateTimeOffset.UtcNow" />.
    /// </summary>
    /// <param name="services"></param>
    /// <returns></returns>
    public static IServiceCollection AddScopedDateTimeOffsetService(this IServiceCollection services)
    {
        return services.AddScoped<IDateTimeOffsetService, ScopeDateTimeOffsetService>();
    }

    /// <summary>
    ///     Adds the FixedDateTimeOffset to the collection, this instance returns the same set timespan.
    /// </summary>
    /// <param name="services"></param>
    /// <param name="utcNow"></param>
    /// <returns></returns>
    public static IServiceCollection AddFixedDateTimeOffsetService(this IServiceCollection services, DateTimeOffset utcNow)
    {
        return services.AddScoped<IDateTimeOffsetService>(_ => new FixedDateTimeOffsetService(utcNow));
    }

    /// <summary>
    ///     Adds a Scoped instance which is equal to <see cref="DateTimeOffset.UtcNow" /> and the specific is the same
    ///     as <see cref="DateTime.Now" /> depending on <see cref="TimeZoneInfo.GetUtcOffset(DateTimeOffset)" />.
    /// </summary>
    /// <param name="services"></param>
    /// <param name="timeZone"></param>
    /// <returns></returns>
    public static IServiceCollection AddScopeLocalDateTimeOffsetService(this IServiceCollection services, TimeZoneInfo timeZone)
    {
        return services.AddScoped<IDateTimeOffsetService>(_ => new ScopeLocalDateTimeOffsetService(timeZone));
    }

    /// <summary>
    ///     Adds a Scoped instance which is equal to <see cref="DateTimeOffset.UtcNow" /> and the specific is the same
    ///     as <see cref="DateTime.Now" /> depending on <see cref="TimeZoneInfo.GetUtcOffset(DateTimeOffset)" /> using Europe/Denmark as
    ///     <see cref="TimeZoneInfo" />.
    /// </summary>
    /// <param name="services"></param>
    /// <returns></returns>
    public static IServiceCollection AddDanishScopeLocalDateTimeOffsetService(this IServiceCollection services)
    {
        return services.AddScoped<IDateTimeOffsetService>(_ => new ScopeLocalDateTimeOffsetService(TimeZoneInfo.FindSystemTimeZoneById(DanishTimeZoneId)));
    }
}
