/*
 * Registers the time service as scoped, either reading the real clock once per scope or returning
 * one caller-given time.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Veldevo.Library.AspNetCore.TimeService
{
    public static class IDateTimeOffsetServiceIServiceCollectionExtensions
    {

        public static IServiceCollection AddScopedDateTimeOffsetService(this IServiceCollection services)
        {
            return services.AddScoped<IDateTimeOffsetService, ScopeDateTimeOffsetService>();
        }

        public static IServiceCollection AddFixedDateTimeOffsetService(this IServiceCollection services, DateTimeOffset utcNow)
        {
            // Each scope gets its own instance, but all of them return the same captured utcNow.
            return services.AddScoped<IDateTimeOffsetService>(_ => new FixedDateTimeOffsetService(utcNow));
        }

    }
}
