/*
 * Sends JSON requests over an HttpClient whose base address and optional X-Api-Key header are set
 * once in the constructor from RestClientConfig. Each call joins its path segments into a URL
 * relative to that base. It then either deserializes the JSON reply, returns the status code, or
 * returns whether the status was successful. The typed Post and Put calls throw on a non-success
 * status or a null body, while the Response and Delete variants leave the status to the caller.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.Options;

namespace Veldevo.Library.Net.Rest;

public abstract class RestClientBase : IDisposable
{
    protected virtual HttpClient HttpClient { get; }

    protected RestClientBase(HttpClient httpClient, IOptions<RestClientConfig> options)
    {
        HttpClient = httpClient;
        // The Uri constructor throws if BaseAddress cannot be parsed, so a bad setting fails as
        // soon as the client is created.
        HttpClient.BaseAddress = new(options.Value.BaseAddress);

        if (options.Value.ApiKey is not null)
            HttpClient.DefaultRequestHeaders.Add("X-Api-Key", options.Value.ApiKey);
    }


    protected async Task<TDto> GetAsync<TDto>(params object[] paths)
        => await HttpClient.GetFromJsonAsync<TDto>(FromPaths(paths)) ?? throw new JsonException($"Failed to retrieve topics.");

    protected async Task<TDto> PostAsync<TDto>(TDto dto, params object[] paths)
        => await PostAsync<TDto, TDto>(dto, paths);

    protected async Task<TOut> PostAsync<TIn, TOut>(TIn dto, params object[] paths)
    {
        var response = await HttpClient.PostAsJsonAsync(FromPaths(paths), dto);
        response.EnsureSuccessStatusCode();

        return await response.Content.ReadFromJsonAsync<TOut>() ?? throw new JsonException($"Failed to post data.");
    }

    protected async Task<HttpStatusCode> PostResponseAsync<TDto>(TDto dto, params object[] paths)
    {
        var response = await HttpClient.PostAsJsonAsync(FromPaths(paths), dto);
        return response.StatusCode;
    }

    protected async Task<TDto> PutAsync<TDto>(TDto dto, params object[] paths)
        => await PutAsync<TDto, TDto>(dto, paths);

    protected async Task<TOut> PutAsync<TIn, TOut>(TIn dto, params object[] paths)
    {
        var response = await HttpClient.PutAsJsonAsync(FromPaths(paths), dto);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<TOut>() ?? throw new JsonException($"Failed to put data.");
    }

    protected async Task<HttpStatusCode> PutResponseAsync<TDto>(TDto dto, params object[] paths)
    {
        var response = await HttpClient.PutAsJsonAsync(FromPaths(paths), dto);
        return response.StatusCode;
    }

    protected async Task<bool> DeleteAsync<TDto>(params object[] paths)
    {
        var response = await HttpClient.DeleteAsync(FromPaths(paths));

        return response.IsSuccessStatusCode;
    }

    protected static string FromPaths(params object[] paths)
    {
        // Each segment is formatted with its ToString and the results are joined with '/'. For
        // example, ("users", 5, "orders") gives "users/5/orders", with no slash added at the start
        // or end.
        return string.Join('/', paths);
    }

    // DISPOSE

    private bool disposedValue;

    protected virtual void Dispose(bool disposing)
    {
        // The flag makes every Dispose call after the first do nothing.
        if (!disposedValue)
        {
            if (disposing)
            {
                HttpClient.Dispose();
            }

            disposedValue = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
