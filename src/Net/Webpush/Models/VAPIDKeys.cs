using System.Text.Json.Serialization;

namespace Veldevo.Library.Net.Webpush.Models;

/// <summary>
/// Voluntary Application Server Identification for Web Push, and is a configuration method for Sub-Applications in WebPush structures.
/// </summary>
public class VAPIDKeys
{
	/// <summary>
	/// Voluntary Application Server Public Identification Key.
	/// </summary>
	/// <remarks>
	/// A <see cref="HttpClient"/> time-out on a <see cref="VAPIDKeys"/> generation might return a empty string.
	/// </remarks>
	[JsonPropertyName("publicKey")]
	public required string PublicKey { get; init; }

	/// <summary>
	/// Voluntary Application Server Private Identification Key.
	/// </summary>
	/// <remarks>
	/// A <see cref="HttpClient"/> time-out on a <see cref="VAPIDKeys"/> generation might return a empty string.
	/// </remarks>
	[JsonPropertyName("privateKey")]
	public required string PrivateKey { get; init; }
}
