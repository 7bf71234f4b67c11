/*
 * CORS settings bound from configuration: a single allowed origin, where "*" means any origin, and
 * whether credentials are allowed.
 */
using Veldevo.Library.AspNetCore.Options;

namespace Veldevo.Library.AspNetCore.Options.Config
{
  [AutoIOptions]
  public sealed class CorsConfig
  {
    public required string AllowedOrigin { get; init; }

    public required bool AllowCredentials { get; init; }
  }
}
