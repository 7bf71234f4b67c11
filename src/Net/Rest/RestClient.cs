/*
 * Exposes the protected calls of RestClientBase as public methods. Each one awaits the matching
 * base call with the same body and path segments, so URL building, headers and status handling all
 * happen in the base class.
 */
using System.Net;
using Microsoft.Extensions.Options;

namespace Veldevo.Library.Net.Rest;

public class RestClient(HttpClient httpClient, IOptions<RestClientConfig> options) : RestClientBase(httpClient, options)
{
    /// <summary>
    /// The string[] of paths is passed on as the base's object[] through array covariance, so the
    /// segments arrive unwrapped and are joined in order.
    /// </summary>
    public async Task<TDto> Get<TDto>(params string[] paths)
        => await GetAsync<TDto>(paths);

    public async Task<TDto> Post<TDto>(TDto dto, params string[] paths)
        => await PostAsync<TDto>(dto, paths);

    public async Task<TOut> Post<TIn, TOut>(TIn dto, params string[] paths)
        => await PostAsync<TIn, TOut>(dto, paths);

    public async Task<HttpStatusCode> PostResponse<TDto>(TDto dto, params string[] paths)
        => await PostResponseAsync<TDto>(dto, paths);

    public async Task<TDto> Put<TDto>(TDto dto, params string[] paths)
        => await PutAsync(dto, paths);

    public async Task<TOut> Put<TIn, TOut>(TIn dto, params string[] paths)
        => await PutAsync<TIn, TOut>(dto, paths);

    public async Task<HttpStatusCode> PutResponse<TDto>(TDto dto, params string[] paths)
        => await PutResponseAsync<TDto>(dto, paths);

    public async Task<bool> Delete<TDto>(params string[] paths)
        => await DeleteAsync<TDto>(paths);
}
