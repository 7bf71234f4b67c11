/*
 * The steps ConfigureAndRunAsync calls on a configurator: service registration, pipeline setup
 * and optional test-data seeding.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace Veldevo.Library.AspNetCore.DependencyInjection
{
    /// <summary>
    /// Implemented by the configurator type that ConfigureAndRunAsync is given.
    /// </summary>
    public interface IWebApplicationConfigurator
    {
        void ConfigureServices(IServiceCollection services, IWebHostEnvironment environment, IConfiguration configuration);

        void ConfigureApplication(WebApplication app, IWebHostEnvironment environment, IConfiguration configuration);

        /// <summary>
        /// In the tests, data is seeded when this is true in Development, but not in Production.
        /// </summary>
        bool ShouldCreateTestData { get; }

        /// <summary>
        /// The tests resolve a scoped service that ConfigureServices registered from this provider.
        /// </summary>
        Task CreateTestDataAsync(IServiceProvider services, IWebHostEnvironment environment, IConfiguration configuration);
    }
}
