using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.DependencyInjection;
using System.Text.Json.Serialization;

namespace Veldevo.Library.Time
{
    /// <summary>
    /// Interface for accessing the current UTC time.
    /// </summary>
    public interface IDateTimeOffsetService
    {
        /// <summary>
        /// Gets the current UTC date and time.
        /// </summary>
        public DateTimeOffset UtcNow { get; }

        /// <summary>
        /// Gets the current UTC date and time as a <see cref="SimpleDateTime"/>.
        /// </summary>
        public SimpleDateTime SimpleDateTime { get; }
    }

    /// <summary>
    /// Extension methods for registering <see cref="IDateTimeOffsetService"/> implementations.
    /// </summary>
    public static class IDateTimeOffsetServiceIServiceCollectionExtensions
    {
        /// <summary>
        /// Registers <see cref="ScopeDateTimeOffsetService"/> as the scoped implementation of <see cref="IDateTimeOffsetService"/>.
        /// The clock is captured once per scope, providing a consistent timestamp throughout the request or operation.
        /// </summary>
        /// <param name="services">The service collection to add the service to.</param>
        /// <returns>The service collection so that additional calls can be chained.</returns>
        public static IServiceCollection AddScopedDateTimeOffsetService(this IServiceCollection services)
        {
            return services.AddScoped<IDateTimeOffsetService, ScopeDateTimeOffsetService>();
        }

        /// <summary>
        /// Registers <see cref="FixedDateTimeOffsetService"/> as a scoped implementation of <see cref="IDateTimeOffsetService"/>
        /// that always returns the specified UTC time. Useful for deterministic behaviour in tests and seeding.
        /// </summary>
        /// <param name="services">The service collection to add the service to.</param>
        /// <param name="utcNow">The fixed UTC time to report.</param>
        /// <returns>The service collection so that additional calls can be chained.</returns>
        public static IServiceCollection AddFixedDateTimeOffsetService(this IServiceCollection services, DateTimeOffset utcNow)
        {
            return services.AddScoped<IDateTimeOffsetService>(_ => new FixedDateTimeOffsetService(utcNow));
        }
    }

    /// <summary>
    /// Extension methods for configuring <see cref="SimpleDateTime"/> value conversion in Entity Framework Core.
    /// </summary>
    public static class PropertyBuilderExtensions
    {
        /// <summary>
        /// Configures the property to use <see cref="SimpleDateTimeValueConverter"/> when persisting to the database.
        /// </summary>
        /// <param name="builder">The property builder.</param>
        public static void HasSimpleDateTimeConversion(this PropertyBuilder<SimpleDateTime> builder)
        {
            builder.HasConversion<DateTimeOffset>(new SimpleDateTimeValueConverter());
        }

        /// <summary>
        /// Configures the nullable property to use <see cref="SimpleDateTimeValueConverter"/> when persisting to the database.
        /// </summary>
        /// <param name="builder">The property builder.</param>
        public static void HasSimpleDateTimeConversion(this PropertyBuilder<SimpleDateTime?> builder)
        {
            builder.HasConversion(new SimpleDateTimeValueConverter());
        }
    }
}
