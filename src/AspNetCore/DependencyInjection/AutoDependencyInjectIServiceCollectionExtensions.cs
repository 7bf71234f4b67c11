/*
 * Scans an assembly's types and registers each class that carries AutoDependencyInjectAttribute
 * under the lifetime it names. Unmarked types are skipped. Each class is registered only as its
 * own concrete type, so consumers must resolve the class itself rather than an interface it
 * implements.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace Veldevo.Library.AspNetCore.DependencyInjection
{
    public static class AutoDependencyInjectIServiceCollectionExtensions
    {
        public static IServiceCollection AddAutoDependencyInjectFromAssembly(this IServiceCollection services, Assembly assembly)
        {
            // GetTypes throws ReflectionTypeLoadException if any type fails to load, which ends
            // the whole scan.
            foreach (var type in assembly.GetTypes())
            {
                var attribute = type.GetCustomAttributes<AutoDependencyInjectAttribute>().FirstOrDefault();
                if (attribute == null)
                {
                    continue;
                }

                switch (attribute.ServiceLifetime)
                {
                    case ServiceLifetime.Singleton:
                        services.AddSingleton(type);
                        break;
                    case ServiceLifetime.Scoped:
                        services.AddScoped(type);
                        break;
                    case ServiceLifetime.Transient:
                        services.AddTransient(type);
                        break;
                    // A lifetime value outside the three known ones is skipped without registering
                    // anything.
                    default:
                        continue;
                }
            }
            return services;
        }

        /// <summary>
        /// Scans the assembly whose code called this method, so a startup class calling it
        /// registers its own marked classes.
        /// </summary>
        public static IServiceCollection AddAutoDependencyInjectFromCallingAssembly(this IServiceCollection services)
        {
            return services.AddAutoDependencyInjectFromAssembly(Assembly.GetCallingAssembly());
        }
    }
}
