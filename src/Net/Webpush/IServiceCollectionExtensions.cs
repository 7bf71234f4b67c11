/*
 * Registers WebPushClient with the container and binds PushSubscriptionConfig from configuration
 * for its constructor.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Veldevo.Library.AspNetCore.Options;

namespace Veldevo.Library.Net.Webpush;

public static class IServiceCollectionExtensions
{
	public static IServiceCollection AddWebPushClient(this IServiceCollection services, IConfiguration configuration)
	{
		// 2. Add the httpclient and this library's WebPushClient
		services.AddHttpClient<WebPushClient>();
		services.AddScoped<WebPushClient>();

		// PushSubscriptionConfig supplies the subject, the VAPID keys and the push service
		// endpoint that WebPushClient sends.
		services.AddAutoIOptions<Models.PushSubscriptionConfig>(configuration);

		return services;
	}
}
