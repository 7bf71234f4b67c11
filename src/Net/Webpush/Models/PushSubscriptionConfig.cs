using Veldevo.Library.AspNetCore.Options;

namespace Veldevo.Library.Net.Webpush.Models;

/// <summary>
/// Configuration required for the web push library.
/// </summary>
[AutoIOptions]
public class PushSubscriptionConfig
{
    /// <summary>
    /// The URL subject claim is mandatory.
    /// The scheme should be one of the following: "mailto:", "tel:" or "https:".
    /// Usually, you would use the https URL of a support, business or your environment's base URL.
    /// </summary>
    public required string Subject { get; init; }

    /// <summary>
    /// The public VAPID key for validating the authenticity of push notifications.
    /// </summary>
    /// <remarks>
    /// A <see cref="HttpClient"/> time-out on a <see cref="VAPIDKeys"/> generation might return a empty string.
    /// </remarks>
    public required string PublicKey { get; init; }

    /// <summary>
    /// The private key for encrypting push notifications using vapidDetails.
    /// </summary>
    /// <remarks>
    /// A <see cref="HttpClient"/> time-out on a <see cref="VAPIDKeys"/> generation might return a empty string.
    /// </remarks>
    public required string PrivateKey { get; init; }

    /// <summary>
    /// The library's hosted push service or an internal service.
    /// </summary>
    public required string PushServiceEndpoint { get; init; }
}
