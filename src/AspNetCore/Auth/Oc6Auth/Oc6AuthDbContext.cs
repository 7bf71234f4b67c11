/*
 * EF Core context that implements IDataProtectionKeyContext, so ASP.NET Core Data Protection can
 * keep its key ring in the DataProtectionKeys table of whatever database the options configure.
 */
using Microsoft.AspNetCore.DataProtection.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

// ReSharper disable RedundantContextInitializer

namespace Veldevo.Library.AspNetCore.Auth.Oc6Auth
{
    public class Oc6AuthDbContext : DbContext, IDataProtectionKeyContext
    {
        public Oc6AuthDbContext(DbContextOptions<Oc6AuthDbContext> options) : base(options)
        {
        }

        public required DbSet<DataProtectionKey> DataProtectionKeys { get; set; } = null!;
    }
}
