/*
 * Holds the base address and the optional API key that RestClientBase reads.
 */
using Veldevo.Library.AspNetCore.Options;

namespace Veldevo.Library.Net.Rest;

[AutoIOptions]
public class RestClientConfig
{
    public required string BaseAddress { get; init; }
    public string? ApiKey { get; init; }
}
