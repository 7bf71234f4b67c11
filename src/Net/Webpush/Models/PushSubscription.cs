using System.Text.Json.Serialization;

namespace Veldevo.Library.Net.Webpush.Models;

/// <summary>
/// Contains the subscription parameters from the client browser upon a successful service worker subscription.
/// </summary>
public class PushSubscription
{
    /// <summary>
    /// Unique service worker subscription endpoint.
    /// </summary>
    [JsonPropertyName("endpoint")]
    public required string Endpoint { get; init; }

    /// <summary>
    /// The <see cref="PushSubscription"/> P-256 Curve Diffie-Hellman public key on the <see cref="Endpoint"/>
    /// </summary>
    [JsonPropertyName("p256dh")]
    public required string P256dh { get; init; }

    /// <summary>
    /// The <see cref="PushSubscription"/> Auth secret on the <see cref="Endpoint"/>.
    /// </summary>
    [JsonPropertyName("auth")]
    public required string Auth { get; init; }
}
