using System.Text.Json.Serialization;

namespace Veldevo.Library.Net.Webpush.Models;

public class SendPushNotificationRequestKeys
{
    /// <summary>
    /// The <see cref="PushSubscription"/> P-256 Curve Diffie-Hellman public key.
    /// </summary>
    [JsonPropertyName("p256dh")]
    public required string P256dh { get; init; }

    /// <summary>
    /// The <see cref="PushSubscription"/> Auth secret.
    /// </summary>
    [JsonPropertyName("auth")]
    public required string Auth { get; init; }
}
