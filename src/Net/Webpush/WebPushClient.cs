using System.Net.Http.Json;
using Veldevo.Library.Net.Webpush.Models;
using Microsoft.Extensions.Options;

namespace Veldevo.Library.Net.Webpush;

public class WebPushClient : IDisposable
{
	private readonly HttpClient http;
	private readonly IOptions<PushSubscriptionConfig> config;

	private bool disposedValue;

	public WebPushClient(HttpClient httpClient, IOptions<PushSubscriptionConfig> options)
	{
		// 1. Assign the http client from the http client factory and the configuration
		http = httpClient;
		config = options;
	}

	/// <summary>
	/// Sends a push notification payload to the provided <see cref="PushSubscription"/>.
	/// </summary>
	/// <param name="payload"></param>
	/// <param name="subscription"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	public async Task<bool> SendAsync(string payload, PushSubscription subscription, CancellationToken cancellationToken = default)
	{
		var request = new SendPushNotificationRequest
		{
			// 1. Assign push notification data
			Payload = payload,
			// 2. Send the subscription data and VAPID keys to the push server
			Subject = config.Value.Subject,
			PublicKey = config.Value.PublicKey,
			PrivateKey = config.Value.PrivateKey,
			Endpoint = subscription.Endpoint,
			Keys = new SendPushNotificationRequestKeys
			{
				P256dh = subscription.P256dh,
				Auth = subscription.Auth,
			},
		};

		// 3. Send request to PushServiceEndpoint
		var response = await http.PostAsJsonAsync(config.Value.PushServiceEndpoint, request, cancellationToken);

		// 4. Return true if the response status code is successful.
		return response.IsSuccessStatusCode;
	}

	/// <summary>
	/// Sends a GET request on the PushServiceEndpoint /new path to generate new <see cref="VAPIDKeys"/>.
	/// </summary>
	/// <returns></returns>
	public async Task<VAPIDKeys> GenerateVAPIDKeys()
	{
		// 1. Ask the PushService to generate new VAPID keys.
		var keys = await http.GetFromJsonAsync<VAPIDKeys>($"{config.Value.PushServiceEndpoint}/new");

		// 2. Return JSON deserialized VAPIDKeys.
		return keys!;
	}

	private void Dispose(bool disposing)
	{
		if (!disposedValue)
		{
			if (disposing)
			{
				http.Dispose();
			}

			disposedValue = true;
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}
}
