/*
 * Registers the open generic lock and its factory as singletons, so each type argument maps to one
 * lock for the whole process.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Veldevo.Library.Locking
{
    public static class IServiceCollectionExtensions
    {
        public static IServiceCollection AddAsyncLock(this IServiceCollection services)
        {
            return services
                .AddSingleton(typeof(AsyncLock<>))
                .AddSingleton<AsyncLockFactory>();
        }
    }
}
