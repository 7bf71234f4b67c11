using System.Text.Json.Serialization;

namespace Veldevo.Library.Net.Webpush.Models;

/// <summary>
/// Internal use data transfer object for the PushServiceEndpoint defined in <see cref="PushSubscriptionConfig"/>.
/// </summary>
public class SendPushNotificationRequest
{
    /// <summary>
    /// Configured payload of shape or type <see cref="string"/> e.g. a ISO8601 extended format including the offset and timezone.
    /// </summary>
    [JsonPropertyName("payload")]
    public required string Payload { get; init; }

    /// <summary>
    /// Configured value <see cref="PushSubscriptionConfig.Subject"/>
    /// </summary>
    [JsonPropertyName("subject")]
    public required string Subject { get; init; }

    /// <summary>
    /// Configured value <see cref="PushSubscriptionConfig.PublicKey"/>.
    /// </summary>
    /// <remarks>
    /// This might be an empty string if shape <see cref="VAPIDKeys"/> could not be retrived prior to an outdated local database.
    /// </remarks>
    [JsonPropertyName("publickey")]
    public required string PublicKey { get; init; }

    /// <summary>
    /// Configured value <see cref="PushSubscriptionConfig.PrivateKey"/>.
    /// </summary>
    /// <remarks>
    /// This might be an empty string if shape <see cref="VAPIDKeys"/> could not be retrived prior to an outdated local database.
    /// </remarks>
    [JsonPropertyName("privatekey")]
    public required string PrivateKey { get; init; }

    /// <summary>
    /// Value from the client's <see cref="Net.Webpush.Models.PushSubscription.Endpoint"/>.
    /// </summary>
    [JsonPropertyName("endpoint")]
    public required string Endpoint { get; init; }

    /// <summary>
    /// Shape <see cref="SendPushNotificationRequestKeys"/> which contains values from the client's <see cref="PushSubscription"/> p256dh and auth.
    /// </summary>
    [JsonPropertyName("keys")]
    public required SendPushNotificationRequestKeys Keys { get; init; }
};
