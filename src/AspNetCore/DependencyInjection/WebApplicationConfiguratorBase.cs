/*
 * Base for startup configurators run by ConfigureAndRunAsync. Subclasses must supply service
 * registration and pipeline setup. Test-data seeding is off and does nothing by default.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Veldevo.Library.Resources;
using System;
using System.Threading.Tasks;

namespace Veldevo.Library.AspNetCore.DependencyInjection
{
    public abstract class WebApplicationConfiguratorBase : IWebApplicationConfigurator
    {
        public abstract void ConfigureServices(IServiceCollection services, IWebHostEnvironment environment, IConfiguration configuration);

        public abstract void ConfigureApplication(WebApplication app, IWebHostEnvironment environment, IConfiguration configuration);

        /// <summary>
        /// Returning true here only helps if CreateTestDataAsync is also overridden, and seeding
        /// happens only in Development.
        /// </summary>
        public virtual bool ShouldCreateTestData => false;

        public virtual Task CreateTestDataAsync(IServiceProvider services, IWebHostEnvironment environment, IConfiguration configuration)
        => Task.CompletedTask;
    }
}
